/*
 * A dialog that sets how a pivot field is grouped, either into numeric ranges or by date parts,
 * with all of its state held in a PivotTableGroupFieldViewModel. The constructor shows the layout
 * items for the active mode and binds the editors to view-model properties. In date mode it also
 * preselects list entries from the view model's GroupBy flags. Editing a start or end value clears
 * the matching StartingAt or EndingAt flag, and setting a flag back to true resets that value to
 * the view model's default through its PropertyChanged event. OK writes the selected date types
 * into the view model, validates, applies and closes.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;

using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.Forms {
	public class PivotTableGroupFieldForm : XtraForm {
		/// <summary>
		/// The only source and target of the dialog's data; every binding and handler reads or
		/// writes it.
		/// </summary>
		readonly PivotTableGroupFieldViewModel viewModel;
		IContainer components;
		LabelControl lblAuto;
		CheckEdit chkStartingAt;
		TextEdit edtStartingAt;
		CheckEdit chkEndingAt;
		TextEdit edtEndingAt;
		TextEdit edtByNumber;
		LabelControl lblByNumber;
		SimpleButton btnOk;
		SimpleButton btnCancel;
		LabelControl lblByDate;
		ListBoxControl lbTimeType;
		LabelControl lblNumberOfDays;
		SpinEdit edtNumberOfDays;
		CYMENEX.XtraLayout.LayoutControl pivotTableGroupFieldFormLayoutControl;
		CYMENEX.XtraLayout.LayoutControlGroup Root;
		CYMENEX.XtraLayout.LayoutControlItem lblAutoLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem chkStartingAtLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtStartingAtLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem chkEndingAtLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtEndingAtLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblByNumberLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblByDateLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lbTimeTypeLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblNumberOfDaysLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtNumberOfDaysLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem5;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem6;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem7;
		CYMENEX.XtraLayout.LayoutControlGroup tableLayoutControl;
		CYMENEX.XtraLayout.LayoutControlItem edtByNumberLayoutControlItem;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem2;
		/// <summary>
		/// Builds the controls only and leaves viewModel null, so none of the binding or event
		/// methods that read viewModel run.
		/// </summary>
		PivotTableGroupFieldForm() {
			InitializeComponent();
		}
		/// <summary>
		/// InitializeComponent must run first because every later step touches the controls.
		/// InitializeTimeType follows SetBindingsInDateMode because FindString searches the
		/// DataSource assigned there. The selection handler is attached before that initial
		/// selection is made. The other events are attached last, after the bindings have filled
		/// the editors.
		/// </summary>
		public PivotTableGroupFieldForm(PivotTableGroupFieldViewModel viewModel) {
			Guard.ArgumentNotNull(viewModel, "viewModel");
			this.viewModel = viewModel;
			InitializeComponent();
			SetVisibility();
			if (viewModel.IsGroupByDate) {
				SetBindingsInDateMode();
				SubscribeEventsInDateMode();
				InitializeTimeType();
			}
			else {
				SetBindingsInNumericMode();
			}
			 
			SubscribeEvents();
		}

		/// <summary>
		/// The numeric pair shows only when IsGroupByNumericRanges is true, and the four date items
		/// only when IsGroupByDate is true. The start/end table and the buttons are never hidden
		/// here.
		/// </summary>
		void SetVisibility() {
			lblByNumberLayoutControlItem.Visibility = viewModel.IsGroupByNumericRanges ? CYMENEX.XtraLayout.Utils.LayoutVisibility.Always : CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
			edtByNumberLayoutControlItem.Visibility = viewModel.IsGroupByNumericRanges ? CYMENEX.XtraLayout.Utils.LayoutVisibility.Always : CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
			lblByDateLayoutControlItem.Visibility = viewModel.IsGroupByDate ? CYMENEX.XtraLayout.Utils.LayoutVisibility.Always : CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
			lbTimeTypeLayoutControlItem.Visibility = viewModel.IsGroupByDate ? CYMENEX.XtraLayout.Utils.LayoutVisibility.Always : CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
			lblNumberOfDaysLayoutControlItem.Visibility = viewModel.IsGroupByDate ? CYMENEX.XtraLayout.Utils.LayoutVisibility.Always : CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
			edtNumberOfDaysLayoutControlItem.Visibility = viewModel.IsGroupByDate ? CYMENEX.XtraLayout.Utils.LayoutVisibility.Always : CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
		}
		void SetBindingsInDateMode() {
			// The check boxes use OnPropertyChanged, so the view model changes on every toggle and
			// OnPropertyChanged can reset the value at once. The list gets a DataSource instead of
			// a binding, and its selection is read back only when OK is clicked.
			chkStartingAt.DataBindings.Add("EditValue", viewModel, "StartingAt", false, DataSourceUpdateMode.OnPropertyChanged);
			chkEndingAt.DataBindings.Add("EditValue", viewModel, "EndingAt", false, DataSourceUpdateMode.OnPropertyChanged);
			edtStartingAt.DataBindings.Add("EditValue", viewModel, "StartDateValue");
			edtEndingAt.DataBindings.Add("EditValue", viewModel, "EndDateValue");
			lbTimeType.DataSource = viewModel.GroupByValues;
			edtNumberOfDays.DataBindings.Add("EditValue", viewModel, "NumberOfDays");
			// The label and the spin editor share one flag, which OnTimeTypeSelectedValueChanged
			// keeps current.
			lblNumberOfDays.DataBindings.Add("Enabled", viewModel, "NumberOfDaysEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
			edtNumberOfDays.DataBindings.Add("Enabled", viewModel, "NumberOfDaysEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
			btnOk.DataBindings.Add("Enabled", viewModel, "IsAnyTimeTypeSelected", false, DataSourceUpdateMode.OnPropertyChanged);
		}
		/// <summary>
		/// Numeric mode binds StartValue and EndValue in place of the date values, and the interval
		/// editor to IntervalValue.
		/// </summary>
		void SetBindingsInNumericMode() {
			chkStartingAt.DataBindings.Add("EditValue", viewModel, "StartingAt", false, DataSourceUpdateMode.OnPropertyChanged);
			chkEndingAt.DataBindings.Add("EditValue", viewModel, "EndingAt", false, DataSourceUpdateMode.OnPropertyChanged);
			edtStartingAt.DataBindings.Add("EditValue", viewModel, "StartValue");
			edtEndingAt.DataBindings.Add("EditValue", viewModel, "EndValue");
			edtByNumber.DataBindings.Add("EditValue", viewModel, "IntervalValue");
		}
		void SubscribeEvents() {
			edtStartingAt.EditValueChanging += OnStartingAtEditValueChanged;
			edtEndingAt.EditValueChanging += OnEndingAtEditValueChanged;
			viewModel.PropertyChanged += OnPropertyChanged;
		}
		void SubscribeEventsInDateMode() {
			lbTimeType.SelectedValueChanged += OnTimeTypeSelectedValueChanged;
		}
		/// <summary>
		/// Clears any selection, then selects the list entry whose text matches each flag set in
		/// GroupBy. Unknown is skipped.
		/// </summary>
		void InitializeTimeType() {
			lbTimeType.UnSelectAll();
			foreach (PivotCacheGroupValuesBy value in Enum.GetValues(typeof(PivotCacheGroupValuesBy))) {
				if(viewModel.GroupBy.HasFlag(value) && value != PivotCacheGroupValuesBy.Unknown) {
					int index = lbTimeType.FindString(viewModel.GetGroupByStringValueByEnum(value));
					lbTimeType.SetSelected(index, true);
				}
			}
		}
		void OnTimeTypeSelectedValueChanged(object sender, EventArgs e) {
		   	// NumberOfDaysEnabled is true only when exactly one entry is selected and it sits at
		   	// position 3. For example, selecting entry 3 alone gives true, but adding entry 1
		   	// makes the count 2 and gives false.
		   	const int DaysIndexInLbTimeTypes = 3;
			viewModel.IsAnyTimeTypeSelected = lbTimeType.SelectedItems.Count != 0;
			viewModel.NumberOfDaysEnabled = lbTimeType.SelectedItems.Count == 1 && lbTimeType.SelectedIndex == DaysIndexInLbTimeTypes;
		}
		void OnStartingAtEditValueChanged(object sender, ChangingEventArgs e) {
			viewModel.StartingAt = false;
		}
		void OnEndingAtEditValueChanged(object sender, ChangingEventArgs e) {
			viewModel.EndingAt = false;
		}
		/// <summary>
		/// A flag that turns true resets its value to the default. A flag that turns false leaves
		/// the typed value as it is.
		/// </summary>
		void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
			if(e.PropertyName == "StartingAt" && viewModel.StartingAt) {
				viewModel.StartValue = viewModel.DefaultMinValue;
			}
			if(e.PropertyName == "EndingAt" && viewModel.EndingAt) {
				viewModel.EndValue = viewModel.DefaultMaxValue;
			}
		}
		/// <summary>
		/// OfType drops any selected item that is not a string.
		/// </summary>
		List<string> GetSelectedTimeTypesList() {
			return lbTimeType.SelectedItems.OfType<string>().ToList();
		}
		/// <summary>
		/// GroupBy is updated from the list before Validate, so validation sees the current
		/// selection. TopMost is restored in finally even if Validate or ApplyChanges throws. If
		/// Validate fails, the dialog stays open with no DialogResult set.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e) {
			if (viewModel.IsGroupByDate)
				viewModel.UpdateGroupByBeforeApplyChanges(GetSelectedTimeTypesList());
			TopMost = false;
			try {
				if(viewModel.Validate()) {
					viewModel.ApplyChanges();
						DialogResult = System.Windows.Forms.DialogResult.OK;
						Close();
				}
			} finally {
				TopMost = true;
			}
		}
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Sets the list to MultiSimple, limits the day count to between 1 and 32767, and makes
		/// Cancel return DialogResult.Cancel. OK is the accept button and closes the dialog only
		/// through btnOk_Click.
		/// </summary>
		void InitializeComponent() {
			ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(PivotTableGroupFieldForm));
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition1 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition2 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition1 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition2 = new CYMENEX.XtraLayout.RowDefinition();
			lblAuto = new LabelControl();
			pivotTableGroupFieldFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
			btnCancel = new SimpleButton();
			btnOk = new SimpleButton();
			edtNumberOfDays = new SpinEdit();
			lblNumberOfDays = new LabelControl();
			lbTimeType = new ListBoxControl();
			lblByDate = new LabelControl();
			chkStartingAt = new CheckEdit();
			edtStartingAt = new TextEdit();
			edtByNumber = new TextEdit();
			lblByNumber = new LabelControl();
			chkEndingAt = new CheckEdit();
			edtEndingAt = new TextEdit();
			Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			lblAutoLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			lblByDateLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			lbTimeTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			lblNumberOfDaysLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			edtNumberOfDaysLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			emptySpaceItem5 = new CYMENEX.XtraLayout.EmptySpaceItem();
			emptySpaceItem6 = new CYMENEX.XtraLayout.EmptySpaceItem();
			emptySpaceItem7 = new CYMENEX.XtraLayout.EmptySpaceItem();
			tableLayoutControl = new CYMENEX.XtraLayout.LayoutControlGroup();
			chkStartingAtLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			edtStartingAtLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			chkEndingAtLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			edtEndingAtLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			edtByNumberLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			lblByNumberLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			emptySpaceItem2 = new CYMENEX.XtraLayout.EmptySpaceItem();
			((ISupportInitialize)pivotTableGroupFieldFormLayoutControl).BeginInit();
			pivotTableGroupFieldFormLayoutControl.SuspendLayout();
			((ISupportInitialize)edtNumberOfDays.Properties).BeginInit();
			((ISupportInitialize)lbTimeType).BeginInit();
			((ISupportInitialize)chkStartingAt.Properties).BeginInit();
			((ISupportInitialize)edtStartingAt.Properties).BeginInit();
			((ISupportInitialize)edtByNumber.Properties).BeginInit();
			((ISupportInitialize)chkEndingAt.Properties).BeginInit();
			((ISupportInitialize)edtEndingAt.Properties).BeginInit();
			((ISupportInitialize)Root).BeginInit();
			((ISupportInitialize)lblAutoLayoutControlItem).BeginInit();
			((ISupportInitialize)lblByDateLayoutControlItem).BeginInit();
			((ISupportInitialize)lbTimeTypeLayoutControlItem).BeginInit();
			((ISupportInitialize)lblNumberOfDaysLayoutControlItem).BeginInit();
			((ISupportInitialize)edtNumberOfDaysLayoutControlItem).BeginInit();
			((ISupportInitialize)btnOkLayoutControlItem).BeginInit();
			((ISupportInitialize)btnCancelLayoutControlItem).BeginInit();
			((ISupportInitialize)emptySpaceItem1).BeginInit();
			((ISupportInitialize)emptySpaceItem5).BeginInit();
			((ISupportInitialize)emptySpaceItem6).BeginInit();
			((ISupportInitialize)emptySpaceItem7).BeginInit();
			((ISupportInitialize)tableLayoutControl).BeginInit();
			((ISupportInitialize)chkStartingAtLayoutControlItem).BeginInit();
			((ISupportInitialize)edtStartingAtLayoutControlItem).BeginInit();
			((ISupportInitialize)chkEndingAtLayoutControlItem).BeginInit();
			((ISupportInitialize)edtEndingAtLayoutControlItem).BeginInit();
			((ISupportInitialize)edtByNumberLayoutControlItem).BeginInit();
			((ISupportInitialize)lblByNumberLayoutControlItem).BeginInit();
			((ISupportInitialize)emptySpaceItem2).BeginInit();
			SuspendLayout();
			// lblAuto
			resources.ApplyResources(lblAuto, "lblAuto");
			lblAuto.AccessibleRole = AccessibleRole.StaticText;
			lblAuto.LineVisible = true;
			lblAuto.Name = "lblAuto";
			lblAuto.StyleController = pivotTableGroupFieldFormLayoutControl;
			// pivotTableGroupFieldFormLayoutControl
			pivotTableGroupFieldFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(pivotTableGroupFieldFormLayoutControl, "pivotTableGroupFieldFormLayoutControl");
			pivotTableGroupFieldFormLayoutControl.Controls.Add(btnCancel);
			pivotTableGroupFieldFormLayoutControl.Controls.Add(btnOk);
			pivotTableGroupFieldFormLayoutControl.Controls.Add(edtNumberOfDays);
			pivotTableGroupFieldFormLayoutControl.Controls.Add(lblNumberOfDays);
			pivotTableGroupFieldFormLayoutControl.Controls.Add(lbTimeType);
			pivotTableGroupFieldFormLayoutControl.Controls.Add(lblByDate);
			pivotTableGroupFieldFormLayoutControl.Controls.Add(lblAuto);
			pivotTableGroupFieldFormLayoutControl.Controls.Add(chkStartingAt);
			pivotTableGroupFieldFormLayoutControl.Controls.Add(edtStartingAt);
			pivotTableGroupFieldFormLayoutControl.Controls.Add(edtByNumber);
			pivotTableGroupFieldFormLayoutControl.Controls.Add(lblByNumber);
			pivotTableGroupFieldFormLayoutControl.Controls.Add(chkEndingAt);
			pivotTableGroupFieldFormLayoutControl.Controls.Add(edtEndingAt);
			pivotTableGroupFieldFormLayoutControl.Name = "pivotTableGroupFieldFormLayoutControl";
			pivotTableGroupFieldFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1270, 73, 650, 400);
			pivotTableGroupFieldFormLayoutControl.Root = Root;
			// btnCancel
			resources.ApplyResources(btnCancel, "btnCancel");
			btnCancel.AutoWidthInLayoutControl = true;
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Name = "btnCancel";
			btnCancel.StyleController = pivotTableGroupFieldFormLayoutControl;
			// btnOk
			resources.ApplyResources(btnOk, "btnOk");
			btnOk.AutoWidthInLayoutControl = true;
			btnOk.Name = "btnOk";
			btnOk.StyleController = pivotTableGroupFieldFormLayoutControl;
			btnOk.Click += btnOk_Click;
			// edtNumberOfDays
			resources.ApplyResources(edtNumberOfDays, "edtNumberOfDays");
			edtNumberOfDays.Name = "edtNumberOfDays";
			edtNumberOfDays.Properties.AccessibleName = resources.GetString("edtNumberOfDays.Properties.AccessibleName");
			edtNumberOfDays.Properties.AccessibleRole = AccessibleRole.SpinButton;
			edtNumberOfDays.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("edtNumberOfDays.Properties.Buttons"))});
			edtNumberOfDays.Properties.Mask.EditMask = resources.GetString("edtNumberOfDays.Properties.Mask.EditMask");
			edtNumberOfDays.Properties.MaxValue = new decimal(new int[] { 32767, 0, 0, 0 });
			edtNumberOfDays.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
			edtNumberOfDays.StyleController = pivotTableGroupFieldFormLayoutControl;
			// lblNumberOfDays
			resources.ApplyResources(lblNumberOfDays, "lblNumberOfDays");
			lblNumberOfDays.AccessibleRole = AccessibleRole.StaticText;
			lblNumberOfDays.Name = "lblNumberOfDays";
			lblNumberOfDays.StyleController = pivotTableGroupFieldFormLayoutControl;
			// lbTimeType
			resources.ApplyResources(lbTimeType, "lbTimeType");
			lbTimeType.AccessibleRole = AccessibleRole.List;
			lbTimeType.Name = "lbTimeType";
			lbTimeType.SelectionMode = SelectionMode.MultiSimple;
			lbTimeType.StyleController = pivotTableGroupFieldFormLayoutControl;
			// lblByDate
			resources.ApplyResources(lblByDate, "lblByDate");
			lblByDate.AccessibleRole = AccessibleRole.StaticText;
			lblByDate.LineVisible = true;
			lblByDate.Name = "lblByDate";
			lblByDate.StyleController = pivotTableGroupFieldFormLayoutControl;
			// chkStartingAt
			chkStartingAt.AutoSizeInLayoutControl = true;
			resources.ApplyResources(chkStartingAt, "chkStartingAt");
			chkStartingAt.Name = "chkStartingAt";
			chkStartingAt.Properties.AccessibleName = resources.GetString("chkStartingAt.Properties.AccessibleName");
			chkStartingAt.Properties.AccessibleRole = AccessibleRole.CheckButton;
			chkStartingAt.Properties.AutoWidth = true;
			chkStartingAt.Properties.Caption = resources.GetString("chkStartingAt.Properties.Caption");
			chkStartingAt.StyleController = pivotTableGroupFieldFormLayoutControl;
			// edtStartingAt
			resources.ApplyResources(edtStartingAt, "edtStartingAt");
			edtStartingAt.Name = "edtStartingAt";
			edtStartingAt.Properties.AccessibleName = resources.GetString("edtStartingAt.Properties.AccessibleName");
			edtStartingAt.Properties.AccessibleRole = AccessibleRole.Text;
			edtStartingAt.StyleController = pivotTableGroupFieldFormLayoutControl;
			// edtByNumber
			resources.ApplyResources(edtByNumber, "edtByNumber");
			edtByNumber.Name = "edtByNumber";
			edtByNumber.Properties.AccessibleName = resources.GetString("edtByNumber.Properties.AccessibleName");
			edtByNumber.Properties.AccessibleRole = AccessibleRole.Text;
			edtByNumber.StyleController = pivotTableGroupFieldFormLayoutControl;
			// lblByNumber
			resources.ApplyResources(lblByNumber, "lblByNumber");
			lblByNumber.AccessibleRole = AccessibleRole.StaticText;
			lblByNumber.Name = "lblByNumber";
			lblByNumber.StyleController = pivotTableGroupFieldFormLayoutControl;
			// chkEndingAt
			chkEndingAt.AutoSizeInLayoutControl = true;
			resources.ApplyResources(chkEndingAt, "chkEndingAt");
			chkEndingAt.Name = "chkEndingAt";
			chkEndingAt.Properties.AccessibleName = resources.GetString("chkEndingAt.Properties.AccessibleName");
			chkEndingAt.Properties.AccessibleRole = AccessibleRole.CheckButton;
			chkEndingAt.Properties.AutoWidth = true;
			chkEndingAt.Properties.Caption = resources.GetString("chkEndingAt.Properties.Caption");
			chkEndingAt.StyleController = pivotTableGroupFieldFormLayoutControl;
			// edtEndingAt
			resources.ApplyResources(edtEndingAt, "edtEndingAt");
			edtEndingAt.Name = "edtEndingAt";
			edtEndingAt.Properties.AccessibleName = resources.GetString("edtEndingAt.Properties.AccessibleName");
			edtEndingAt.Properties.AccessibleRole = AccessibleRole.Text;
			edtEndingAt.StyleController = pivotTableGroupFieldFormLayoutControl;
			// Root
			Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
			Root.GroupBordersVisible = false;
			Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
				lblAutoLayoutControlItem,
				lblByDateLayoutControlItem,
				lbTimeTypeLayoutControlItem,
				lblNumberOfDaysLayoutControlItem,
				edtNumberOfDaysLayoutControlItem,
				btnOkLayoutControlItem,
				btnCancelLayoutControlItem,
				emptySpaceItem1,
				emptySpaceItem5,
				emptySpaceItem6,
				emptySpaceItem7,
				tableLayoutControl,
				edtByNumberLayoutControlItem,
				lblByNumberLayoutControlItem,
				emptySpaceItem2});
			Root.Name = "Root";
			Root.Size = new System.Drawing.Size(241, 311);
			Root.TextVisible = false;
			// lblAutoLayoutControlItem
			lblAutoLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			lblAutoLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			lblAutoLayoutControlItem.Control = lblAuto;
			lblAutoLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			lblAutoLayoutControlItem.Name = "lblAutoLayoutControlItem";
			lblAutoLayoutControlItem.Size = new System.Drawing.Size(221, 17);
			lblAutoLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			lblAutoLayoutControlItem.TextVisible = false;
			// lblByDateLayoutControlItem
			lblByDateLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			lblByDateLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			lblByDateLayoutControlItem.Control = lblByDate;
			lblByDateLayoutControlItem.Location = new System.Drawing.Point(0, 89);
			lblByDateLayoutControlItem.Name = "lblByDateLayoutControlItem";
			lblByDateLayoutControlItem.Size = new System.Drawing.Size(221, 17);
			lblByDateLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			lblByDateLayoutControlItem.TextVisible = false;
			// lbTimeTypeLayoutControlItem
			lbTimeTypeLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			lbTimeTypeLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			lbTimeTypeLayoutControlItem.Control = lbTimeType;
			lbTimeTypeLayoutControlItem.Location = new System.Drawing.Point(10, 106);
			lbTimeTypeLayoutControlItem.Name = "lbTimeTypeLayoutControlItem";
			lbTimeTypeLayoutControlItem.Size = new System.Drawing.Size(211, 134);
			lbTimeTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			lbTimeTypeLayoutControlItem.TextVisible = false;
			// lblNumberOfDaysLayoutControlItem
			lblNumberOfDaysLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			lblNumberOfDaysLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			lblNumberOfDaysLayoutControlItem.Control = lblNumberOfDays;
			lblNumberOfDaysLayoutControlItem.Location = new System.Drawing.Point(75, 240);
			lblNumberOfDaysLayoutControlItem.Name = "lblNumberOfDaysLayoutControlItem";
			lblNumberOfDaysLayoutControlItem.Size = new System.Drawing.Size(84, 24);
			lblNumberOfDaysLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			lblNumberOfDaysLayoutControlItem.TextVisible = false;
			// edtNumberOfDaysLayoutControlItem
			edtNumberOfDaysLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			edtNumberOfDaysLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			edtNumberOfDaysLayoutControlItem.Control = edtNumberOfDays;
			edtNumberOfDaysLayoutControlItem.Location = new System.Drawing.Point(159, 240);
			edtNumberOfDaysLayoutControlItem.Name = "edtNumberOfDaysLayoutControlItem";
			edtNumberOfDaysLayoutControlItem.Size = new System.Drawing.Size(62, 24);
			edtNumberOfDaysLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			edtNumberOfDaysLayoutControlItem.TextVisible = false;
			// btnOkLayoutControlItem
			btnOkLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			btnOkLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			btnOkLayoutControlItem.Control = btnOk;
			btnOkLayoutControlItem.Location = new System.Drawing.Point(63, 264);
			btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
			btnOkLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			btnOkLayoutControlItem.TextVisible = false;
			// btnCancelLayoutControlItem
			btnCancelLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			btnCancelLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			btnCancelLayoutControlItem.Control = btnCancel;
			btnCancelLayoutControlItem.Location = new System.Drawing.Point(142, 264);
			btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			btnCancelLayoutControlItem.TextVisible = false;
			// emptySpaceItem1
			emptySpaceItem1.AllowHotTrack = false;
			emptySpaceItem1.Location = new System.Drawing.Point(0, 264);
			emptySpaceItem1.Name = "emptySpaceItem1";
			emptySpaceItem1.Size = new System.Drawing.Size(63, 27);
			emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// emptySpaceItem5
			emptySpaceItem5.AllowHotTrack = false;
			emptySpaceItem5.Location = new System.Drawing.Point(10, 240);
			emptySpaceItem5.Name = "emptySpaceItem5";
			emptySpaceItem5.Size = new System.Drawing.Size(65, 24);
			emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
			// emptySpaceItem6
			emptySpaceItem6.AllowHotTrack = false;
			emptySpaceItem6.Location = new System.Drawing.Point(0, 17);
			emptySpaceItem6.Name = "emptySpaceItem6";
			emptySpaceItem6.Size = new System.Drawing.Size(10, 72);
			emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
			// emptySpaceItem7
			emptySpaceItem7.AllowHotTrack = false;
			emptySpaceItem7.Location = new System.Drawing.Point(0, 106);
			emptySpaceItem7.Name = "emptySpaceItem7";
			emptySpaceItem7.Size = new System.Drawing.Size(10, 158);
			emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
			// tableLayoutControl
			tableLayoutControl.GroupBordersVisible = false;
			tableLayoutControl.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
				chkStartingAtLayoutControlItem,
				edtStartingAtLayoutControlItem,
				chkEndingAtLayoutControlItem,
				edtEndingAtLayoutControlItem});
			tableLayoutControl.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
			tableLayoutControl.Location = new System.Drawing.Point(10, 17);
			tableLayoutControl.Name = "tableLayoutControl";
			columnDefinition1.SizeType = SizeType.AutoSize;
			columnDefinition1.Width = 82D;
			columnDefinition2.SizeType = SizeType.Percent;
			columnDefinition2.Width = 100D;
			tableLayoutControl.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
				columnDefinition1,
				columnDefinition2});
			rowDefinition1.Height = 100D;
			rowDefinition1.SizeType = SizeType.Percent;
			rowDefinition2.Height = 100D;
			rowDefinition2.SizeType = SizeType.Percent;
			tableLayoutControl.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
				rowDefinition1,
				rowDefinition2});
			tableLayoutControl.Size = new System.Drawing.Size(211, 48);
			// chkStartingAtLayoutControlItem
			chkStartingAtLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			chkStartingAtLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			chkStartingAtLayoutControlItem.Control = chkStartingAt;
			chkStartingAtLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			chkStartingAtLayoutControlItem.Name = "chkStartingAtLayoutControlItem";
			chkStartingAtLayoutControlItem.Size = new System.Drawing.Size(82, 24);
			chkStartingAtLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			chkStartingAtLayoutControlItem.TextVisible = false;
			// edtStartingAtLayoutControlItem
			edtStartingAtLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			edtStartingAtLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			edtStartingAtLayoutControlItem.Control = edtStartingAt;
			edtStartingAtLayoutControlItem.Location = new System.Drawing.Point(82, 0);
			edtStartingAtLayoutControlItem.Name = "edtStartingAtLayoutControlItem";
			edtStartingAtLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			edtStartingAtLayoutControlItem.Size = new System.Drawing.Size(129, 24);
			edtStartingAtLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			edtStartingAtLayoutControlItem.TextVisible = false;
			// chkEndingAtLayoutControlItem
			chkEndingAtLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			chkEndingAtLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			chkEndingAtLayoutControlItem.Control = chkEndingAt;
			chkEndingAtLayoutControlItem.Location = new System.Drawing.Point(0, 24);
			chkEndingAtLayoutControlItem.Name = "chkEndingAtLayoutControlItem";
			chkEndingAtLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
			chkEndingAtLayoutControlItem.Size = new System.Drawing.Size(82, 24);
			chkEndingAtLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			chkEndingAtLayoutControlItem.TextVisible = false;
			// edtEndingAtLayoutControlItem
			edtEndingAtLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			edtEndingAtLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			edtEndingAtLayoutControlItem.Control = edtEndingAt;
			edtEndingAtLayoutControlItem.Location = new System.Drawing.Point(82, 24);
			edtEndingAtLayoutControlItem.Name = "edtEndingAtLayoutControlItem";
			edtEndingAtLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			edtEndingAtLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
			edtEndingAtLayoutControlItem.Size = new System.Drawing.Size(129, 24);
			edtEndingAtLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			edtEndingAtLayoutControlItem.TextVisible = false;
			// edtByNumberLayoutControlItem
			edtByNumberLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			edtByNumberLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			edtByNumberLayoutControlItem.Control = edtByNumber;
			edtByNumberLayoutControlItem.Location = new System.Drawing.Point(92, 65);
			edtByNumberLayoutControlItem.Name = "edtByNumberLayoutControlItem";
			edtByNumberLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			edtByNumberLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
			edtByNumberLayoutControlItem.Size = new System.Drawing.Size(129, 24);
			edtByNumberLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			edtByNumberLayoutControlItem.TextVisible = false;
			// lblByNumberLayoutControlItem
			lblByNumberLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			lblByNumberLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			lblByNumberLayoutControlItem.Control = lblByNumber;
			lblByNumberLayoutControlItem.Location = new System.Drawing.Point(10, 65);
			lblByNumberLayoutControlItem.Name = "lblByNumberLayoutControlItem";
			lblByNumberLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
			lblByNumberLayoutControlItem.Size = new System.Drawing.Size(20, 24);
			lblByNumberLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			lblByNumberLayoutControlItem.TextVisible = false;
			// emptySpaceItem2
			emptySpaceItem2.AllowHotTrack = false;
			emptySpaceItem2.Location = new System.Drawing.Point(30, 65);
			emptySpaceItem2.MinSize = new System.Drawing.Size(10, 1);
			emptySpaceItem2.Name = "emptySpaceItem2";
			emptySpaceItem2.Size = new System.Drawing.Size(62, 24);
			emptySpaceItem2.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// PivotTableGroupFieldForm
			AcceptButton = btnOk;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnCancel;
			Controls.Add(pivotTableGroupFieldFormLayoutControl);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "PivotTableGroupFieldForm";
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Hide;
			((ISupportInitialize)pivotTableGroupFieldFormLayoutControl).EndInit();
			pivotTableGroupFieldFormLayoutControl.ResumeLayout(false);
			((ISupportInitialize)edtNumberOfDays.Properties).EndInit();
			((ISupportInitialize)lbTimeType).EndInit();
			((ISupportInitialize)chkStartingAt.Properties).EndInit();
			((ISupportInitialize)edtStartingAt.Properties).EndInit();
			((ISupportInitialize)edtByNumber.Properties).EndInit();
			((ISupportInitialize)chkEndingAt.Properties).EndInit();
			((ISupportInitialize)edtEndingAt.Properties).EndInit();
			((ISupportInitialize)Root).EndInit();
			((ISupportInitialize)lblAutoLayoutControlItem).EndInit();
			((ISupportInitialize)lblByDateLayoutControlItem).EndInit();
			((ISupportInitialize)lbTimeTypeLayoutControlItem).EndInit();
			((ISupportInitialize)lblNumberOfDaysLayoutControlItem).EndInit();
			((ISupportInitialize)edtNumberOfDaysLayoutControlItem).EndInit();
			((ISupportInitialize)btnOkLayoutControlItem).EndInit();
			((ISupportInitialize)btnCancelLayoutControlItem).EndInit();
			((ISupportInitialize)emptySpaceItem1).EndInit();
			((ISupportInitialize)emptySpaceItem5).EndInit();
			((ISupportInitialize)emptySpaceItem6).EndInit();
			((ISupportInitialize)emptySpaceItem7).EndInit();
			((ISupportInitialize)tableLayoutControl).EndInit();
			((ISupportInitialize)chkStartingAtLayoutControlItem).EndInit();
			((ISupportInitialize)edtStartingAtLayoutControlItem).EndInit();
			((ISupportInitialize)chkEndingAtLayoutControlItem).EndInit();
			((ISupportInitialize)edtEndingAtLayoutControlItem).EndInit();
			((ISupportInitialize)edtByNumberLayoutControlItem).EndInit();
			((ISupportInitialize)lblByNumberLayoutControlItem).EndInit();
			((ISupportInitialize)emptySpaceItem2).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
