/*
 * Enums used by grid layout info: column info kinds, hit-test regions, row data state and
 * scroll-bar presence.
 */
namespace CYMENEX.XtraGrid.Views.Grid.ViewInfo {
	using CYMENEX.XtraGrid.Views.Base.ViewInfo;

	public enum GridColumnInfoType { CaptionColumn, Column, Indicator, BehindColumn, EmptyColumn }

	/// <summary>
	/// Regions a hit test can report. None marks a point over no grid element.
	/// </summary>
	public enum GridHitTest {
		None, Column, ColumnEdge, ColumnButton, ColumnFilterButton, ColumnPanel,
		ColumnHeaderSearchButton, ColumnHeaderSearchText,
		RowCell, RowIndicator, RowGroupButton, RowGroupCheckSelector, Row, RowPreview,
		RowDetail, RowDetailEdge, RowDetailIndicator, EmptyRow,
		GroupPanel, GroupPanelColumn, GroupPanelColumnFilterButton,
		GroupPanelColumnHeaderSearchButton, GroupPanelColumnHeaderSearchText, GroupPanelFindPanelButton,
		Footer, CellButton, CustomizationForm,
		FilterPanel, FilterPanelCloseButton,
		RowFooter, RowEdge, FixedLeftDiv, FixedRightDiv,
		VScrollBar, HScrollBar,
		FilterPanelActiveButton, FilterPanelText, FilterPanelMRUButton, FilterPanelCustomizeButton,
		ViewCaption, MasterTabPageHeader, RowGroupCell
	}

	/// <summary>
	/// Row data readiness: ready, dirty, dirty in smart mode, or printing.
	/// </summary>
	public enum RowDataDirtyKind { Ready, DataDirty, DataDirtySmart, Printing }

	/// <summary>
	/// Unknown is 0, so a default-initialized value reads as Unknown.
	/// </summary>
	public enum ScrollBarPresence { Unknown, Calculable, Hidden, Visible }
}
