/*
 * Extracts the low 16 bits of a message parameter, given either as an int or as a pointer.
 */
namespace CYMENEX.XtraEditors {
	using System;
	using System.Runtime.ConstrainedExecution;
	using System.Security.Permissions;

	internal class TrackBarControlSafeNativeMethods {
		public static int LOWORD(int dwParam) {
			return dwParam & 0xFFFF;
		}
		public static int LOWORD(System.IntPtr dwParam) {
			// Going through long lets 64-bit pointer values truncate to their low 32 bits instead
			// of throwing an overflow on a direct int cast.
			return LOWORD((int)(long)dwParam);
		}
	}
}
