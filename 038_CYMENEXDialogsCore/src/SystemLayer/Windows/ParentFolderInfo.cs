/*
 * Pairs a parent folder pointer with a PIDL relative to that parent.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using CYMENEX.Data;
using CYMENEX.Dialogs.Core.Base.Helpers;
#pragma warning disable 1591

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
	/// <summary>
	/// Sequential layout keeps the two pointers in declaration order when the struct is marshalled.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct ParentFolderInfo
	{
		/// <summary>
		/// Chaining to this() zero-initialises the struct first, which lets the auto-property
		/// setters run inside the constructor.
		/// </summary>
		public ParentFolderInfo(IntPtr parentPointer, IntPtr childRelativePidl)
			: this()
		{
			ParentFolderPointer = parentPointer;
			ChildRelativePidl = childRelativePidl;
		}

		public IntPtr ParentFolderPointer { get; private set; }
		public IntPtr ChildRelativePidl { get; private set; }
	}
}
