/*
 * Option and state enums for the layout view: card alignment, field text alignment, arrange rules,
 * view and print modes, print options, interaction states, and where sort and filter buttons sit.
 */
namespace CYMENEX.XtraGrid.Views.Layout {
	using System.Windows.Forms;

	public enum CardsAlignment { Near, Center, Far }

	public enum FieldTextAlignMode { AlignGlobal, AlignInGroups, AutoSize, CustomSize }
	public enum FocusRectStyle { Default, None }

	public enum LayoutCardArrangeRule { ShowWholeCards, AllowPartialCards }

	/// <summary>
	/// Kinds of per-card layout differences: the selected tab, a group's expanded state, and item
	/// visibility.
	/// </summary>
	public enum LayoutItemDifferenceType {
		SelectedTabIndex,
		GroupExpanded,
		ItemVisibility
	}

	public enum LayoutViewMode { SingleRecord, Row, Column, MultiRow, MultiColumn, Carousel }

	/// <summary>
	/// Print modes are a subset of the view modes plus Default. There is no SingleRecord or
	/// Carousel print mode.
	/// </summary>
	public enum LayoutViewPrintMode { Default, Row, Column, MultiRow, MultiColumn }

	/// <summary>
	/// Members take the values 0 to 3 in order, with PrintFilterInfo as 0.
	/// </summary>
	public enum LayoutViewPrintOptionsFlags { PrintFilterInfo, PrintCardCaption, PrintSelectedCardOnly, UsePrintStyles }

	public enum LayoutViewState {
		Normal,
		Sizing, Editing, Scrolling,
		SingleCardModeButtonPressed,
		RowModeButtonPressed,
		ColumnModeButtonPressed,
		MultiRowModeButtonPressed,
		MultiColumnModeButtonPressed,
		CarouselModeButtonPressed,
		PanButtonPressed,
		CustomizeButtonPressed,
		FieldHotTracked,
		LayoutItemPressed,
		FieldPopupActionAreaVisible, FieldPopupActionSortPressed, FieldPopupActionFilterPressed,
		CardExpandButtonPressed,
		CloseZoomButtonPressed,
		FilterPanelCloseButtonPressed, FilterPanelActiveButtonPressed,
		FilterPanelTextPressed, FilterPanelMRUButtonPressed, FilterPanelCustomizeButtonPressed
	}

	public enum ScrollBarOrientation { Default, Horizontal, Vertical }

	public enum SortFilterButtonLocation { 
	  Default, MiddleLeft, MiddleCenter, MiddleRight, TopCenter, TopLeft, TopRight, BottomCenter, BottomLeft, BottomRight }

	public enum SortFilterButtonShowMode { Default, InFieldCaption, InFieldValue, Nowhere }
}
