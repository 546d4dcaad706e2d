/*
 * Bit flags that choose which formatting caches to reset; analysis warning CA2217 is suppressed
 * for this enum.
 */
using System;
using System.Diagnostics.CodeAnalysis;
namespace CYMENEX.IxriVik.Model {
	#region ResetFormattingCacheType
	[SuppressMessage("Microsoft.Usage", "CA2217"), Flags]
	public enum ResetFormattingCacheType {
		Character = 0x01,
		Paragraph = 0x02,
		TableCell = 0x04,
		/// <summary>
		/// All is 0x7FFFFFFF, so it includes Character|Paragraph|TableCell (0x07) and every other
		/// bit below the sign bit.
		/// </summary>
		All = 0x7FFFFFFF,
	}
	#endregion
}
