/*
 * Holds the names and capacity shared by both sides of a memory-mapped file and its mutex, a path
 * in the temp folder, and a Windows message id that is registered on first use and then cached.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.Utils.CodedUISupport
{
	#region Internal class
	internal class SharedMembers
	{
		#region Constants
		internal const string MemoryMappedFileName = "CodedUIMemoryMappedFile";
		internal const string MemoryMappedFileMutexName = "CodedUIMemoryMappedFileMutex";
		/// <summary>
		/// 10 * 1024 = 10240 bytes.
		/// </summary>
		internal const int MemoryMappedFileCapacity = 10 * 1024; // 10KB
		#endregion Constants

		#region Wind32
		[DllImport("user32.dll", SetLastError = false, CharSet = CharSet.Unicode)]
		private static extern uint RegisterWindowMessage(string lpProcName);
		#endregion Win32

		#region Internal Methods
		internal static string UtilsAssemblyPathFilePath => Path.Combine(Path.GetTempPath(), "UtilsAssemblyPathForCodedUIExtension");

		internal static int CYMENEXCodedUIMessage
		{
			get
			{
				// Zero means not yet registered. RegisterWindowMessage also returns zero on
				// failure, so a failed registration is retried on the next read.
				if (cymenexCodedUIMessage == 0)
				{
					cymenexCodedUIMessage = GetCodedUIExtensionMessage("CYMENEXCodedUIMessage24.1");
				}

				return cymenexCodedUIMessage;
			}
		}
		#endregion Internal Methods

		#region Private Methods
		[SecuritySafeCritical()]
		private static int GetCodedUIExtensionMessage(string message)
		{
			// Registered message ids fall in 0xC000–0xFFFF, so the uint-to-int cast keeps the
			// value. The same string yields the same id in every process of the session.
			return (int)RegisterWindowMessage(message);
		}
		#endregion Private Methodss

		#region Helper Variables
		// Windows Message identifier to uniquely identify CYMENEX Windows messages
		private static int cymenexCodedUIMessage;
		#endregion Helper Variables
	}
	#endregion Internal class
}
