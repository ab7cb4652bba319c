using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("$NameSpace$")]
[assembly: AssemblyProduct("$NameSpace$")]
[assembly: ComVisible(false)]
[assembly: Guid("$GuidModelAss$")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
