/*
 * Generates the DAL project, then writes DAL/MainDal.cs from "files/MainDal.cs" with $ConnStr$
 * replaced by Program.Connstr. When SQL login is used, this puts the login name and password into
 * the generated source.
 */
using System.IO;
using System.Text;

namespace MyGenerator.cs
{
    public sealed class DalFiles : BulidSolution
    {
        public DalFiles()
        {
            CreateFiles("DAL","DAL", Program.GuidDALAss);//生成DAL层的解决方案
            //Sql Main连接配置
            StreamReader sr = new StreamReader("files/MainDal.cs");

            if (File.Exists(Program.SolutionFolderPath + "DAL/MainDal.cs"))
            {
                File.Delete(Program.SolutionFolderPath + "DAL/MainDal.cs");
            }
            StreamWriter sw = new StreamWriter(Program.SolutionFolderPath + "DAL/MainDal.cs", false,
                                               Encoding.GetEncoding("gb2312"));
            sw.WriteLine(sr.ReadToEnd().
                Replace("$ConnStr$", Program.Connstr));
            sw.Close();
            sr.Close();
        }
    }
}
