/*
 * Identifies table, row and cell properties in one flat list of 47 members, numbered implicitly
 * from TopMargin at 0 to TableDescription at 46.
 */
namespace CYMENEX.IxriVik.Model {
	#region Properties
	public enum Properties {
		#region Table
		TopMargin,
		LeftMargin,
		RightMargin,
		BottomMargin,
		CellSpacing,
		PreferredWidth,
		TableIndent,
		TableLayout,
		TableLook,
		TableStyleColumnBandSize,
		TableStyleRowBandSize,
		IsTableOverlap,
		AvoidDoubleBorders,
		/// <summary>
		/// LeftBorder is 13, while Borders is a separate member at 41, so both kinds of border
		/// identifier coexist.
		/// </summary>
		LeftBorder,
		RightBorder,
		TopBorder,
		BottomBorder,
		InsideHorizontalBorder,
		InsideVerticalBorder,
		TopLeftDiagonalBorder,
		TopRightDiagonalBorder,
		HideCellMark,
		NoWrap,
		FitText,
		TextDirection,
		VerticalAlignment,
		ColumnSpan,
		VerticalMerging,
		CellConditionalFormatting,
		RowHeight,
		WidthBefore,
		WidthAfter,
		Header,
		TableRowAlignment,
		TableRowConditionalFormatting,
		GridAfter,
		GridBefore,
		CantSplit,
		TableFloatingPosition,
		ShadingInfoIndex,
		CellGeneralSettings,
		Borders,
		TableAlignment,
		DivId,
		RightToLeft,
		TableCaption,
		TableDescription
		#endregion
	};
	#endregion
}
