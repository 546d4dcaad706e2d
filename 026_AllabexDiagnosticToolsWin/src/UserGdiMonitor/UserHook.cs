/*
 * Binds a WinApiHook to the named function exported by user32.dll.
 */
using System;

namespace Allabex.DiagnosticTools.Win.UserGdiMonitor
{
	public class UserHook : WinApiHook
	{
		public UserHook(string functionName, Delegate hookDelegate) : base("user32.dll", functionName, hookDelegate) { }
	}
}
