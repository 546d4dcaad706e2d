/*
 * Enums for layout detail levels, formatting owners, header boxes, header and footer items, text
 * indents and header selection.
 */
namespace CYMENEX.SyvoRia.Layout {
	#region DocumentLayoutDetailsLevel
	/// <summary>
	/// The values are ordered, so comparisons work: level &gt;= Header holds for Header, Cell and
	/// Max.
	/// </summary>
	public enum DocumentLayoutDetailsLevel {
		None = -1,
		Page = 0,
		GroupArea = 1,
		PageArea = 2,
		Header = 3,
		Cell = 4,
		Max = int.MaxValue
	}
	#endregion
	#region FormattingOwnerType
	/// <summary>
	/// Bit values without [Flags]: AllExceptMergedCells is 15, All is 31, and ToString of 3 prints
	/// "3".
	/// </summary>
	public enum FormattingOwnerType {
		None = 0,
		ConditionalFormatting = 1,
		Table = 2,
		PivotTable = 4,
		Column = 8,
		MergedCells = 16,
		AllExceptMergedCells = ConditionalFormatting | Table | PivotTable | Column,
		All = ConditionalFormatting | Table | PivotTable | Column | MergedCells
	}
	#endregion
	#region HeaderBoxType
	public enum HeaderBoxType {
		ColumnHeader,
		RowHeader,
		SelectAllButton,
		FakeLastColumn,
		FakeLastRow
	}
	#endregion
	#region HeaderFooterLayoutItemType
	/// <summary>
	/// Each footer's value is its header's value plus one.
	/// </summary>
	public enum HeaderFooterLayoutItemType {
		FirstHeader,
		FirstFooter,
		OddHeader,
		OddFooter,
		EvenHeader,
		EvenFooter
	}
	#endregion
	public enum DisplayTextIndentType {
		Normal,
		Pivot,
		Icon,
	}
	#region HeaderBoxSelectType
	public enum HeaderBoxSelectType {
		None,
		Active,
		Single,
		Interval
	}
	#endregion
}
