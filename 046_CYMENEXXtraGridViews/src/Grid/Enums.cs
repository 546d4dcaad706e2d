/*
 * Option and state enums for the grid view: editing and detail modes, focus drawing, the find
 * panel, header search, multi-select, menus and interaction states.
 */
namespace CYMENEX.XtraGrid.Views.Grid {
	using System;

	/// <summary>
	/// Default comes first, so a field of this type left at value 0 reads as Default. The same
	/// holds for every enum here whose first member is Default.
	/// </summary>
	public enum CustomizationFormSortMode {
		Default,
		AlphabeticalAscending,
		AlphabeticalDescending
	}

	public enum DetailExpandButtonMode {
		Default,
		AlwaysEnabled,
		CheckDefaultDetail,
		CheckAllDetails
	}

	public enum DetailMode {
		Default,
		Classic,
		Embedded
	}

	public enum DrawFocusRectStyle {
		None,
		RowFocus, CellFocus, RowFullFocus
	}

	public enum EditFormBindingMode {
		Default,
		Direct,
		Cached
	}

	public enum EditFormModifiedAction {
		Default,
		Save, Cancel, Nothing
	}

	public enum EditFormResult {
		Update,
		Cancel
	}

	public enum GridBestFitMode {
		Default, Fast, Full
	}
	
	public enum GridEditingMode {
		Default,
		Inplace, EditFormInplace, EditFormInplaceHideCurrentRow, EditForm
	}

	public enum GridFindPanelLocation {
		Default,
		GroupPanel, Panel
	}

	public enum GridFixedColumnHighlightMode {
		Default,
		Line, Color
	}

	public enum GridInHeaderSearchMode {
		Default,
		Disabled,
		TextFilter,
		TextSearch
	}

	/// <summary>
	/// Names which part of the grid a menu belongs to. User has value 0, so a zero-initialized
	/// value means a user menu.
	/// </summary>
	public enum GridMenuType {
		User,
		Summary,
		Column,
		Group,
		Row,
		AutoFilter,
		GroupRow
	}
	
	public enum GridMultiSelectMode {
		RowSelect,
		CellSelect,
		CheckBoxRowSelect
	}

	/// <summary>
	/// One value per ongoing interaction, such as sizing, dragging, editing or a pressed
	/// filter-panel button. Values are assigned in declaration order, so adding a member before
	/// Unknown changes Unknown's number.
	/// </summary>
	public enum GridState {
		
		Normal,
		ColumnSizing,
		Editing,
		ColumnDragging,
		ColumnDown, ColumnFilterDown,
		GroupPanelFindPanelButtonPressed,
		RowDetailSizing,
		FilterPanelCloseButtonPressed,
		ColumnButtonDown,
		RowSizing, 
		IncrementalSearch,
		Selection, 
		FilterPanelActiveButtonPressed,
		FilterPanelTextPressed, 
		FilterPanelMRUButtonPressed, 
		FilterPanelCustomizeButtonPressed,
		CellSelection, Scrolling,
		ColumnHeaderSearchButtonDown,
		GroupPanelColumnHeaderSearchButtonDown,
		HeaderSearchEditing,
		ColumnHeaderSearchTextDown,
		GroupPanelColumnHeaderSearchTextDown,
		Unknown
	}

	public enum GroupDrawMode {
		Default, Standard, Office2003, Office
	}

	public enum GroupFooterShowMode{
		Hidden, VisibleIfExpanded, VisibleAlways
	}

	public enum MergedCellEditMode {
		Default,
		Disabled,
		FocusedCell,
		VisibleCells
	}

	public enum NewItemRowPosition {
		None,
		Top,
		Bottom
	}

	public enum RowVisibleState { Hidden, Visible, Partially }

	/// <summary>
	/// Flags: LiveVertScroll and LiveHorzScroll combine to 3, and None is 0.
	/// </summary>
	[System.Flags]
	public enum ScrollStyleFlags { None = 0, LiveVertScroll = 1, LiveHorzScroll = 2
	}

	public enum ShowInHeaderSearchResultsMode {
		Default,
		None,
		Text,
		TextAndPosition
	}

	public enum ShowInHeaderSearchTextMode {
		Default,
		Text,
		Tooltip
	}
}
