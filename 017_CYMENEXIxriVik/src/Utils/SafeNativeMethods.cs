/*
 * Declares Win32 and OLE functions called through P/Invoke: waiting on a handle, flushing the OLE
 * clipboard, converting between CLSID and ProgID strings, and reading the calling thread's message
 * queue status. SuppressUnmanagedCodeSecurity on the class, and again on three of the methods,
 * skips the runtime's stack walk for unmanaged code permission on these calls.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.IxriVik.Utils
{
	[SuppressUnmanagedCodeSecurity]
	static class SafeNativeMethods
	{
		/// <summary>
		/// SetLastError lets a caller read the Win32 error with Marshal.GetLastWin32Error after a
		/// failed wait.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		[SuppressUnmanagedCodeSecurity()]
		[SuppressMessage("Microsoft.Security", "CA2145:TransparentMethodsShouldNotUseSuppressUnmanagedCodeSecurity")]
		public static extern int WaitForSingleObject(IntPtr Handle, int Wait);

		[DllImport("ole32.dll")]
		[SuppressUnmanagedCodeSecurity()]
		[SuppressMessage("Microsoft.Security", "CA2145:TransparentMethodsShouldNotUseSuppressUnmanagedCodeSecurity")]
		public static extern int OleFlushClipboard();

		[DllImport("ole32.dll")]
		public static extern void CLSIDFromString([MarshalAs(UnmanagedType.LPWStr)] string lpszProgID, out Guid pclsid);

		[DllImport("ole32.dll")]
		public static extern int ProgIDFromCLSID(
			[In] ref System.Guid clsid,
			[MarshalAs(UnmanagedType.LPWStr)] out string lplpszProgID);

		[DllImport("user32.dll")]
		[SuppressUnmanagedCodeSecurity()]
		[SuppressMessage("Microsoft.Security", "CA2145:TransparentMethodsShouldNotUseSuppressUnmanagedCodeSecurity")]
		public static extern int GetQueueStatus(int flags);
	}
}
