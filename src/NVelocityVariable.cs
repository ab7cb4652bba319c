/*
 * Holds variable names as string constants. TableColumnList's value is "ColumnEntityList", which
 * differs from the constant's own name.
 */
namespace MyGenerator
{
    public class NVelocityVariable
    {
        /// <summary>
        /// NameSpace
        /// </summary>
        public const string NameSpace = "NameSpace";

        /// <summary>
        /// ClassName
        /// </summary>
        public const string ClassName = "ClassName";

        public const string TableColumnList = "ColumnEntityList";
    }
}
