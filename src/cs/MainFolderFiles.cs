/*
 * Writes <SolutionFileName>.sln from the "solution" template. It fills the same project GUID
 * placeholders as CreateFiles, so the projects listed in the .sln match the GUIDs given to the
 * project files.
 */
using System.IO;
using System.Text;

namespace MyGenerator.cs
{
    public class MainFolderFiles : BulidSolution
    {
        public MainFolderFiles()
        {
            // CreateFiles is never called here; only the base constructor's folder creation runs
            // first. $NameSpace$ becomes Program.NameSpace, not a folder name.
            StreamReader sr = new StreamReader("solution/Generator2010.sln");

              if (File.Exists(Program.SolutionFolderPath + Program.SolutionFileName + ".sln"))
              {
                  File.Delete(Program.SolutionFolderPath + Program.SolutionFileName + ".sln");
              }
              StreamWriter sw = new StreamWriter(Program.SolutionFolderPath + Program.SolutionFileName + ".sln",
                                                 false,
                                                 Encoding.GetEncoding("gb2312"));
              sw.WriteLine(sr.ReadToEnd().
                  Replace("$GuidBLLProj$", Program.GuidBLLProj)
                  .Replace("$GuidDALProj$", Program.GuidDALProj)
                  .Replace("$GuidModelProj$", Program.GuidModelProj)
                  .Replace("$GuidUtilityProj$", Program.GuidUtilityProj).
                  Replace("$GuidGenerator2010.WebUIProj$", Program.GuidWebUIProj).
                  Replace("$NameSpace$", Program.NameSpace));
              sw.Close();
              sr.Close();


        }
    }
}
