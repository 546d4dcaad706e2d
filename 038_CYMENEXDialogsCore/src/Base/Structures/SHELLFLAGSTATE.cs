/*
 * Shell display settings stored as bit flags in a long.
 */
using System;

namespace CYMENEX.Dialogs.Core.Base.Structures
{
	[Flags]
	internal enum SHELLFLAGSTATE : long
	{
		ShowAllObjects = 0x0001,
		ShowExtensions = 0x0002,
		NoConfirmRecycle = 0x0004,
		ShowSysFiles = 0x0008,
		ShowCompColor = 0x0010,
		DoubleClickInWebView = 0x0020,
		DesktopHTML = 0x0040,
		Win95Classic = 0x0080,
		DontPrettyPath = 0x0100,
		ShowAttribCol = 0x0200,
		MapNetDrvBtn = 0x0400,
		ShowInfoTip = 0x0800,
		HideIcons = 0x1000,
		/// <summary>
		/// All is the union of the 13 single-bit flags above: bits 0x0001 through 0x1000 together
		/// give 2^13 − 1 = 0x1FFF.
		/// </summary>
		All = 0x1FFF,
	}
}
