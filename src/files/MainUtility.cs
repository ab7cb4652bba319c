namespace Utility
{
    /// <summary>
    /// 存储过程返回值类型
    /// </summary>
    public enum SPReturnTypes
    {
        Object,
        Null,
        DataSet
    }
}
