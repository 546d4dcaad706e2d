/*
 * Interfaces for the property sets an exporter reads from a table: whole-table, row and cell
 * properties, each split into nested info groups, plus table styles that bundle table, cell,
 * paragraph and character properties with conditional styles keyed by
 * ConditionalTableStyleFormattingTypes. Most of the interfaces inherit IResettable. Nested groups
 * are get-only members marked [UseCopier], so a caller edits the object it gets back instead of
 * assigning a new one; only flat values and the three Mask properties have setters.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.RichEdit.Export.Infrastructure;
namespace CYMENEX.RichEdit.Export {
	/// <summary>
	/// Six border slots: the four outer edges plus the inside horizontal and inside vertical
	/// borders.
	/// </summary>
	public interface ITableBordersInfo : IResettable {
		[UseCopier]
		IBorderInfo BottomBorder { get; }
		[UseCopier]
		IBorderInfo LeftBorder { get; }
		[UseCopier]
		IBorderInfo RightBorder { get; }
		[UseCopier]
		IBorderInfo TopBorder { get; }
		[UseCopier]
		IBorderInfo InsideHorizontalBorder { get; }
		[UseCopier]
		IBorderInfo InsideVerticalBorder { get; }
	}
	public interface ITableCellGeneralSettingsInfo: IResettable {
		bool HideCellMark { get; set; }
		bool NoWrap { get; set; }
		VerticalAlignment VerticalAlignment { get; set; }
		int ShadingInfoIndex { get; set; }
		bool FitText { get; set; }
		CYMENEX.Office.TextDirection TextDirection { get; set; }
		int ColumnSpan { get; set; }
		MergingState HorizontalMerging { get; set; }
		MergingState VerticalMerging { get; set; }
		/// <summary>
		/// Same enum type that keys the lookup in ITableConditionalStyleProperties.
		/// </summary>
		ConditionalTableStyleFormattingTypes CellConditionalFormatting { get;set; }
	}
	/// <summary>
	/// Cell-level counterpart of ITableProperties: margins and preferred width use the same info
	/// interfaces as at table level, while borders are ICellBordersInfo rather than
	/// ITableBordersInfo.
	/// </summary>
	public interface ITableCellProperties : IResettable {
		[UseCopier]
		ICellMarginsInfo CellMargins { get; }
		[UseCopier]
		IWidthUnitInfo PreferredWidth { get; }
		[UseCopier]
		ICellBordersInfo Borders { get; }
		[UseCopier]
		ITableCellGeneralSettingsInfo GeneralSettings { get; }
		TableCellPropertiesOptions.Mask Mask { get; set; }
	}
	/// <summary>
	/// The indexer is get-only, so CreateConditionalStyle is the only member here that produces an
	/// entry for a formatting type.
	/// </summary>
	public interface ITableConditionalStyleProperties {
		ITableConditionalStyle CreateConditionalStyle(ConditionalTableStyleFormattingTypes type);
		ITableConditionalStyle this[ConditionalTableStyleFormattingTypes type] { get; }  
	}
	/// <summary>
	/// Carries the same four property groups as ITableStyle but has no conditional-style member, so
	/// a conditional style cannot hold further conditional styles.
	/// </summary>
	public interface ITableConditionalStyle {
		ITableProperties TableProperties { get; }
		ITableCellProperties TableCellProperties { get; }
		IParagraphProperties ParagraphProperties { get; }
		ICharacterProperties CharacterProperties { get; }
	}
	public interface ITableFloatingPositionInfo : IResettable {
		int BottomFromText { get; set; }
		int LeftFromText { get; set; }
		int TopFromText { get; set; }
		int RightFromText { get; set; }
		int TableHorizontalPosition { get; set; }
		int TableVerticalPosition { get; set; }
		HorizontalAlignMode HorizontalAlign { get; set; }
		VerticalAlignMode VerticalAlign { get; set; }
		HorizontalAnchorTypes HorizontalAnchor { get; set; }
		VerticalAnchorTypes VerticalAnchor { get; set; }
		TextWrapping TextWrapping { get; set; }
	}
	public interface ITableGeneralSettingsInfo : IResettable {
		int TableStyleColBandSize { get; set; }
		int TableStyleRowBandSize { get; set; }
		TableRowAlignment TableAlignment { get; set; }
		int ShadingInfoIndex { get; set; }
		bool IsTableOverlap { get; set; }
		TableLayoutType TableLayout { get; set; }
		TableLookTypes TableLook { get; set; }
		bool RightToLeft { get; set; }
	}
	public interface ITableProperties : IResettable {
		[UseCopier]
		ICellMarginsInfo CellMargins { get; }
		[UseCopier]
		ITableBordersInfo Borders { get; }
		[UseCopier]
		IWidthUnitInfo CellSpacing { get; }
		[UseCopier]
		IWidthUnitInfo TableIndent { get; }
		[UseCopier]
		IWidthUnitInfo PreferredWidth { get; }
		[UseCopier]
		ITableGeneralSettingsInfo GeneralSettings { get; }
		[UseCopier]
		ITableFloatingPositionInfo FloatingPositionInfo { get; }
		TablePropertiesOptions.Mask Mask { get; set; }
	}
	public interface ITableRowGeneralSettingsInfo : IResettable {
		bool CantSplit { get; set; }
		bool HideCellMark { get; set; }
		bool Header { get; set; }
		/// <summary>
		/// Counts kept apart from the WidthBefore and WidthAfter widths of ITableRowProperties.
		/// </summary>
		int GridBefore { get; set; }
		int GridAfter { get; set; }
		TableRowAlignment TableRowAlignment { get; set; }
		int ShadingInfoIndex { get; set; }
		int DivId { get; set; }
	}
	public interface ITableRowProperties : IResettable {
		[UseCopier]
		IHeightUnitInfo Height { get; }
		[UseCopier]
		IWidthUnitInfo WidthBefore { get; }
		[UseCopier]
		IWidthUnitInfo WidthAfter { get; }
		[UseCopier]
		IWidthUnitInfo CellSpacing { get; }
		[UseCopier]
		ITableRowGeneralSettingsInfo GeneralSettings { get; }
		TableRowPropertiesOptions.Mask Mask { get; set; }
	}
	/// <summary>
	/// Takes its style-level members from IStyle&lt;ITableStyle&gt; and adds the four property
	/// groups plus the conditional-style table.
	/// </summary>
	public interface ITableStyle : IStyle<ITableStyle> {
		ITableProperties TableProperties { get; }
		ITableCellProperties TableCellProperties { get; }
		IParagraphProperties ParagraphProperties { get; }
		ICharacterProperties CharacterProperties { get; }
		ITableConditionalStyleProperties ConditionalStyleProperties { get; }
	}
}
