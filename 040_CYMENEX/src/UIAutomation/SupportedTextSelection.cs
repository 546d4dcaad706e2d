namespace CYMENEX.UIAutomation
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Indicates the selection options supported by a particular text pattern implementation.
	/// </summary>
	[ComVisibleAttribute(true), GuidAttribute("3d9e3d8f-bfb0-484f-84ab-93ff4280cbc4"), FlagsAttribute]
	public enum SupportedTextSelection
	{
		/// <summary>
		/// Does not support text selection.
		/// </summary>
		None      = 0,

		/// <summary>
		/// Single, continuous text selection only.
		/// </summary>
		Single    = 1,

		/// <summary>
		/// Supports multiple noncontiguous ranges of selected text.
		/// </summary>
		Multiple  = 2
	}
}
