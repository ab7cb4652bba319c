/*
 * Constructing it generates the BLL project from the "solution/BLL" templates.
 */
namespace MyGenerator.cs
{
    public sealed class BllFiles : BulidSolution
    {
        public BllFiles()
        {
            CreateFiles("BLL","BLL", Program.GuidBLLAss);
        }
    }
}
