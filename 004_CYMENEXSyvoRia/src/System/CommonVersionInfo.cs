using System;
using System.Reflection;
using System.Security;
using System.Runtime.InteropServices;

[assembly: AssemblyVersion("24.1.3.0")]
[assembly: AssemblyFileVersion("24.1.3.0")]
[assembly: AssemblyInformationalVersion("24.1.3.0")]
[assembly: AssemblyTrademark("")]
[assembly: CLSCompliant(true)]
[assembly: ComVisible(false)]
namespace System
{
	internal static class CommonVersionInfo
	{
		public const string Version = "24.1.3.0";
	}
}
