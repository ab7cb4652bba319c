/*
 * Serves as the base for generators that each write one project into Program.SolutionFolderPath.
 * Its constructor makes sure the solution folder and its "SQL Scripts" subfolder exist, so a
 * derived constructor can call CreateFiles straight away. CreateFiles copies a project's
 * AssemblyInfo.cs and .csproj templates from the relative "solution" folder. It replaces the $...$
 * placeholders with Program's GUIDs and the output folder name, and writes the results in GB2312.
 */
using System;
using System.IO;
using System.Text;

namespace MyGenerator.cs
{
    /// <summary>
    /// 类名:BulidSolution
    /// 功能:建立解决方案基本接口
    /// </summary>
    public abstract class BulidSolution
    {
        protected BulidSolution()
        { 
          // Paths are joined by plain concatenation, so SolutionFolderPath needs a trailing
          // backslash; for example, "C:\Out\" gives "C:\Out\SQL Scripts\".
          if (!Directory.Exists(Program.SolutionFolderPath))
          {
              Directory.CreateDirectory(Program.SolutionFolderPath);
          }
          if (!Directory.Exists(Program.SolutionFolderPath+@"SQL Scripts\"))
          {
              Directory.CreateDirectory(Program.SolutionFolderPath + @"SQL Scripts\");
          }
        }
        /// <summary>
        /// 生成文件
        /// </summary>
        /// <param name="appFolder">程序的根目录</param>
        /// <param name="outPutFolder">输出的相对目录</param>
        /// <param name="gidString">命名空间/程序集/GUID项目GUID</param>
        public virtual void CreateFiles(string appFolder,string outPutFolder, string gidString)
        {
           
            //生成文件夹和复制文件与内容
            if (!Directory.Exists(Program.SolutionFolderPath + outPutFolder + @"\"))
            {
                Directory.CreateDirectory(Program.SolutionFolderPath + outPutFolder + @"\");
            }
            if (!Directory.Exists(Program.SolutionFolderPath + outPutFolder + @"\Properties\"))
            {
                Directory.CreateDirectory(Program.SolutionFolderPath + outPutFolder +@"\Properties\");
            }
            #region Properties
            // Template paths are relative, so they resolve against the current working directory.
            // appFolder chooses the template and outPutFolder the destination.
            StreamReader sr = new StreamReader("solution/" + appFolder + "/Properties/AssemblyInfo.cs");
            // The old file is deleted and the writer is opened with append false, so the result
            // holds only the new text.
            if (File.Exists(Program.SolutionFolderPath + outPutFolder + @"\Properties\AssemblyInfo.cs"))
            {
                File.Delete(Program.SolutionFolderPath + outPutFolder + @"\Properties\AssemblyInfo.cs");
            }
            StreamWriter sw = new StreamWriter(Program.SolutionFolderPath + outPutFolder +
                                         @"\Properties\AssemblyInfo.cs", false,
                                         Encoding.GetEncoding("gb2312"));
            // The assembly GUID placeholder is built from appFolder; for example, "BLL" gives
            // "$GuidBLLAss$", which is replaced by gidString.
            sw.WriteLine(sr.ReadToEnd().
                Replace("$Guid" + appFolder + "Ass$", gidString).
                Replace("$NameSpace$", outPutFolder));
            sw.Close();
            sr.Close();
            #endregion
       
            #region Project
            sr = new StreamReader("solution/" + appFolder + "/" + appFolder + ".csproj");
            if (File.Exists(Program.SolutionFolderPath + outPutFolder + @"\" + outPutFolder + ".csproj"))
            {
                File.Delete(Program.SolutionFolderPath + outPutFolder + @"\" + outPutFolder + ".csproj");
            }
            sw = new StreamWriter(Program.SolutionFolderPath + outPutFolder + @"\" + outPutFolder + ".csproj", false,
                                             Encoding.GetEncoding("gb2312"));
            // Every project file receives all five project GUIDs, the same values MainFolderFiles
            // writes into the .sln file.
            sw.WriteLine(sr.ReadToEnd().Replace("$GuidBLLProj$", Program.GuidBLLProj)
                .Replace("$GuidDALProj$", Program.GuidDALProj)
                .Replace("$GuidModelProj$", Program.GuidModelProj)
                .Replace("$GuidUtilityProj$", Program.GuidUtilityProj)
                .Replace("$GuidGenerator2010.WebUIProj$", Program.GuidWebUIProj)
                .Replace("$NameSpace$", outPutFolder));
            sw.Close(); 
            sr.Close();
            #endregion

        }

    }
}
