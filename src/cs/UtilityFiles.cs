/*
 * Generates the Utility project, then copies MainUtility.cs and SetSqlParameters.cs unchanged from
 * "files", overwriting any existing copies.
 */
using System.IO;

namespace MyGenerator.cs
{
    public sealed class UtilityFiles : BulidSolution
    {
       
        public UtilityFiles()
        {
            CreateFiles("Utility","Utility", Program.GuidUtilityAss);

            File.Copy("files/MainUtility.cs", Program.SolutionFolderPath + @"Utility\MainUtility.cs", true);
            File.Copy("files/SetSqlParameters.cs",
                      Program.SolutionFolderPath + @"Utility\SetSqlParameters.cs", true);

        }
    }
}
