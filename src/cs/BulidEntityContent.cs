using System.Collections.Generic;

namespace MyGenerator.cs
{
    /// <summary>
    /// 建造实体内容
    /// </summary>
    public abstract class BulidEntityContent
    {
        /// <summary>
        /// 数据库名称
        /// </summary>
        public string DbName = Program.SelectedDb;

        /// <summary>
        /// 命名空间
        /// </summary>
        public string NameSpace = Program.NameSpace;

        /// <summary>
        /// 表名称
        /// </summary>
        public string TbName;

        /// <summary>
        /// 生成C#代码时用的原生内容
        /// </summary>
        public string OriWholeStr;

        /// <summary>
        /// 生成SQL脚本时用到的原生内容
        /// SELECT、UPDATE等
        /// </summary>
        public Dictionary<string, string> OriSqlWholeStr;

        /// <summary>
        /// 对象字符串
        /// </summary>
        public string EntityStr;

        /// <summary>
        /// 自增长Key
        /// </summary>
        public string Identitykey;

        /// <summary>
        /// 自增长Key的默认值
        /// </summary>
        public string IdentityDefaultValue;

        /// <summary>
        /// 生成文件最终的内容
        /// </summary>
        /// <returns>Content</returns>
        public abstract string BulidContent();

        /// <summary>
        /// 格式化实体类的内容
        /// </summary>
        /// <returns>Formated Content</returns>
        public abstract string FormatEntityStr();
    }
}
