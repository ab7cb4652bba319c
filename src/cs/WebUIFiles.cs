/*
 * Generates the web project into a folder named after Program.NameSpace, using the web template
 * folder as the source for CreateFiles. It then rewrites Web.config, its Debug and Release
 * transforms, and the .csproj.user file in GB2312 without replacing any placeholders. Finally it
 * copies SqlParasMap.xml byte for byte.
 */
using System.IO;
using System.Text;

namespace MyGenerator.cs
{
    public sealed class WebUIFiles : BulidSolution
    {

        public WebUIFiles()
        {
            const string appFolder = "Generator2010.WebUI";
            // The output folder and the project file both take the namespace name; for example,
            // "Shop" gives Shop\Shop.csproj and Shop/Shop.csproj.user.
            string outPutFolder = Program.NameSpace;
            string gidString = Program.GuidWebUIAss;
            //生成Web项目的解决方案
            CreateFiles(appFolder,outPutFolder, gidString);
            ////配置web.config文件
          
          #region  复制文件和读取数据

            StreamReader sr = new StreamReader("solution/" + appFolder + "/Web.config");
            // These paths use '/' while CreateFiles uses '\'; Windows path handling accepts both.
            if (File.Exists(Program.SolutionFolderPath + outPutFolder + "/Web.config"))
            {
                File.Delete(Program.SolutionFolderPath + outPutFolder + "/Web.config");
            }
            var sw = new StreamWriter(Program.SolutionFolderPath + outPutFolder + "/Web.config", false,
                                             Encoding.GetEncoding("gb2312"));
            // The text is decoded by StreamReader's default detection and re-encoded as GB2312, so
            // the copy's bytes can differ from the template even though no text is replaced.
            sw.WriteLine(sr.ReadToEnd());
            sw.Close();
            sr.Close();

            sr = new StreamReader("solution/" + appFolder + "/Web.Debug.config");
            if (File.Exists(Program.SolutionFolderPath + outPutFolder + "/Web.Debug.config"))
            {
                File.Delete(Program.SolutionFolderPath + outPutFolder + "/Web.Debug.config");
            }
            sw = new StreamWriter(Program.SolutionFolderPath + outPutFolder + "/Web.Debug.config", false,
                                             Encoding.GetEncoding("gb2312"));
            sw.WriteLine(sr.ReadToEnd());
            sw.Close();
            sr.Close();

            sr = new StreamReader("solution/" + appFolder + "/Web.Release.config");
            if (File.Exists(Program.SolutionFolderPath + outPutFolder + "/Web.Release.config"))
            {
                File.Delete(Program.SolutionFolderPath + outPutFolder + "/Web.Release.config");
            }
            sw = new StreamWriter(Program.SolutionFolderPath + outPutFolder + "/Web.Release.config", false,
                                  Encoding.GetEncoding("gb2312"));
            sw.WriteLine(sr.ReadToEnd());
            sw.Close();
            sr.Close();
            // The .csproj.user file is renamed to match the output project name, so that it pairs
            // with the .csproj written by CreateFiles.
            sr = new StreamReader("solution/" + appFolder + "/" + appFolder + ".csproj.user");
            if (File.Exists(Program.SolutionFolderPath + outPutFolder + "/" + outPutFolder + ".csproj.user"))
            {
                File.Delete(Program.SolutionFolderPath + outPutFolder + "/" + outPutFolder + ".csproj.user");
            }
            sw = new StreamWriter(Program.SolutionFolderPath + outPutFolder + "/" + outPutFolder + ".csproj.user", false,
                                  Encoding.GetEncoding("gb2312"));
            sw.WriteLine(sr.ReadToEnd());
            sw.Close();
            sr.Close();

            // Copied with overwrite set to true, so an existing file is replaced.
            File.Copy("files/SqlParasMap.xml",
                 Program.SolutionFolderPath + outPutFolder + "/SqlParasMap.xml", true);

          #endregion

        }
    }
}
