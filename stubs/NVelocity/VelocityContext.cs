// NVelocity 包的替身（stand-in）：NuGet 在这里不提供 NVelocity，只保留程序调用的成员。
using System.Collections.Generic;

namespace NVelocity
{
    /// <summary>
    /// 模板变量的容器
    /// </summary>
    public class VelocityContext
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        /// <summary>
        /// 放入一个模板变量，同名的变量被替换
        /// </summary>
        public object Put(string key, object value)
        {
            Values[key] = value;
            return value;
        }
    }
}
