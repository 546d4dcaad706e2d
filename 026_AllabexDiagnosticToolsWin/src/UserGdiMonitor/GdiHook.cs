using System;

namespace Allabex.DiagnosticTools.Win.UserGdiMonitor
{
    /// <summary>
    /// Targets only exports of gdi32.dll; the loading and patching are left to the WinApiHook base
    /// class.
    /// </summary>
    public class GdiHook : WinApiHook
	{
        /// <summary>
        /// Template for creating a hook at a specified gdi32.dll API call.
        /// </summary>
        public GdiHook(string functionName, Delegate hookDelegate)
			: base("gdi32.dll", functionName, hookDelegate)
		{
		}
	}
}
