/*
 * Declares the handler delegates for grid-view events, each taking the sender and a matching
 * event-args type. They cover custom drawing, cell and row styling, clipboard copy and paste, the
 * edit-form stages, filter popups, master-detail queries, menus and new-row setup. The args
 * objects carry each event's data, and the delegates themselves hold no logic.
 */
namespace CYMENEX.XtraGrid.Views.Grid {
	using System;

	public delegate void CalcPreviewTextEventHandler(object sender, CalcPreviewTextEventArgs e);
	public delegate void CellMergeEventHandler(object sender, CellMergeEventArgs e);
	/// <summary>
	/// Clipboard handlers are split by direction: one for rows being copied out and one for rows
	/// being pasted in, each with its own args type.
	/// </summary>
	public delegate void ClipboardRowCopyingEventHandler(object sender, ClipboardRowCopyingEventArgs e);
	public delegate void ClipboardRowPastingEventHandler(object sender, ClipboardRowPastingEventArgs e);
	public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);
	public delegate void CustomFilterDialogEventHandler(object sender, CustomFilterDialogEventArgs e);
	public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);
	public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
	public delegate void CustomizationFormSearchEventHandler(object sender, CustomizationFormSearchEventArgs e);
	public delegate void DataMasterRowEventHandler(object sender, DataMasterRowEventArgs e);
	/// <summary>
	/// Edit-form handlers cover three stages by name: showing, prepared and hidden.
	/// ShowingPopupEditForm at the end of the list is a separate delegate with its own args type.
	/// </summary>
	public delegate void EditFormHiddenEventHandler(object sender, EditFormHiddenEventArgs e);
	public delegate void EditFormPreparedEventHandler(object sender, EditFormPreparedEventArgs e);
	public delegate void EditFormShowingEventHandler(object sender, EditFormShowingEventArgs e);
	/// <summary>
	/// Filter-popup handlers differ by popup kind: checked list box, date, plain list box and an
	/// Excel-style popup. The Excel group alone has six delegates, for data, for customizing and
	/// preparing the template, and for parsing and querying filter criteria.
	/// </summary>
	public delegate void FilterPopupCheckedListBoxEventHandler(object sender, FilterPopupCheckedListBoxEventArgs e);
	public delegate void FilterPopupDateEventHandler(object sender, FilterPopupDateEventArgs e);
	public delegate void FilterPopupExcelCustomizeTemplateEventHandler(object sender, FilterPopupExcelCustomizeTemplateEventArgs e);
	public delegate void FilterPopupExcelDataEventHandler(object sender, FilterPopupExcelDataEventArgs e);
	public delegate void FilterPopupExcelEventHandler(object sender, FilterPopupExcelEventArgs e);
	public delegate void FilterPopupExcelParseFilterCriteriaEventHandler(object sender, FilterPopupExcelParseFilterCriteriaEventArgs e);
	public delegate void FilterPopupExcelPrepareTemplateEventHandler(object sender, FilterPopupExcelPrepareTemplateEventArgs e);
	public delegate void FilterPopupExcelQueryFilterCriteriaEventHandler(object sender, FilterPopupExcelQueryFilterCriteriaEventArgs e);
	public delegate void FilterPopupListBoxEventHandler(object sender, FilterPopupListBoxEventArgs e);
	public delegate void FooterCellCustomDrawEventHandler(object sender, FooterCellCustomDrawEventArgs e);
	public delegate void GetGridViewLoadingImageEventHandler(object sender, GetGridViewLoadingImageEventArgs e);

#pragma warning disable 1591 // Missing XML Comment
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] // used for backward compatibility
	[System.Obsolete("You should use the 'PopupMenuShowingEventHandler' instead")]
	public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);
#pragma warning restore 1591 // Missing XML Comment
	
	public delegate void GridMenuItemClickEventHandler(object sender, GridMenuItemClickEventArgs e);
	public delegate void GridViewThumbnailImageEventHandler(object sender, GridViewThumbnailImageEventArgs e);
	public delegate void GroupLevelStyleEventHandler(object sender, GroupLevelStyleEventArgs e);
	public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);
	/// <summary>
	/// Master-detail handlers answer separate questions: whether a row can expand, whether it is
	/// empty, its child list, the default view for a level, and the relation count and names.
	/// </summary>
	public delegate void MasterRowCanExpandEventHandler(object sender, MasterRowCanExpandEventArgs e);
	public delegate void MasterRowEmptyEventHandler(object sender, MasterRowEmptyEventArgs e);
	public delegate void MasterRowGetChildListEventHandler(object sender, MasterRowGetChildListEventArgs e);
	public delegate void MasterRowGetLevelDefaultViewEventHandler(object sender, MasterRowGetLevelDefaultViewEventArgs e);
	public delegate void MasterRowGetRelationCountEventHandler(object sender, MasterRowGetRelationCountEventArgs e);
	public delegate void MasterRowGetRelationNameEventHandler(object sender, MasterRowGetRelationNameEventArgs e);
	public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
	/// <summary>
	/// Unlike the rest, this delegate's args type name does not follow its own name: it takes
	/// CustomFunctionEventArgs.
	/// </summary>
	public delegate void QueryCustomFunctionsEventHandler(object sender, CustomFunctionEventArgs e);
	/// <summary>
	/// Click handlers come in a cell-level and a row-level variant, with separate args types.
	/// </summary>
	public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);
	/// <summary>
	/// Style handlers: RowCellStyle works per cell and RowStyle per row, while GroupLevelStyle
	/// above targets group levels.
	/// </summary>
	public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
	public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);
	public delegate void RowHeightEventHandler(object sender, RowHeightEventArgs e);
	public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);
	public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
	public delegate void ShowingPopupEditFormEventHandler(object sender, ShowingPopupEditFormEventArgs e);
}
