/*
 * Shows the conditional formatting rules of one chosen source in a grid and lets the user add,
 * edit, delete and reorder them, and retype the range each rule applies to. The constructor builds
 * the controls and binds the source drop-down to the view model. It then fills and filters the
 * grid and wires the events. New and Edit open a child rule form and hide this one; the child's
 * Closed handler applies an OK result and shows this form again. The Applies To cell is edited
 * through an in-grid reference container that is paired with the standalone edtRange. Collapse and
 * Expand swap between the two, using the shared fields referenceEditContainer, gridFocusedRow and
 * expanding. Nothing reaches the workbook until OK or Enter calls ApplyChanges on the view model.
 */
using CYMENEX.Data.Filtering;
using CYMENEX.Printing.Utils;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Internal;
using CYMENEX.Utils.Layout;
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.UI;
using CYMENEX.Utils.UI.Internal;
using CYMENEX.Utils.UI.Touch;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Internal;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraGrid;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraGrid.Drawing;
using CYMENEX.XtraGrid.Handler;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.XtraGrid.Views.Base.ViewInfo;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.Grid.Drawing;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo.DrawElements;
using CYMENEX.XtraLayout;
using CYMENEX.XtraLayout.Customization;
using CYMENEX.XtraLayout.Helpers;
using CYMENEX.XtraLayout.Utils;
using CYMENEX.SyvoRia.Drawing;
using CYMENEX.SyvoRia.Forms.Design;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CYMENEX.SyvoRia.Forms {
	public class ConditionalFormattingRulesManagerForm : ReferenceEditForm {
		private CYMENEX.XtraEditors.Repository.RepositoryItemCheckEdit rpItemCheckEdit;
		RepositoryItemReferenceEditContainer rpItemReferenceEditContainer;
		ReferenceEditControlContainer referenceEditContainer;
		/// <summary>
		/// True only while Expand runs. OnShowingEditor and OnEdtRangeActivatedChanged check it so
		/// they do not switch sheets or reseed edtRange while Expand reopens the grid editor.
		/// </summary>
		private bool expanding;
		/// <summary>
		/// Row handle saved by Collapse and restored by Expand, so the grid editor reopens on the
		/// row that was being edited.
		/// </summary>
		private int gridFocusedRow;
		private readonly ConditionalFormattingRulesManagerViewModel viewModel;
		private System.ComponentModel.IContainer components = null;
		private CYMENEX.XtraEditors.LabelControl lblShowFormattingRules;
		private CYMENEX.SyvoRia.Forms.Design.SpreadsheetLookUpEdit edtSourceFormattingRules;
		private CYMENEX.XtraEditors.SimpleButton btnNewRule;
		private CYMENEX.XtraEditors.SimpleButton btnEditRule;
		private CYMENEX.XtraEditors.SimpleButton btnDeleteRule;
		private CYMENEX.XtraEditors.SimpleButton btnUp;
		private CYMENEX.XtraEditors.SimpleButton btnDown;
		private CYMENEX.XtraGrid.GridControl grid;
		private ConditionalFormattingRulesManagerGridView gridView1;
		private CYMENEX.XtraGrid.Columns.GridColumn colAppliesTo;
		private CYMENEX.XtraGrid.Columns.GridColumn colStopIfTrue;
		private CYMENEX.XtraEditors.SimpleButton btnCancel;
		private CYMENEX.XtraEditors.SimpleButton btnOk;
		private CYMENEX.XtraGrid.Columns.GridColumn colRule;
		private CYMENEX.SyvoRia.ReferenceEditControl edtRange;
		private CYMENEX.XtraGrid.Columns.GridColumn colFormat;
		private CYMENEX.XtraLayout.LayoutControl layoutControl1;
		private CYMENEX.XtraLayout.LayoutControlGroup Root;
		private CYMENEX.XtraLayout.LayoutControlItem lblShowFormattingRulesLayoutControlItem;
		private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private CYMENEX.XtraLayout.LayoutControlItem edtSourceFormattingRulesLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem btnNewRuleLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem btnEditRuleLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem btnDeleteRuleLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem btnUpLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem btnDownLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem gridLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
		private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem3;
		private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem4;
		/// <summary>
		/// The order of these calls matters. InitializeGridView creates rpItemCheckEdit, which
		/// SubscribeEvents then hooks. The grid is filled before the handlers are attached, so the
		/// initial focus change from ResetFocusedRow does not run the FocusedRowChanged handler.
		/// </summary>
		public ConditionalFormattingRulesManagerForm(ConditionalFormattingRulesManagerViewModel viewModel)
			: base(viewModel) {
			Guard.ArgumentNotNull(viewModel, "viewModel");
			this.viewModel = viewModel;
			InitializeComponent();
			InitializeGridView();
			SetBindings();
			UpdateGridAndButtons();
			SubscribeEvents();
			InitializeReferenceEditor();
		}
		/// <summary>
		/// Builds the controls only. No view model, bindings or handlers are set, so any member
		/// that reads viewModel cannot work on an instance made this way.
		/// </summary>
		ConditionalFormattingRulesManagerForm() {
			InitializeComponent();
		}
		protected internal ConditionalFormattingRulesManagerViewModel ViewModel { get { return viewModel; } }
		void SetBindings() {
			edtSourceFormattingRules.Properties.DataSource = viewModel.RuleSourceList;
			// The drop-down height equals the number of sources, so every source is listed without
			// scrolling.
			edtSourceFormattingRules.Properties.DropDownRows = viewModel.RuleSourceList.Count;
			edtSourceFormattingRules.Properties.ValueMember = "Index";
			edtSourceFormattingRules.Properties.DisplayMember = "Caption";
			edtSourceFormattingRules.Properties.Columns.Add(new LookUpColumnInfo("Caption"));
			// Two-way binding that writes on each change. OnPropertyChanged reloads the grid when
			// the view model reports CurrentRuleSourceIndex.
			edtSourceFormattingRules.DataBindings.Add("EditValue", viewModel, "CurrentRuleSourceIndex", true, DataSourceUpdateMode.OnPropertyChanged);
			btnCancel.DataBindings.Add("Text", viewModel, "CancelButtonCaption", false, DataSourceUpdateMode.OnPropertyChanged);
		}
		void SubscribeEvents() {
			viewModel.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
			btnNewRule.Click += OnBtnNewRuleClick;
			btnEditRule.Click += OnBtnEditRuleClick;
			btnDeleteRule.Click += OnBtnDeleteRuleClick;
			btnUp.Click += OnBtnUpClick;
			btnDown.Click += OnBtnDownClick;
			gridView1.FocusedRowChanged += OnGridViewFocusedRowChanged;
			gridView1.FocusedColumnChanged += OnGridViewFocusedColumnChanged;
			gridView1.DoubleClick += OnGridViewDoubleClick;
			gridView1.KeyDown += OnGridViewKeyDown;
			gridView1.CustomDrawCell += OnGridViewCustomDrawCell;
			gridView1.CustomColumnDisplayText += OnCustomColumnDisplayText;
			gridView1.ShowingEditor += OnShowingEditor;
			gridView1.ShownEditor += OnShownEditor;
			gridView1.ValidatingEditor += OnValidatingEditor;
			edtRange.ActivatedChanged += OnEdtRangeActivatedChanged;
			edtRange.EditValueChanged += OnEdtRangeEditValueChanged;
			edtRange.CollapsedChanged += OnEdtRangeCollapsedChanged;
			rpItemCheckEdit.EditValueChanged += OnRepositoryItemCheckEditValueChanged;
		}
		/// <summary>
		/// Columns[3] is colStopIfTrue because of the AddRange order in InitializeComponent.
		/// Reordering the columns there would attach the check editor to a different column.
		/// </summary>
		void InitializeGridView() {
			gridView1.RowHeight = 25;
			rpItemCheckEdit = new CYMENEX.XtraEditors.Repository.RepositoryItemCheckEdit();
			gridView1.Columns[3].ColumnEdit = rpItemCheckEdit;
		}
		void InitializeReferenceEditor() {
			SubscribeReferenceEditControlsEvents();
			InitializeColumnReferenceEdit();
			InitializeReferenceEdit();
		}
		/// <summary>
		/// The "Reference" lookup matches colAppliesTo through its FieldName. Both the grid editor
		/// and edtRange work against the same spreadsheet control.
		/// </summary>
		void InitializeColumnReferenceEdit() {
			rpItemReferenceEditContainer = new RepositoryItemReferenceEditContainer();
			rpItemReferenceEditContainer.SpreadsheetControl = ViewModel.Control;
			rpItemReferenceEditContainer.ReferenceEdit = edtRange;
			gridView1.Columns["Reference"].ColumnEdit = rpItemReferenceEditContainer;
		}
		/// <summary>
		/// Overrides the designer values for edtRange (null prefix, MandatoryNone) with the ones
		/// the reference editing here needs.
		/// </summary>
		void InitializeReferenceEdit() {
			edtRange.SpreadsheetControl = ViewModel.Control;
			edtRange.EditValuePrefix = "=";
			edtRange.PositionType = ReferenceEditPositionType.Mandatory1Named0Sheet;
			edtRange.SuppressActiveSheetChanging = true;
		}
		/// <summary>
		/// Before the Applies To editor opens, makes the sheet that owns the current rule source
		/// active and copies the cell text into edtRange. During Expand this is skipped, because
		/// the value then comes from edtRange.
		/// </summary>
		void OnShowingEditor(object sender, CancelEventArgs e) {
			if (gridView1.FocusedColumn.Name != "colAppliesTo" || expanding)
				return;
			DocumentModel.ActiveSheetIndex = GetSheetOrderIndex(viewModel.CurrentRuleSource.SheetIndex);
			edtRange.EditValue = gridView1.FocusedValue.ToString();
		}
		/// <summary>
		/// Converts a position in the Sheets collection into a display-order index by looking up
		/// the sheet's name. The two orders can differ once sheets are moved.
		/// </summary>
		int GetSheetOrderIndex(int sheetCollectionIndex) {
			Worksheet worksheet = DocumentModel.Sheets[sheetCollectionIndex];
			return DocumentModel.SheetOrderCollection.GetSheetIndexByName(worksheet.Name);
		}
		void OnShownEditor(object sender, EventArgs e) {
			if(gridView1.FocusedColumn.Name != "colAppliesTo")
				return;
			InitializeReferenceEditContainer();
			OnReferenceEditGotFocus(edtRange);
		}
		/// <summary>
		/// The cast holds only for the Applies To column, whose ColumnEdit is
		/// rpItemReferenceEditContainer. The stored container is what Collapse, Expand and
		/// OnEdtRangeEditValueChanged use.
		/// </summary>
		void InitializeReferenceEditContainer() {
			ReferenceEditControlContainer container = (ReferenceEditControlContainer)gridView1.ActiveEditor;
			if (referenceEditContainer == null || referenceEditContainer != container) {
				referenceEditContainer = container;
			}
		}
		/// <summary>
		/// When the editor is expanded, sends its text to the view model for the focused rule. The
		/// grid then gets the row's own value rather than the raw editor text.
		/// </summary>
		void OnValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e) {
			if(gridView1.FocusedColumn.Name != "colAppliesTo")
				return;
			if (!edtRange.Controller.IsCollapsed)
				UpdateViewInfoReference();
			e.Value = gridView1.FocusedValue;
		}
		/// <summary>
		/// Copies the caret and selection from the in-grid container to edtRange, and shows
		/// edtRange so it can stand alone. It remembers the focused row before collapsing. The
		/// selection is read before base.Collapse and applied after it.
		/// </summary>
		protected override void Collapse(object sender) {
			int selectionStart = referenceEditContainer.SelectionStart;
			int selectionLength = referenceEditContainer.SelectionLength;
			edtRange.Visible = true;
			gridFocusedRow = gridView1.FocusedRowHandle;
			base.Collapse(edtRange);
			edtRange.SelectionStart = selectionStart;
			edtRange.SelectionLength = selectionLength;
		}
		/// <summary>
		/// Reverses Collapse: it restores the row, hides edtRange and reopens the grid editor if it
		/// closed, carrying edtRange's value into it. Then it restores the selection. The expanding
		/// flag brackets all of this.
		/// </summary>
		protected override void Expand(object sender) {
			expanding = true;
			base.Expand(edtRange);
			int selectionStart = edtRange.SelectionStart;
			int selectionLength = edtRange.SelectionLength;
			gridView1.FocusedRowHandle = gridFocusedRow;
			edtRange.Visible = false;
			if (gridView1.ActiveEditor == null) {
				gridView1.ShowEditor();
				referenceEditContainer.EditValue = edtRange.EditValue;
			}
			referenceEditContainer.SelectionStart = selectionStart;
			referenceEditContainer.SelectionLength = selectionLength;
			expanding = false;
		}
		/// <summary>
		/// Keeps the in-grid editor's text in step with edtRange. The container is null until the
		/// Applies To editor has been shown once.
		/// </summary>
		void OnEdtRangeEditValueChanged(object sender, EventArgs e) {
			if(referenceEditContainer != null)
				referenceEditContainer.EditValue = edtRange.EditValue;
		}
		/// <summary>
		/// When edtRange loses activation outside collapse or expand, switches back to the initial
		/// sheet. The exception is when a grid editor is open and the mouse is over an Applies To
		/// cell.
		/// </summary>
		void OnEdtRangeActivatedChanged(object sender, EventArgs e) {
			if (edtRange.Activated || edtRange.Controller.IsCollapsed || expanding)
				return;
			if (gridView1.ActiveEditor == null || !IsAnyReferenceEditActive())
				DocumentModel.ActiveSheetIndex = GetSheetOrderIndex(viewModel.InitialSheetIndex);
		}
		/// <summary>
		/// Runs only when the editor expands (e.Collapsed false), and refreshes the skin image of
		/// the column editor.
		/// </summary>
		void OnEdtRangeCollapsedChanged(object sender, CollapsedChangedEventArgs e) {
			if (!e.Collapsed)
				rpItemReferenceEditContainer.UpdateSkinImage();
		}
		/// <summary>
		/// A null editor value sends nothing. The text is attached to the focused row's rule.
		/// </summary>
		void UpdateViewInfoReference() {
			object reference = referenceEditContainer.EditValue;
			if (reference == null)
				return;
			IConditionalFormattingViewInfo viewInfo = GetViewInfoFromGridView(gridView1.FocusedRowHandle);
			viewModel.TrySetReference(viewInfo, reference.ToString());
		}
		/// <summary>
		/// Hit-tests the current mouse position, not keyboard focus. It returns true only over a
		/// data cell of the Applies To column.
		/// </summary>
		bool IsAnyReferenceEditActive() {
			Point p = gridView1.GridControl.PointToClient(Control.MousePosition);
			GridHitInfo info = gridView1.CalcHitInfo(p);
			return info.Column != null && info.Column.Name == "colAppliesTo" && info.InRowCell;
		}
		/// <summary>
		/// FocusedRowChanged is detached while the grid reloads, so the focus reset inside
		/// UpdateGridAndButtons does not run ProcessDisabledCheckbox. Sheet names appear in
		/// references whenever the current sheet is not the initial one.
		/// </summary>
		void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName == "CurrentRuleSourceIndex") {
				gridView1.FocusedRowChanged -= new FocusedRowChangedEventHandler(OnGridViewFocusedRowChanged);
				UpdateGridAndButtons();
				edtRange.IncludeSheetName = !viewModel.CurrentSheetIsInitial;
				gridView1.FocusedRowChanged += new FocusedRowChangedEventHandler(OnGridViewFocusedRowChanged);
			}
		}
		/// <summary>
		/// The child form is shown before this form hides. OnChildFormClosed shows this form again.
		/// </summary>
		void OnBtnNewRuleClick(object sender, EventArgs e) {
			ShowNewRuleForm();
			Hide();
		}
		void OnBtnEditRuleClick(object sender, EventArgs e) {
			ShowEditRuleForm();
			Hide();
		}
		void OnBtnDeleteRuleClick(object sender, EventArgs e) {
			DeleteCFRule();
		}
		void OnBtnUpClick(object sender, EventArgs e) {
			// A lower row handle means higher in the list. For example, focus 2 swaps with row 1.
			var directionExchange = -1;
			ExchangeCFRules(directionExchange);
		}
		void OnBtnDownClick(object sender, EventArgs e) {
			var directionExchange = 1;
			ExchangeCFRules(directionExchange);
		}
		void OnGridViewFocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
			UpdateUpDownButtons();
			ProcessDisabledCheckbox();
		}
		void OnGridViewFocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e) {
			ProcessDisabledCheckbox();
		}
		/// <summary>
		/// Opens the editor only for clicks on a row or cell, not on headers or empty grid space.
		/// </summary>
		void OnGridViewDoubleClick(object sender, EventArgs e) {
			Point p = gridView1.GridControl.PointToClient(Control.MousePosition);
			GridHitInfo info = gridView1.CalcHitInfo(p);
			if (info.InRow || info.InRowCell) {
				ShowEditRuleForm();
				Hide();
			}
		}
		/// <summary>
		/// A negative handle means no data row is focused, for example in an empty grid, so no key
		/// is handled. On Tab out of the last focusable column, the focus first returns to Applies
		/// To so the next entry into the grid starts there.
		/// </summary>
		void OnGridViewKeyDown(object sender, KeyEventArgs e) {
			if (gridView1.FocusedRowHandle < 0)
				return;
			Keys key = e.KeyCode;
			if (key == Keys.Enter) {
				ApplyChangesAndClose();
				return;
			}
			if (key == Keys.Delete) {
				DeleteCFRule();
				return;
			}
			if (key == Keys.Tab && ShouldMoveFocusOutOfGrid()) {
				FocusRefernceColumn();
				btnOk.Focus();
				e.Handled = true;
			}
		}
		/// <summary>
		/// Matches on the column Name because colFormat has no FieldName.
		/// </summary>
		void OnGridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
			string fieldName = e.Column.Name;
			if (fieldName == "colFormat")
				DrawFormatPreview(e);
			else if (fieldName == "colStopIfTrue")
				OverrideCheckBoxState(e);
		}
		/// <summary>
		/// Draws each Stop If True box as Normal, or Disabled when that row's rule does not allow
		/// it. The view info is recalculated with the cell's graphics so the override takes effect.
		/// </summary>
		void OverrideCheckBoxState(RowCellCustomDrawEventArgs e) {
			CheckEditViewInfo viewInfo = (CheckEditViewInfo)((GridCellInfo)e.Cell).ViewInfo;
			viewInfo.AllowOverridedState = true;
			viewInfo.OverridedState = ObjectState.Normal;
			if (IsDisabledCheckbox(e.Column.FieldName, e.RowHandle))
				viewInfo.OverridedState = ObjectState.Disabled;
			viewInfo.CalcViewInfo(e.Cache.Graphics);
		}
		/// <summary>
		/// Only an OK result is applied and the buttons refreshed. In every case the handler
		/// detaches itself and this form is shown again.
		/// </summary>
		void OnChildFormClosed(object sender, EventArgs e) {
			NewEditConditionalFormattingRuleForm newEditForm = sender as NewEditConditionalFormattingRuleForm;
			if (newEditForm != null) {
				if (newEditForm.DialogResult == DialogResult.OK) {
					ApplyChildFormChanges(newEditForm.ViewModel);
					UpdateUpDownButtons();
					UpdateEditDeleteButtons();
				}
				newEditForm.Closed -= new EventHandler(OnChildFormClosed);
			}
			FormTouchUIAdapter.Show(this);
		}
		/// <summary>
		/// After the child form is gone, turns reference selection and reference edit mode back on,
		/// but only if both are off. It then refreshes the spreadsheet UI.
		/// </summary>
		void OnChildFormDisposed(object sender, EventArgs e) {
			if (DocumentModel != null && !DocumentModel.ShowReferenceSelection && !DocumentModel.ReferenceEditMode) {
				DocumentModel.ShowReferenceSelection = true;
				DocumentModel.ReferenceEditMode = true;
				RedrawSpreadsheetControl();
			}
			this.SpreadsheetControl.InnerControl.OnUpdateUI();
		}
		/// <summary>
		/// PostEditor commits the checkbox value at once rather than when the cell loses focus. The
		/// view model is then marked as changed.
		/// </summary>
		void OnRepositoryItemCheckEditValueChanged(object sender, EventArgs e) {
			gridView1.PostEditor();
			viewModel.IsInitialStateChanged = true;
		}
		/// <summary>
		/// Changes only the displayed text. The cell value stays as stored.
		/// </summary>
		void OnCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
			if (e.Column.Name == "colAppliesTo")
				e.DisplayText = viewModel.GetFormattedReference(e.Value as string);
		}
		IConditionalFormattingViewInfo GetViewInfoFromGridView(int focusedRowHandle) {
			return gridView1.GetRow(focusedRowHandle) as IConditionalFormattingViewInfo;
		}
		void UpdateGridAndButtons() {
			UpdateGridContent();
			ResetFocusedRow();
			UpdateUpDownButtons();
			UpdateEditDeleteButtons();
		}
		/// <summary>
		/// The data source is cleared and reset to force a rebind. The filter keeps rows whose
		/// OwnerIndexes collection contains the current source index ("This" is each element). For
		/// example, source 1 shows only rules whose OwnerIndexes include 1.
		/// </summary>
		void UpdateGridContent() {
			grid.DataSource = null;
			grid.DataBindings.Clear();
			grid.DataSource = viewModel.CurrentCollection;
			GridColumn column = gridView1.Columns["Reference"];
			ContainsOperator op = new ContainsOperator("OwnerIndexes", new BinaryOperator("This", viewModel.CurrentRuleSourceIndex));
			column.FilterInfo = new ColumnFilterInfo(op);
		}
		/// <summary>
		/// With 3 rows, handle 0 enables only Down and handle 2 enables only Up. Handle -1 (no row)
		/// disables both.
		/// </summary>
		void UpdateUpDownButtons() {
			int rowHandle = gridView1.FocusedRowHandle;
			btnUp.Enabled = rowHandle > 0;
			btnDown.Enabled = rowHandle >= 0 && rowHandle < gridView1.DataRowCount - 1;
		}
		void UpdateEditDeleteButtons() {
			bool hasRules = gridView1.DataRowCount > 0;
			btnDeleteRule.Enabled = hasRules;
			btnEditRule.Enabled = hasRules;
		}
		/// <summary>
		/// Tests the unfiltered CurrentCollection. When it is empty, the focus is left as it was.
		/// </summary>
		void ResetFocusedRow() {
			if (viewModel.CurrentCollection.Count > 0)
				gridView1.FocusedRowHandle = 0;
		}
		/// <summary>
		/// The local viewModel shadows the field; this.viewModel is the manager's view model.
		/// </summary>
		void ShowNewRuleForm() {
			ConditionalFormattingRuleViewModelBase viewModel = this.viewModel.CreateNewRuleViewModel();
			ShowChildForm(viewModel);
		}
		void ShowEditRuleForm() {
			IConditionalFormattingViewInfo formattingViewInfo = GetViewInfoFromGridView(gridView1.FocusedRowHandle);
			ConditionalFormattingRuleViewModelBase viewModel = this.viewModel.CreateEditRuleViewModel(formattingViewInfo);
			ShowChildForm(viewModel);
		}
		/// <summary>
		/// The spreadsheet control creates and shows the child form. Closed and Disposed bring
		/// control back here.
		/// </summary>
		void ShowChildForm(ConditionalFormattingRuleViewModelBase childFormViewModel) {
			NewEditConditionalFormattingRuleForm form = (ViewModel.Control as SpreadsheetControl).ShowNewEditConditionalFormattingRuleForm(childFormViewModel);
			form.Closed += new EventHandler(OnChildFormClosed);
			form.Disposed += new EventHandler(OnChildFormDisposed);
		}
		/// <summary>
		/// New rules get focus on row 0, while edits keep the current row. RefreshData runs first
		/// so the handle refers to the refreshed rows.
		/// </summary>
		void ApplyChildFormChanges(ConditionalFormattingRuleViewModelBase childFormViewModel) {
			int focusedRowHandle;
			if (childFormViewModel.IsNewRuleViewModel) {
				focusedRowHandle = 0;
				viewModel.ApplyNewRuleFormChanges(childFormViewModel);
			}
			else {
				focusedRowHandle = gridView1.FocusedRowHandle;
				IConditionalFormattingViewInfo viewInfo = GetViewInfoFromGridView(focusedRowHandle);
				viewModel.ApplyEditRuleFormChanges(childFormViewModel, viewInfo);
			}
			gridView1.RefreshData();
			gridView1.FocusedRowHandle = focusedRowHandle;
		}
		/// <summary>
		/// Swaps the focused rule with its neighbour and moves the focus with it. For example,
		/// focus 2 with direction 1 swaps rows 2 and 3 and focuses 3. The Up/Down buttons are
		/// disabled at the edges, which keeps the neighbour in range.
		/// </summary>
		void ExchangeCFRules(int directionExchange) {
			int rowIndex = gridView1.FocusedRowHandle;
			IConditionalFormattingViewInfo firtsItem = GetViewInfoFromGridView(rowIndex);
			IConditionalFormattingViewInfo secondItem = GetViewInfoFromGridView(rowIndex + directionExchange);
			viewModel.ExchangeRules(firtsItem, secondItem);
			gridView1.FocusedRowHandle += directionExchange;
		}
		/// <summary>
		/// Moves the focus to the previous row, or row 0 when the first row was deleted. For
		/// example, deleting row 3 focuses row 2. If no rows remain, the focus is untouched and
		/// Edit and Delete become disabled.
		/// </summary>
		void DeleteCFRule() {
			int rowIndex = gridView1.FocusedRowHandle;
			IConditionalFormattingViewInfo viewInfo = GetViewInfoFromGridView(rowIndex);
			viewModel.DeleteRule(viewInfo);
			gridView1.RefreshData();
			if (gridView1.DataRowCount > 0)
				gridView1.FocusedRowHandle = (rowIndex == 0) ? 0 : rowIndex - 1;
			UpdateUpDownButtons();
			UpdateEditDeleteButtons();
		}
		/// <summary>
		/// Keeps the focus off a disabled Stop If True cell by moving it to Applies To.
		/// </summary>
		void ProcessDisabledCheckbox() {
			if (IsDisabledCheckbox(gridView1.FocusedColumn.FieldName, gridView1.FocusedRowHandle))
				FocusRefernceColumn();
		}
		void FocusRefernceColumn() {
			gridView1.FocusedColumn = gridView1.Columns["Reference"];
		}
		/// <summary>
		/// colRule and colFormat cannot take focus, so Tab leaves the grid from Stop If True. It
		/// also leaves from Applies To when that row's Stop If True cell is disabled.
		/// </summary>
		bool ShouldMoveFocusOutOfGrid() {
			string fieldName = gridView1.FocusedColumn.Name;
			return (fieldName == "colStopIfTrue" || (fieldName == "colAppliesTo" && IsDisabledCheckbox("StopIfTrue", gridView1.FocusedRowHandle)));
		}
		/// <summary>
		/// Only the StopIfTrue field can be disabled. A missing row counts as enabled.
		/// </summary>
		bool IsDisabledCheckbox(string fieldName, int rowIndex) {
			if (fieldName == "StopIfTrue") {
				IConditionalFormattingViewInfo viewInfo = GetViewInfoFromGridView(rowIndex);
				return viewInfo != null && !viewInfo.StopIfTrueEnabled;
			}
			return false;
		}
		void DrawFormatPreview(RowCellCustomDrawEventArgs e) {
			GridCellInfo gridCellInfo = e.Cell as GridCellInfo;
			IConditionalFormattingViewInfo viewInfo = GetViewInfoFromGridView(e.RowHandle);
			var preview = CreatePreview(viewInfo, e.Cache.Graphics, gridCellInfo.CellValueRect);
			if(preview != null)
				preview.Draw();
		}
		/// <summary>
		/// Picks a preview class from the rule's Type and casts the view info to match. Other types
		/// return null, and DrawFormatPreview then draws nothing.
		/// </summary>
		DrawConditionalFormattingPreviewBase CreatePreview(IConditionalFormattingViewInfo viewInfo, System.Drawing.Graphics graphics, Rectangle cellRectangle) {
			ISpreadsheetControl control = ViewModel.Control;
			switch (viewInfo.Type) {
				case ConditionalFormattingType.ColorScale:
					return new DrawColorScaleConditionalFormattingPreview((ColorScaleConditionalFormattingViewInfo)viewInfo, graphics, cellRectangle);
				case ConditionalFormattingType.DataBar:
					return new DrawDataBarConditionalFormattingPreview(control, (DataBarConditionalFormattingViewInfo)viewInfo, graphics, cellRectangle);
				case ConditionalFormattingType.IconSet:
					return new DrawIconSetConditionalFormattingPreview((IconSetConditionalFormattingViewInfo)viewInfo, graphics, cellRectangle);
				case ConditionalFormattingType.Formula:
					return new DrawFormulaConditionalFormattingPreview(control, ((FormulaConditionalFormattingViewInfoBase)viewInfo).Format, graphics, cellRectangle);
			}
			return null;
		}
		void btnOk_Click(object sender, EventArgs e) {
			ApplyChangesAndClose();
		}
		void btnCancel_Click(object sender, EventArgs e) {
			Close();
		}
		/// <summary>
		/// TopMost is restored in finally even if ApplyChanges throws. In that case DialogResult
		/// stays unset and the form remains open.
		/// </summary>
		void ApplyChangesAndClose() {
			TopMost = false;
			try {
				viewModel.ApplyChanges();
				DialogResult = DialogResult.OK;
				Close();
			}
			finally {
				TopMost = true;
			}
		}
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// edtRange is added to the form itself, not to layoutControl1. That lets Collapse and
		/// Expand show and hide it apart from the grid. The column order set here is what
		/// InitializeGridView's Columns[3] relies on.
		/// </summary>
		private void InitializeComponent() {
			ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(ConditionalFormattingRulesManagerForm));
			this.lblShowFormattingRules = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
			this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
			this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
			this.grid = new CYMENEX.XtraGrid.GridControl();
			this.gridView1 = new CYMENEX.SyvoRia.Forms.ConditionalFormattingRulesManagerGridView();
			this.colRule = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.colFormat = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.colAppliesTo = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.colStopIfTrue = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.btnDown = new CYMENEX.XtraEditors.SimpleButton();
			this.edtSourceFormattingRules = new CYMENEX.SyvoRia.Forms.Design.SpreadsheetLookUpEdit();
			this.btnUp = new CYMENEX.XtraEditors.SimpleButton();
			this.btnNewRule = new CYMENEX.XtraEditors.SimpleButton();
			this.btnDeleteRule = new CYMENEX.XtraEditors.SimpleButton();
			this.btnEditRule = new CYMENEX.XtraEditors.SimpleButton();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.lblShowFormattingRulesLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.edtSourceFormattingRulesLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnNewRuleLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnEditRuleLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnDeleteRuleLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnUpLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnDownLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.gridLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem2 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem3 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem4 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.edtRange = new CYMENEX.SyvoRia.ReferenceEditControl();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtSourceFormattingRules.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblShowFormattingRulesLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtSourceFormattingRulesLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnNewRuleLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnEditRuleLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnDeleteRuleLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnUpLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnDownLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtRange.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lblShowFormattingRules
			// 
			resources.ApplyResources(this.lblShowFormattingRules, "lblShowFormattingRules");
			this.lblShowFormattingRules.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblShowFormattingRules.Name = "lblShowFormattingRules";
			this.lblShowFormattingRules.StyleController = this.layoutControl1;
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			resources.ApplyResources(this.layoutControl1, "layoutControl1");
			this.layoutControl1.Controls.Add(this.btnCancel);
			this.layoutControl1.Controls.Add(this.btnOk);
			this.layoutControl1.Controls.Add(this.grid);
			this.layoutControl1.Controls.Add(this.lblShowFormattingRules);
			this.layoutControl1.Controls.Add(this.btnDown);
			this.layoutControl1.Controls.Add(this.edtSourceFormattingRules);
			this.layoutControl1.Controls.Add(this.btnUp);
			this.layoutControl1.Controls.Add(this.btnNewRule);
			this.layoutControl1.Controls.Add(this.btnDeleteRule);
			this.layoutControl1.Controls.Add(this.btnEditRule);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1180, 156, 650, 400);
			this.layoutControl1.Root = this.Root;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.layoutControl1;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.AutoWidthInLayoutControl = true;
			this.btnOk.Name = "btnOk";
			this.btnOk.StyleController = this.layoutControl1;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// grid
			// 
			resources.ApplyResources(this.grid, "grid");
			this.grid.MainView = this.gridView1;
			this.grid.Name = "grid";
			this.grid.ViewCollection.AddRange(new CYMENEX.XtraGrid.Views.Base.BaseView[] {
			this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new CYMENEX.XtraGrid.Columns.GridColumn[] {
			this.colRule,
			this.colFormat,
			this.colAppliesTo,
			this.colStopIfTrue});
			this.gridView1.GridControl = this.grid;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.AutoSelectAllInEditor = false;
			this.gridView1.OptionsCustomization.AllowFilter = false;
			this.gridView1.OptionsCustomization.AllowGroup = false;
			this.gridView1.OptionsCustomization.AllowSort = false;
			this.gridView1.OptionsDetail.EnableMasterViewMode = false;
			this.gridView1.OptionsMenu.EnableColumnMenu = false;
			this.gridView1.OptionsMenu.EnableFooterMenu = false;
			this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridView1.OptionsView.ShowButtonMode = CYMENEX.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			this.gridView1.OptionsView.ShowFilterPanelMode = CYMENEX.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowIndicator = false;
			// 
			// colRule
			// 
			resources.ApplyResources(this.colRule, "colRule");
			this.colRule.FieldName = "Caption";
			this.colRule.Name = "colRule";
			this.colRule.OptionsColumn.AllowEdit = false;
			this.colRule.OptionsColumn.AllowFocus = false;
			this.colRule.OptionsColumn.AllowGroup = DefaultBoolean.False;
			this.colRule.OptionsColumn.AllowMerge = DefaultBoolean.False;
			this.colRule.OptionsColumn.AllowMove = false;
			this.colRule.OptionsColumn.AllowSize = false;
			this.colRule.OptionsColumn.FixedWidth = true;
			// 
			// colFormat
			// 
			resources.ApplyResources(this.colFormat, "colFormat");
			this.colFormat.Name = "colFormat";
			this.colFormat.OptionsColumn.AllowEdit = false;
			this.colFormat.OptionsColumn.AllowFocus = false;
			this.colFormat.OptionsColumn.AllowGroup = DefaultBoolean.False;
			this.colFormat.OptionsColumn.AllowMerge = DefaultBoolean.False;
			this.colFormat.OptionsColumn.AllowMove = false;
			this.colFormat.OptionsColumn.AllowSize = false;
			this.colFormat.OptionsColumn.FixedWidth = true;
			// 
			// colAppliesTo
			// 
			resources.ApplyResources(this.colAppliesTo, "colAppliesTo");
			this.colAppliesTo.FieldName = "Reference";
			this.colAppliesTo.Name = "colAppliesTo";
			this.colAppliesTo.OptionsColumn.AllowGroup = DefaultBoolean.False;
			this.colAppliesTo.OptionsColumn.AllowMerge = DefaultBoolean.False;
			this.colAppliesTo.OptionsColumn.AllowMove = false;
			this.colAppliesTo.OptionsColumn.AllowSize = false;
			this.colAppliesTo.OptionsColumn.FixedWidth = true;
			// 
			// colStopIfTrue
			// 
			resources.ApplyResources(this.colStopIfTrue, "colStopIfTrue");
			this.colStopIfTrue.FieldName = "StopIfTrue";
			this.colStopIfTrue.Name = "colStopIfTrue";
			this.colStopIfTrue.OptionsColumn.AllowGroup = DefaultBoolean.False;
			this.colStopIfTrue.OptionsColumn.AllowMerge = DefaultBoolean.False;
			this.colStopIfTrue.OptionsColumn.AllowMove = false;
			this.colStopIfTrue.OptionsColumn.AllowSize = false;
			this.colStopIfTrue.OptionsColumn.FixedWidth = true;
			// 
			// btnDown
			// 
			resources.ApplyResources(this.btnDown, "btnDown");
			this.btnDown.AutoWidthInLayoutControl = true;
			this.btnDown.Name = "btnDown";
			this.btnDown.StyleController = this.layoutControl1;
			// 
			// edtSourceFormattingRules
			// 
			resources.ApplyResources(this.edtSourceFormattingRules, "edtSourceFormattingRules");
			this.edtSourceFormattingRules.Name = "edtSourceFormattingRules";
			this.edtSourceFormattingRules.Properties.AccessibleName = resources.GetString("edtSourceFormattingRules.Properties.AccessibleName");
			this.edtSourceFormattingRules.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
			this.edtSourceFormattingRules.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
			new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtSourceFormattingRules.Properties.Buttons"))))});
			this.edtSourceFormattingRules.Properties.DropDownRows = 1;
			this.edtSourceFormattingRules.Properties.ShowFooter = false;
			this.edtSourceFormattingRules.Properties.ShowHeader = false;
			this.edtSourceFormattingRules.StyleController = this.layoutControl1;
			// 
			// btnUp
			// 
			resources.ApplyResources(this.btnUp, "btnUp");
			this.btnUp.AutoWidthInLayoutControl = true;
			this.btnUp.Name = "btnUp";
			this.btnUp.StyleController = this.layoutControl1;
			// 
			// btnNewRule
			// 
			resources.ApplyResources(this.btnNewRule, "btnNewRule");
			this.btnNewRule.AutoWidthInLayoutControl = true;
			this.btnNewRule.Name = "btnNewRule";
			this.btnNewRule.StyleController = this.layoutControl1;
			// 
			// btnDeleteRule
			// 
			resources.ApplyResources(this.btnDeleteRule, "btnDeleteRule");
			this.btnDeleteRule.AutoWidthInLayoutControl = true;
			this.btnDeleteRule.Name = "btnDeleteRule";
			this.btnDeleteRule.StyleController = this.layoutControl1;
			// 
			// btnEditRule
			// 
			resources.ApplyResources(this.btnEditRule, "btnEditRule");
			this.btnEditRule.AutoWidthInLayoutControl = true;
			this.btnEditRule.Name = "btnEditRule";
			this.btnEditRule.StyleController = this.layoutControl1;
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
			this.lblShowFormattingRulesLayoutControlItem,
			this.edtSourceFormattingRulesLayoutControlItem,
			this.btnNewRuleLayoutControlItem,
			this.btnEditRuleLayoutControlItem,
			this.btnDeleteRuleLayoutControlItem,
			this.btnUpLayoutControlItem,
			this.btnDownLayoutControlItem,
			this.gridLayoutControlItem,
			this.btnOkLayoutControlItem,
			this.btnCancelLayoutControlItem,
			this.emptySpaceItem1,
			this.emptySpaceItem2,
			this.emptySpaceItem3,
			this.emptySpaceItem4});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(638, 263);
			this.Root.TextVisible = false;
			// 
			// lblShowFormattingRulesLayoutControlItem
			// 
			this.lblShowFormattingRulesLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblShowFormattingRulesLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblShowFormattingRulesLayoutControlItem.Control = this.lblShowFormattingRules;
			this.lblShowFormattingRulesLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.lblShowFormattingRulesLayoutControlItem.Name = "lblShowFormattingRulesLayoutControlItem";
			this.lblShowFormattingRulesLayoutControlItem.Size = new System.Drawing.Size(130, 24);
			this.lblShowFormattingRulesLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblShowFormattingRulesLayoutControlItem.TextVisible = false;
			// 
			// edtSourceFormattingRulesLayoutControlItem
			// 
			this.edtSourceFormattingRulesLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.edtSourceFormattingRulesLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.edtSourceFormattingRulesLayoutControlItem.Control = this.edtSourceFormattingRules;
			this.edtSourceFormattingRulesLayoutControlItem.Location = new System.Drawing.Point(130, 0);
			this.edtSourceFormattingRulesLayoutControlItem.Name = "edtSourceFormattingRulesLayoutControlItem";
			this.edtSourceFormattingRulesLayoutControlItem.Size = new System.Drawing.Size(182, 24);
			this.edtSourceFormattingRulesLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtSourceFormattingRulesLayoutControlItem.TextVisible = false;
			// 
			// btnNewRuleLayoutControlItem
			// 
			this.btnNewRuleLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.btnNewRuleLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnNewRuleLayoutControlItem.Control = this.btnNewRule;
			this.btnNewRuleLayoutControlItem.Location = new System.Drawing.Point(0, 24);
			this.btnNewRuleLayoutControlItem.Name = "btnNewRuleLayoutControlItem";
			this.btnNewRuleLayoutControlItem.Size = new System.Drawing.Size(104, 27);
			this.btnNewRuleLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnNewRuleLayoutControlItem.TextVisible = false;
			// 
			// btnEditRuleLayoutControlItem
			// 
			this.btnEditRuleLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.btnEditRuleLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnEditRuleLayoutControlItem.Control = this.btnEditRule;
			this.btnEditRuleLayoutControlItem.Location = new System.Drawing.Point(104, 24);
			this.btnEditRuleLayoutControlItem.Name = "btnEditRuleLayoutControlItem";
			this.btnEditRuleLayoutControlItem.Size = new System.Drawing.Size(104, 27);
			this.btnEditRuleLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnEditRuleLayoutControlItem.TextVisible = false;
			// 
			// btnDeleteRuleLayoutControlItem
			// 
			this.btnDeleteRuleLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.btnDeleteRuleLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnDeleteRuleLayoutControlItem.Control = this.btnDeleteRule;
			this.btnDeleteRuleLayoutControlItem.Location = new System.Drawing.Point(208, 24);
			this.btnDeleteRuleLayoutControlItem.Name = "btnDeleteRuleLayoutControlItem";
			this.btnDeleteRuleLayoutControlItem.Size = new System.Drawing.Size(104, 27);
			this.btnDeleteRuleLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnDeleteRuleLayoutControlItem.TextVisible = false;
			// 
			// btnUpLayoutControlItem
			// 
			this.btnUpLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.btnUpLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnUpLayoutControlItem.Control = this.btnUp;
			this.btnUpLayoutControlItem.Location = new System.Drawing.Point(349, 24);
			this.btnUpLayoutControlItem.Name = "btnUpLayoutControlItem";
			this.btnUpLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnUpLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnUpLayoutControlItem.TextVisible = false;
			// 
			// btnDownLayoutControlItem
			// 
			this.btnDownLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.btnDownLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnDownLayoutControlItem.Control = this.btnDown;
			this.btnDownLayoutControlItem.Location = new System.Drawing.Point(428, 24);
			this.btnDownLayoutControlItem.Name = "btnDownLayoutControlItem";
			this.btnDownLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnDownLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnDownLayoutControlItem.TextVisible = false;
			// 
			// gridLayoutControlItem
			// 
			this.gridLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.gridLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.gridLayoutControlItem.Control = this.grid;
			this.gridLayoutControlItem.Location = new System.Drawing.Point(0, 51);
			this.gridLayoutControlItem.Name = "gridLayoutControlItem";
			this.gridLayoutControlItem.Size = new System.Drawing.Size(618, 165);
			this.gridLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.gridLayoutControlItem.TextVisible = false;
			// 
			// btnOkLayoutControlItem
			// 
			this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnOkLayoutControlItem.Control = this.btnOk;
			this.btnOkLayoutControlItem.Location = new System.Drawing.Point(460, 216);
			this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
			this.btnOkLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnOkLayoutControlItem.TextVisible = false;
			// 
			// btnCancelLayoutControlItem
			// 
			this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnCancelLayoutControlItem.Control = this.btnCancel;
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(539, 216);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 216);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(460, 27);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(312, 0);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(306, 24);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem3
			// 
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new System.Drawing.Point(312, 24);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(37, 27);
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem4
			// 
			this.emptySpaceItem4.AllowHotTrack = false;
			this.emptySpaceItem4.Location = new System.Drawing.Point(507, 24);
			this.emptySpaceItem4.Name = "emptySpaceItem4";
			this.emptySpaceItem4.Size = new System.Drawing.Size(111, 27);
			this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
			// 
			// edtRange
			// 
			this.edtRange.Activated = false;
			this.edtRange.EditValuePrefix = null;
			this.edtRange.IncludeSheetName = false;
			this.edtRange.InitialSheetIndex = -1;
			resources.ApplyResources(this.edtRange, "edtRange");
			this.edtRange.Name = "edtRange";
			this.edtRange.PositionType = CYMENEX.SyvoRia.Model.ReferenceEditPositionType.MandatoryNone;
			this.edtRange.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
			this.edtRange.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
			new CYMENEX.XtraEditors.Controls.EditorButton()});
			this.edtRange.SpreadsheetControl = null;
			this.edtRange.SuppressActiveSheetChanging = false;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layoutControl1);
			this.Controls.Add(this.edtRange);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.Name = "ConditionalFormattingRulesManagerForm";
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtSourceFormattingRules.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblShowFormattingRulesLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtSourceFormattingRulesLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnNewRuleLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnEditRuleLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnDeleteRuleLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnUpLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnDownLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtRange.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
