/*
 * Bit flags for a table style's look; the lowest bit used is 0x20.
 */
using System;
namespace CYMENEX.IxriVik.Model {
	#region TableLookTypes
	[Flags]
	public enum TableLookTypes {
		None = 0,
		ApplyFirstRow = 0x0020,
		ApplyLastRow = 0x0040,
		ApplyFirstColumn = 0x0080,
		ApplyLastColumn = 0x0100,
		/// <summary>
		/// For example, ApplyFirstRow|DoNotApplyRowBanding gives 0x0220.
		/// </summary>
		DoNotApplyRowBanding = 0x0200,
		DoNotApplyColumnBanding = 0x0400,
	}
	#endregion
}
