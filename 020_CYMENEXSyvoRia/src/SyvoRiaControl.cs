/*
 * Declares two bit-flag enums that select spreadsheet status bar items and toolbar groups. Each
 * named member owns one bit, so selections combine with bitwise OR.
 */
using System;

namespace CYMENEX.SyvoRia {
	#region SpreadsheetStatusBarItems
	[Flags]
	public enum SpreadsheetStatusBarItems {
		Average = 0x01, // 00000001
		Count = 0x02, // 00000010
		NumCount = 0x04, // 00000100
		Min = 0x08, // 00001000
		Max = 0x10, // 00010000
		Sum = 0x20, // 00100000
		ZoomSlider = 0x40, // 01000000
		ZoomPercentage = 0x80, // 10000000
		EndMode = 0x100,
		Progress = 0x200,
		/// <summary>
		/// All is the OR of the ten item bits, 0x01 through 0x200, which gives 0x3FF.
		/// </summary>
		All = (Average | Count | NumCount | Min | Max | Sum | ZoomSlider | ZoomPercentage | EndMode | Progress) // 0011 1111 1111
	}
	#endregion
	#region SpreadsheetToolbarType
	[Flags]
	public enum SpreadsheetToolbarType {
		File = 0x01, // 00000001
		Home = 0x02, // 00000010
		Insert = 0x04, // 00000100
		PageLayout = 0x08, // 00001000
		Review = 0x10, // 00010000
		View = 0x20, // 00100000
		Formulas = 0x40, // 01000000
		Data = 0x80, // 10000000
		ChartTools = 0x100,
		TableTools = 0x200,
		PictureTools = 0x400,
		DrawingTools = 0x800,
		PivotTableTools = 0x1000,
		MailMerge = 0x2000,
		/// <summary>
		/// All is the OR of every bit from File through PivotTableTools, which gives 0x1FFF, so
		/// MailMerge (0x2000) is not part of it.
		/// </summary>
		All = (File | Home | Insert | PageLayout | Review | View | Formulas | Data | ChartTools | TableTools | PictureTools | DrawingTools | PivotTableTools) // 0001 1111 1111 1111
	}
	#endregion
}
