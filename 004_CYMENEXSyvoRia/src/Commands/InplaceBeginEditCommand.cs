/*
 * Starts in-place editing of the active cell and cancels it. InplaceBeginEditCommand.ExecuteCore
 * stops early unless the control allows editing the active cell. It then takes the top-left cell
 * of the actual range that holds the active cell. For mouse-started commands it picks insert or
 * edit mode. It scrolls that cell into view and opens the editor with the Text and Mode set on the
 * command. The scroll step works in zoomed pixels, adding up column widths and row heights from
 * helpers that pick a measuring service by compatibility option. InplaceCancelEditCommand only
 * rolls the editor back.
 */
using System.ComponentModel;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Commands {
	#region InplaceBeginEditCommand
	public class InplaceBeginEditCommand : InplaceEditorSimpleCommand {
		public InplaceBeginEditCommand(ISpreadsheetControl control) : base(control) { }
		#region Properties
		[Description("")]
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.InplaceBeginEdit; } }
		/// <summary>
		/// Text handed to the editor when it opens.
		/// </summary>
		public string Text { get; set; }
		/// <summary>
		/// Set by the caller; for mouse-started commands ExecuteCore overwrites it.
		/// </summary>
		internal CellEditorMode Mode { get; set; }
		#endregion
		protected internal override void ExecuteCore() {
			CheckExecutedAtUIThread();
			if (!InnerControl.TryEditActiveCellContent())
				return;
			SheetViewSelection selection = ActiveSheet.Selection;
			CellPosition activeCell = selection.GetActualCellRange(selection.ActiveCell).TopLeft;
			// Because `!` binds before `??`, a missing cell gives null, then true, so insert mode.
			// An empty cell gives insert and a cell with content gives edit. Other sources keep
			// the Mode they were given.
			if(CommandSourceType == CYMENEX.Utils.Commands.CommandSourceType.Mouse)
				Mode = !ActiveSheet.TryGetCell(activeCell.Column, activeCell.Row)?.HasContent ?? true ? CellEditorMode.InplaceInsert : CellEditorMode.InplaceEdit;
			// Scrolling happens before activation, so the editor opens over a cell that is already
			// on screen.
			MakeActiveCellVisible(activeCell);
			InnerControl.ActivateCellInplaceEditor(activeCell, Text, Mode);
		}
		/// <summary>
		/// Works out a new scroll origin so the active cell shows, and scrolls only if the origin
		/// changed. Returns early when the control reports no visible unfrozen range.
		/// </summary>
		void MakeActiveCellVisible(CellPosition activeCell) {
			CellRange visibleRange = InnerControl.GetVisibleUnfrozenRange();
			if (visibleRange == null)
				return;
			float zoomFactor = InnerControl.ActiveView.ZoomFactor;
			IDocumentLayout documentLayout = InnerControl.DesignDocumentLayout;
			CYMENEX.Office.Layout.DocumentLayoutUnitConverter converter = DocumentModel.LayoutUnitConverter;
			CellPosition scrollPosition = ActiveSheet.ActiveView.ScrolledTopLeftCell;
			CellPosition frozenCell = ActiveSheet.ActiveView.FrozenCell;
			int left = scrollPosition.Column;
			int top = scrollPosition.Row;
			// The cell lies left of the visible range but outside the frozen columns, so it
			// becomes the leftmost scrolled column.
			if (activeCell.Column < visibleRange.LeftColumnIndex && activeCell.Column >= frozenCell.Column)
				left = activeCell.Column;
			else if (activeCell.Column >= visibleRange.RightColumnIndex) {
				int headerOffsetWidth = converter.LayoutUnitsToPixels(documentLayout.Groups.HeaderOffset.Width);
				int groupItemsOffsetWidth = converter.LayoutUnitsToPixels(documentLayout.Groups.GroupItemsOffset.Width);
				float pageWidth = headerOffsetWidth + groupItemsOffsetWidth + GetFreezeWidth();
				pageWidth *= zoomFactor;
				float remainder = InnerControl.Owner.LayoutViewBounds.Width - pageWidth;
				// The loop stops at the current scroll column, so left never moves below it.
				for (int i = activeCell.Column; i >= scrollPosition.Column; i--) {
					remainder -= GetColumnWidth(i) * zoomFactor;
					if (remainder <= 0) {
						break;
					}
					left = i;
				}
			}
			// The same rule as for columns, applied to rows and the top edge.
			if (activeCell.Row < visibleRange.TopRowIndex && activeCell.Row >= frozenCell.Row)
				top = activeCell.Row;
			else if (activeCell.Row >= visibleRange.BottomRowIndex) {
				int headerOffsetHeight = converter.LayoutUnitsToPixels(documentLayout.Groups.HeaderOffset.Height);
				int groupItemsOffsetHeight = converter.LayoutUnitsToPixels(documentLayout.Groups.GroupItemsOffset.Height);
				float pageHeight = headerOffsetHeight + groupItemsOffsetHeight + GetFreezeHeight();
				pageHeight *= zoomFactor;
				float remainder = InnerControl.Owner.LayoutViewBounds.Height - pageHeight;
				for (int i = activeCell.Row; i >= scrollPosition.Row; i--) {
					remainder -= GetRowHeight(i) * zoomFactor;
					if (remainder <= 0) {
						break;
					}
					top = i;
				}
			}
			// ScrollTo takes the row first, then the column.
			if (left != scrollPosition.Column || top != scrollPosition.Row)
				ActiveSheet.ScrollTo(top, left);
		}
		/// <summary>
		/// Unzoomed pixel width of the frozen columns, from the view's top-left column up to, but
		/// not including, the frozen column. It is 0 when columns are not frozen. The caller
		/// applies the zoom.
		/// </summary>
		int GetFreezeWidth() {
			ModelWorksheetView activeView = ActiveSheet.ActiveView;
			if (!activeView.IsColumnsFrozen())
				return 0;
			int result = 0;
			for (int i = activeView.TopLeftCell.Column; i < activeView.FrozenCell.Column; i++) {
				result += GetColumnWidth(i);
			}
			return result;
		}
		/// <summary>
		/// Row counterpart of GetFreezeWidth, also unzoomed and 0 when rows are not frozen.
		/// </summary>
		int GetFreezeHeight() {
			ModelWorksheetView activeView = ActiveSheet.ActiveView;
			if (!activeView.IsRowsFrozen())
				return 0;
			int result = 0;
			for (int i = activeView.TopLeftCell.Row; i < activeView.FrozenCell.Row; i++) {
				result += GetRowHeight(i);
			}
			return result;
		}
		/// <summary>
		/// With enhanced widths the tile-layout service returns layout units, which are converted
		/// to pixels. Otherwise the model service returns pixels directly.
		/// </summary>
		int GetColumnWidth(int columnIndex) {
			if (DocumentModel.CompatibilityOptions.EnhancedColumnWidth)
				return DocumentModel.LayoutUnitConverter.LayoutUnitsToPixels(DocumentModel.GetService<TileLayout.IColumnWidthCalculationService>().GetLayoutWidth(ActiveSheet, columnIndex));
			else
				return DocumentModel.GetService<IColumnWidthCalculationService>().CalculateColumnWidthInPixels(ActiveSheet, columnIndex);
		}
		/// <summary>
		/// Both branches measure in layout units and convert to pixels. Only the service differs.
		/// </summary>
		int GetRowHeight(int rowIndex) {
			if (DocumentModel.CompatibilityOptions.EnhancedRowHeight)
				return DocumentModel.LayoutUnitConverter.LayoutUnitsToPixels(DocumentModel.GetService<TileLayout.IRowHeightCalculationService>().GetLayoutHeight(ActiveSheet, rowIndex));
			else
				return DocumentModel.LayoutUnitConverter.LayoutUnitsToPixels(DocumentModel.GetService<Model.IColumnWidthCalculationService>().CalculateRowHeight(ActiveSheet, rowIndex));
		}
		/// <summary>
		/// This replaces the base rule, so the command does not need an active editor. It needs
		/// editable content, a sheet, and no selected drawing. The null check comes before
		/// Selection is read.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			state.Enabled = IsContentEditable && ActiveSheet != null && !ActiveSheet.Selection.IsDrawingSelected;
		}
	}
	#endregion
	#region InplaceCancelEditCommand
	public class InplaceCancelEditCommand : InplaceEditorSimpleCommand {
		public InplaceCancelEditCommand(ISpreadsheetControl control) : base(control) { }
		#region Properties
		[Description("")]
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.InplaceCancelEdit; } }
		#endregion
		protected internal override void ExecuteCore() {
			CheckExecutedAtUIThread();
			InplaceEditor.Rollback();
		}
	}
	#endregion
}
