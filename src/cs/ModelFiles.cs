namespace MyGenerator.cs
{
    public sealed class ModelFiles : BulidSolution
    {
        public ModelFiles()
        {
            // Same pattern as BllFiles. $GuidModelAss$ receives the model assembly GUID.
            CreateFiles("Model","Model", Program.GuidModelAss);
        }
    }
}
