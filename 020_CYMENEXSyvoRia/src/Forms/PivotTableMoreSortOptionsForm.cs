/*
 * Shows a dialog of extra sort settings over a spreadsheet control and hands the edited view model
 * back to a parent sort form. The constructor binds the check box, radio group, description label
 * and form title to the view model, and wires the reference box to spreadsheet selection.
 * Selections in that box are copied into the view model's Selection and Reference. OK runs
 * PreValidate and then Validate, and only on success calls Update on the parent form and closes.
 * Every close, whether by OK, Cancel or the window itself, shows the parent form again.
 */
namespace CYMENEX.SyvoRia.Forms {
    using CYMENEX.Utils;
    using CYMENEX.Utils.Localization;
    using CYMENEX.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class PivotTableMoreSortOptionsForm : ReferenceEditForm {
        readonly PivotTableMoreSortOptionsViewModel viewModel;
        readonly ISortOptionsForm sortOptionsForm;
        IContainer components = null;
        LabelControl lblAutoSort;
        CheckEdit chkSortAutomatically;
        LabelControl lblSortBy;
        RadioGroup rgrpSortBy;
        ReferenceEditControl editValuesInSelectedRowColumn;
        LabelControl lblSummary;
        LabelControl lblDescription;
        SimpleButton btnOk;
        SimpleButton btnCancel;
        LabelControl lblSeparator;
        XtraLayout.LayoutControl pivotTableMoreSortOptionsFormLayoutControl;
        XtraLayout.LayoutControlGroup Root;
        XtraLayout.LayoutControlItem lblAutoSortLayoutControlItem;
        XtraLayout.LayoutControlItem chkSortAutomaticallyLayoutControlItem;
        XtraLayout.LayoutControlItem lblSortByLayoutControlItem;
        XtraLayout.LayoutControlItem rgrpSortByLayoutControlItem;
        XtraLayout.LayoutControlItem editValuesInSelectedRowColumnLayoutControlItem;
        XtraLayout.LayoutControlItem lblSummaryLayoutControlItem;
        XtraLayout.LayoutControlItem lblDescriptionLayoutControlItem;
        XtraLayout.LayoutControlItem lblSeparatorLayoutControlItem;
        XtraLayout.LayoutControlItem btnOkLayoutControlItem;
        XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
        XtraLayout.EmptySpaceItem emptySpaceItem1;

        /// <summary>
        /// Builds the controls only; viewModel and sortOptionsForm stay null and no bindings or
        /// events are set.
        /// </summary>
        PivotTableMoreSortOptionsForm() {
            InitializeComponent();
        }
        public PivotTableMoreSortOptionsForm(PivotTableMoreSortOptionsViewModel viewModel) : base(viewModel) {
            Guard.ArgumentNotNull(viewModel, "viewModel");
            this.viewModel = viewModel;
            // The view model must also be a PivotTableSortOptionsViewModel, otherwise this cast
            // throws InvalidCastException.
            this.sortOptionsForm = ((PivotTableSortOptionsViewModel)viewModel).SortOptionsForm;
            // InitializeComponent must run before the calls below, because they use controls it
            // creates.
            InitializeComponent();
            InitializeReferenceEditControl();
            SetBindings();
            SubscribeEvents();
            editValuesInSelectedRowColumn.Text = ((PivotTableSortOptionsViewModel)viewModel).Reference;
            // Replaces the caption of the second radio item, so the group needs at least two
            // items, which InitializeComponent adds; the leading "&" makes the next character the
            // access key.
            rgrpSortBy.Properties.Items[1].Description = "&" + viewModel.DescriptionSortByValues;
        }
        #region #InitializeReferenceEditControl
        void InitializeReferenceEditControl() {
            editValuesInSelectedRowColumn.SpreadsheetControl = ((ReferenceEditViewModel)viewModel).Control;
            // Runs after InitializeComponent, so it overrides the Output position set there.
            editValuesInSelectedRowColumn.PositionType = Model.ReferenceEditPositionType.Below;
            SubscribeReferenceEditControlsEvents();
        }
        #endregion
        #region #SetBindings
        void SetBindings() {
            DataBindings.Add("Text", viewModel, "FormTitleMoreSortOptions", false, DataSourceUpdateMode.OnPropertyChanged);
            // These bindings push values to the model as soon as the control's value changes, so
            // the model sees a change before the control validates.
            chkSortAutomatically.DataBindings.Add("EditValue", viewModel, "SortAutomatically", false, DataSourceUpdateMode.OnPropertyChanged);
            rgrpSortBy.DataBindings.Add("EditValue", viewModel, "SortByGrandTotal", false, DataSourceUpdateMode.OnPropertyChanged);
            rgrpSortBy.DataBindings.Add("Enabled", viewModel, "SortByEnabled", false, DataSourceUpdateMode.OnValidation);
            editValuesInSelectedRowColumn.DataBindings.Add("Enabled", viewModel, "SortByValuesEnabled", false, DataSourceUpdateMode.OnValidation);
            lblDescription.DataBindings.Add("Text", viewModel, "DescriptionSortOptions", false, DataSourceUpdateMode.OnValidation);
        }
        #endregion
        #region #SubscribeEvents
        void SubscribeEvents() {
            FormClosed += new FormClosedEventHandler(OnPivotTableMoreSortOptionsFormClosed);
            editValuesInSelectedRowColumn.SelectionChanged += new EventHandler(OnSelectionChanged);
        }
        void OnPivotTableMoreSortOptionsFormClosed(object sender, FormClosedEventArgs e) {
            sortOptionsForm.Show();
        }
        void OnSelectionChanged(object sender, EventArgs e) {
            // Only the first selected range is used; an empty selection clears Selection but
            // leaves Reference at its last value.
            if(editValuesInSelectedRowColumn.Selection.Count > 0) {
                ((PivotTableSortOptionsViewModel)viewModel).Selection = editValuesInSelectedRowColumn.Selection[0];
                ((PivotTableSortOptionsViewModel)viewModel).Reference = editValuesInSelectedRowColumn.Selection[0].ToString();
                return;
            }
            ((PivotTableSortOptionsViewModel)viewModel).Selection = null;
        }
        #endregion
        void btnOk_Click(object sender, EventArgs e) {
            // TopMost is restored in the finally block even if PreValidate or Validate throws.
            TopMost = false;
            try {
                viewModel.PreValidate();
                // When Validate returns false, the dialog stays open with its values unchanged.
                if(((PivotTableSortOptionsViewModel)viewModel).Validate()) {
                    sortOptionsForm.Update(viewModel);
                    this.Close();
                }
            } finally {
                TopMost = true;
            }
        }
        /// <summary>
        /// Closing raises FormClosed, so the parent form is shown again; Esc also reaches this
        /// button because it is the CancelButton.
        /// </summary>
        void btnCancel_Click(object sender, EventArgs e) {
            this.Close();
        }

        #region Form Designer Generated Code
        protected override void Dispose(bool disposing) {
            // Only the components container is disposed here; base.Dispose handles the child
            // controls.
            if(disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// The layout is one 284-wide column with items stacked from y 0 down to 245. On the last
        /// row a 126-wide empty space pushes OK to x 126 and Cancel to x 205; Cancel then ends at
        /// 205 + 79 = 284.
        /// </summary>
        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(PivotTableMoreSortOptionsForm));
            this.lblAutoSort = new CYMENEX.XtraEditors.LabelControl();
            this.pivotTableMoreSortOptionsFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.lblSeparator = new CYMENEX.XtraEditors.LabelControl();
            this.lblDescription = new CYMENEX.XtraEditors.LabelControl();
            this.lblSummary = new CYMENEX.XtraEditors.LabelControl();
            this.chkSortAutomatically = new CYMENEX.XtraEditors.CheckEdit();
            this.editValuesInSelectedRowColumn = new CYMENEX.SyvoRia.ReferenceEditControl();
            this.lblSortBy = new CYMENEX.XtraEditors.LabelControl();
            this.rgrpSortBy = new CYMENEX.XtraEditors.RadioGroup();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblAutoSortLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.chkSortAutomaticallyLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblSortByLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.rgrpSortByLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.editValuesInSelectedRowColumnLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblSummaryLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblDescriptionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblSeparatorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.pivotTableMoreSortOptionsFormLayoutControl)).BeginInit();
            this.pivotTableMoreSortOptionsFormLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSortAutomatically.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editValuesInSelectedRowColumn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgrpSortBy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAutoSortLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSortAutomaticallyLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSortByLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgrpSortByLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editValuesInSelectedRowColumnLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSummaryLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDescriptionLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSeparatorLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblAutoSort
            // 
            resources.ApplyResources(this.lblAutoSort, "lblAutoSort");
            this.lblAutoSort.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblAutoSort.LineVisible = true;
            this.lblAutoSort.Name = "lblAutoSort";
            this.lblAutoSort.StyleController = this.pivotTableMoreSortOptionsFormLayoutControl;
            // 
            // pivotTableMoreSortOptionsFormLayoutControl
            // 
            this.pivotTableMoreSortOptionsFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.pivotTableMoreSortOptionsFormLayoutControl, "pivotTableMoreSortOptionsFormLayoutControl");
            this.pivotTableMoreSortOptionsFormLayoutControl.Controls.Add(this.btnCancel);
            this.pivotTableMoreSortOptionsFormLayoutControl.Controls.Add(this.btnOk);
            this.pivotTableMoreSortOptionsFormLayoutControl.Controls.Add(this.lblSeparator);
            this.pivotTableMoreSortOptionsFormLayoutControl.Controls.Add(this.lblDescription);
            this.pivotTableMoreSortOptionsFormLayoutControl.Controls.Add(this.lblAutoSort);
            this.pivotTableMoreSortOptionsFormLayoutControl.Controls.Add(this.lblSummary);
            this.pivotTableMoreSortOptionsFormLayoutControl.Controls.Add(this.chkSortAutomatically);
            this.pivotTableMoreSortOptionsFormLayoutControl.Controls.Add(this.editValuesInSelectedRowColumn);
            this.pivotTableMoreSortOptionsFormLayoutControl.Controls.Add(this.lblSortBy);
            this.pivotTableMoreSortOptionsFormLayoutControl.Controls.Add(this.rgrpSortBy);
            this.pivotTableMoreSortOptionsFormLayoutControl.Name = "pivotTableMoreSortOptionsFormLayoutControl";
            this.pivotTableMoreSortOptionsFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2272, 53, 650, 400);
            this.pivotTableMoreSortOptionsFormLayoutControl.Root = this.Root;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.pivotTableMoreSortOptionsFormLayoutControl;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.pivotTableMoreSortOptionsFormLayoutControl;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblSeparator
            // 
            resources.ApplyResources(this.lblSeparator, "lblSeparator");
            this.lblSeparator.AccessibleRole = System.Windows.Forms.AccessibleRole.Separator;
            this.lblSeparator.LineVisible = true;
            this.lblSeparator.Name = "lblSeparator";
            this.lblSeparator.StyleController = this.pivotTableMoreSortOptionsFormLayoutControl;
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Top;
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.StyleController = this.pivotTableMoreSortOptionsFormLayoutControl;
            // 
            // lblSummary
            // 
            resources.ApplyResources(this.lblSummary, "lblSummary");
            this.lblSummary.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblSummary.LineVisible = true;
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.StyleController = this.pivotTableMoreSortOptionsFormLayoutControl;
            // 
            // chkSortAutomatically
            // 
            this.chkSortAutomatically.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.chkSortAutomatically, "chkSortAutomatically");
            this.chkSortAutomatically.Name = "chkSortAutomatically";
            this.chkSortAutomatically.Properties.AccessibleName = resources.GetString("chkSortAutomatically.Properties.AccessibleName");
            this.chkSortAutomatically.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.chkSortAutomatically.Properties.AutoWidth = true;
            this.chkSortAutomatically.Properties.Caption = resources.GetString("chkSortAutomatically.Properties.Caption");
            this.chkSortAutomatically.StyleController = this.pivotTableMoreSortOptionsFormLayoutControl;
            // 
            // editValuesInSelectedRowColumn
            // 
            this.editValuesInSelectedRowColumn.Activated = false;
            this.editValuesInSelectedRowColumn.EditValuePrefix = null;
            this.editValuesInSelectedRowColumn.IncludeSheetName = false;
            this.editValuesInSelectedRowColumn.InitialSheetIndex = -1;
            resources.ApplyResources(this.editValuesInSelectedRowColumn, "editValuesInSelectedRowColumn");
            this.editValuesInSelectedRowColumn.Name = "editValuesInSelectedRowColumn";
            this.editValuesInSelectedRowColumn.PositionType = Model.ReferenceEditPositionType.Output;
            this.editValuesInSelectedRowColumn.Properties.AccessibleName = resources.GetString("editValuesInSelectedRowColumn.Properties.AccessibleName");
            this.editValuesInSelectedRowColumn.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.editValuesInSelectedRowColumn.Properties.MaxLength = 255;
            this.editValuesInSelectedRowColumn.SpreadsheetControl = null;
            this.editValuesInSelectedRowColumn.StyleController = this.pivotTableMoreSortOptionsFormLayoutControl;
            this.editValuesInSelectedRowColumn.SuppressActiveSheetChanging = false;
            // 
            // lblSortBy
            // 
            resources.ApplyResources(this.lblSortBy, "lblSortBy");
            this.lblSortBy.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblSortBy.LineVisible = true;
            this.lblSortBy.Name = "lblSortBy";
            this.lblSortBy.StyleController = this.pivotTableMoreSortOptionsFormLayoutControl;
            // 
            // rgrpSortBy
            // 
            this.rgrpSortBy.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.rgrpSortBy, "rgrpSortBy");
            this.rgrpSortBy.Name = "rgrpSortBy";
            this.rgrpSortBy.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
            this.rgrpSortBy.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgrpSortBy.Properties.Appearance.Options.UseBackColor = true;
            this.rgrpSortBy.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgrpSortBy.Properties.Items.AddRange(new CYMENEX.XtraEditors.Controls.RadioGroupItem[] {
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgrpSortBy.Properties.Items"))), resources.GetString("rgrpSortBy.Properties.Items1")),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgrpSortBy.Properties.Items2"))), resources.GetString("rgrpSortBy.Properties.Items3"))});
            this.rgrpSortBy.StyleController = this.pivotTableMoreSortOptionsFormLayoutControl;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblAutoSortLayoutControlItem,
            this.chkSortAutomaticallyLayoutControlItem,
            this.lblSortByLayoutControlItem,
            this.rgrpSortByLayoutControlItem,
            this.editValuesInSelectedRowColumnLayoutControlItem,
            this.lblSummaryLayoutControlItem,
            this.lblDescriptionLayoutControlItem,
            this.lblSeparatorLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(304, 292);
            this.Root.TextVisible = false;
            // 
            // lblAutoSortLayoutControlItem
            // 
            this.lblAutoSortLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblAutoSortLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblAutoSortLayoutControlItem.Control = this.lblAutoSort;
            this.lblAutoSortLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblAutoSortLayoutControlItem.Name = "lblAutoSortLayoutControlItem";
            this.lblAutoSortLayoutControlItem.Size = new System.Drawing.Size(284, 17);
            this.lblAutoSortLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblAutoSortLayoutControlItem.TextVisible = false;
            // 
            // chkSortAutomaticallyLayoutControlItem
            // 
            this.chkSortAutomaticallyLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.chkSortAutomaticallyLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.chkSortAutomaticallyLayoutControlItem.Control = this.chkSortAutomatically;
            this.chkSortAutomaticallyLayoutControlItem.Location = new System.Drawing.Point(0, 17);
            this.chkSortAutomaticallyLayoutControlItem.Name = "chkSortAutomaticallyLayoutControlItem";
            this.chkSortAutomaticallyLayoutControlItem.Size = new System.Drawing.Size(284, 24);
            this.chkSortAutomaticallyLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.chkSortAutomaticallyLayoutControlItem.TextVisible = false;
            // 
            // lblSortByLayoutControlItem
            // 
            this.lblSortByLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblSortByLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblSortByLayoutControlItem.Control = this.lblSortBy;
            this.lblSortByLayoutControlItem.Location = new System.Drawing.Point(0, 41);
            this.lblSortByLayoutControlItem.Name = "lblSortByLayoutControlItem";
            this.lblSortByLayoutControlItem.Size = new System.Drawing.Size(284, 17);
            this.lblSortByLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblSortByLayoutControlItem.TextVisible = false;
            // 
            // rgrpSortByLayoutControlItem
            // 
            this.rgrpSortByLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.rgrpSortByLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.rgrpSortByLayoutControlItem.Control = this.rgrpSortBy;
            this.rgrpSortByLayoutControlItem.Location = new System.Drawing.Point(0, 58);
            this.rgrpSortByLayoutControlItem.Name = "rgrpSortByLayoutControlItem";
            this.rgrpSortByLayoutControlItem.Size = new System.Drawing.Size(284, 61);
            this.rgrpSortByLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.rgrpSortByLayoutControlItem.TextVisible = false;
            // 
            // editValuesInSelectedRowColumnLayoutControlItem
            // 
            this.editValuesInSelectedRowColumnLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.editValuesInSelectedRowColumnLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.editValuesInSelectedRowColumnLayoutControlItem.Control = this.editValuesInSelectedRowColumn;
            this.editValuesInSelectedRowColumnLayoutControlItem.Location = new System.Drawing.Point(0, 119);
            this.editValuesInSelectedRowColumnLayoutControlItem.Name = "editValuesInSelectedRowColumnLayoutControlItem";
            this.editValuesInSelectedRowColumnLayoutControlItem.Size = new System.Drawing.Size(284, 24);
            this.editValuesInSelectedRowColumnLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.editValuesInSelectedRowColumnLayoutControlItem.TextVisible = false;
            // 
            // lblSummaryLayoutControlItem
            // 
            this.lblSummaryLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblSummaryLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblSummaryLayoutControlItem.Control = this.lblSummary;
            this.lblSummaryLayoutControlItem.Location = new System.Drawing.Point(0, 143);
            this.lblSummaryLayoutControlItem.Name = "lblSummaryLayoutControlItem";
            this.lblSummaryLayoutControlItem.Size = new System.Drawing.Size(284, 17);
            this.lblSummaryLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblSummaryLayoutControlItem.TextVisible = false;
            // 
            // lblDescriptionLayoutControlItem
            // 
            this.lblDescriptionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblDescriptionLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblDescriptionLayoutControlItem.Control = this.lblDescription;
            this.lblDescriptionLayoutControlItem.Location = new System.Drawing.Point(0, 160);
            this.lblDescriptionLayoutControlItem.Name = "lblDescriptionLayoutControlItem";
            this.lblDescriptionLayoutControlItem.Size = new System.Drawing.Size(284, 68);
            this.lblDescriptionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblDescriptionLayoutControlItem.TextVisible = false;
            // 
            // lblSeparatorLayoutControlItem
            // 
            this.lblSeparatorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblSeparatorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblSeparatorLayoutControlItem.Control = this.lblSeparator;
            this.lblSeparatorLayoutControlItem.Location = new System.Drawing.Point(0, 228);
            this.lblSeparatorLayoutControlItem.Name = "lblSeparatorLayoutControlItem";
            this.lblSeparatorLayoutControlItem.Size = new System.Drawing.Size(284, 17);
            this.lblSeparatorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblSeparatorLayoutControlItem.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(126, 245);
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
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(205, 245);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 245);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(126, 27);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // PivotTableMoreSortOptionsForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.pivotTableMoreSortOptionsFormLayoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.Name = "PivotTableMoreSortOptionsForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.pivotTableMoreSortOptionsFormLayoutControl)).EndInit();
            this.pivotTableMoreSortOptionsFormLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSortAutomatically.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editValuesInSelectedRowColumn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgrpSortBy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAutoSortLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSortAutomaticallyLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSortByLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgrpSortByLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editValuesInSelectedRowColumnLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSummaryLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDescriptionLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSeparatorLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
