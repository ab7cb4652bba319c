using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("$NameSpace$")]
[assembly: AssemblyProduct("$NameSpace$")]
[assembly: ComVisible(false)]
[assembly: Guid("$GuidGenerator2010.WebUIAss$")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
