/*
 * Holds one column's description as plain string and bool properties. Program.ChangeModelTypes
 * fills every property from a pipe-separated string, and Program.GetColumnInfo fills only the
 * type-related ones, from the "type" table of Config.xml.
 */
namespace MyGenerator
{
    public class ColumnInfo
    {
        /// <summary>
        /// 列的数据类型在数据库中的名字
        /// </summary>
        public string SqlTypeName { set; get; }

        /// <summary>
        /// 列的数据类型在.Net中的名字
        /// </summary>
        public string NetTypeName { set; get; }

        /// <summary>
        /// 列的数据类型在数据库中的默认值
        /// </summary>
        public string SQLDefaultValue { set; get; }

        public string NetDefaultValue { set; get; }

        public string DefaultLength { set; get; }

        public string ColumnName { get; set; }
        /// <summary>
        /// 列是否可以为空
        /// </summary>
        public bool IsNullAble { get; set; }

        public bool IsPrimarykey { get; set; }

        public string ColumnId { get; set; }

        public bool IsIdentity { get; set; }

        public bool IsComputed { get; set; }

        /// <summary>
        /// Precision and Scale are kept as text, exactly as they arrive, and are not parsed into
        /// numbers.
        /// </summary>
        public string Precision { get; set; }
        public string Scale { get; set; }

        public string ColumnDesc { get; set; }

        public string IndexName { get; set; }
          
        public string IndexSort { get; set; }

        public string CreateDate { get; set; }

        public string ModifyDate { get; set; }
    }
}
