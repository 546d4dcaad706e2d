/*
 * A modal dialog collects a source range and a destination for a new pivot table, and passes them
 * to a view model. The constructor builds the layout first. It then points both reference editors
 * at the view model's spreadsheet control in cell mode with sheet names, binds the controls to the
 * view model and wires events. The range and location text reach the view model on validation. The
 * new-worksheet choice and the location editor's Enabled state follow property changes
 * immediately. OK closes the form only after the view model validates and applies the changes.
 */
namespace CYMENEX.SyvoRia.Forms {
    using CYMENEX.Utils;
    using CYMENEX.Utils.Localization;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class InsertPivotTableForm : ReferenceEditForm {
        readonly InsertPivotTableViewModel viewModel;
        IContainer components;
        CYMENEX.XtraEditors.LabelControl lblChooseData;
        ReferenceEditControl editTableRange;
        CYMENEX.XtraEditors.LabelControl lblTableRange;
        CYMENEX.XtraEditors.SimpleButton btnOk;
        CYMENEX.XtraEditors.SimpleButton btnCancel;
        CYMENEX.XtraEditors.LabelControl lblPivotTablePlace;
        CYMENEX.XtraEditors.RadioGroup rgrpWorksheets;
        CYMENEX.XtraEditors.LabelControl lblLocation;
        ReferenceEditControl editLocation;
        CYMENEX.XtraLayout.LayoutControl insertPivotTableFormLayoutControl;
        CYMENEX.XtraLayout.LayoutControlGroup Root;
        CYMENEX.XtraLayout.LayoutControlItem lblChooseDataLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem lblTableRangeLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem editTableRangeLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem lblPivotTablePlaceLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem rgrpWorksheetsLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem lblLocationLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem editLocationLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem2;
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem3;
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem4;

        /// <summary>
        /// Builds the controls only: no view model is set, so the bindings and events are not wired
        /// and ViewModel returns null.
        /// </summary>
        InsertPivotTableForm() {
            InitializeComponent();
        }

        public InsertPivotTableForm(InsertPivotTableViewModel viewModel) : base(viewModel) {
            Guard.ArgumentNotNull(viewModel, "viewModel");
            this.viewModel = viewModel;

            this.InitializeComponent();


            // These settings must follow InitializeComponent, which sets both editors to Sheet
            // positions without sheet names.
            this.editTableRange.SpreadsheetControl = viewModel.Control;
            this.editTableRange.PositionType = CYMENEX.SyvoRia.Model.ReferenceEditPositionType.Cell;
            this.editTableRange.IncludeSheetName = true;

            this.editLocation.SpreadsheetControl = viewModel.Control;
            this.editLocation.PositionType = CYMENEX.SyvoRia.Model.ReferenceEditPositionType.Cell;
            this.editLocation.IncludeSheetName = true;

            // Binding needs the controls that InitializeComponent created.
            this.SetBindings();

            this.SubscribeReferenceEditControlsEvents();
            this.SubscribeEvents();
        }

        protected InsertPivotTableViewModel ViewModel { get { return this.viewModel; } }

        void SetBindings() {
            // OnValidation pushes Source only when the editor validates, for example on losing
            // focus, not on each keystroke.
            this.editTableRange.DataBindings.Add("EditValue", this.ViewModel, "Source", false, System.Windows.Forms.DataSourceUpdateMode.OnValidation);
            this.rgrpWorksheets.DataBindings.Add("EditValue", this.ViewModel, "NewWorksheet", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.editLocation.DataBindings.Add("EditValue", this.ViewModel, "Location", false, System.Windows.Forms.DataSourceUpdateMode.OnValidation);
            // When the view model changes LocationEnabled, this binding toggles Enabled, which
            // raises EnabledChanged and fires OnLocationEnabled.
            this.editLocation.DataBindings.Add("Enabled", this.ViewModel, "LocationEnabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }

        void SubscribeEvents() {
            editLocation.EnabledChanged += OnLocationEnabled;
        }

        /// <summary>
        /// Runs on every Enabled change, whether the editor was turned on or off.
        /// </summary>
        void OnLocationEnabled(object sender, EventArgs e) {
            this.editLocation.Focus();
        }

        void btnOk_Click(object sender, System.EventArgs e) {
            // The finally block restores TopMost on every path, including failed validation or an
            // exception from ApplyChanges.
            this.TopMost = false;
            try {
                // If Validate returns false, the dialog stays open, because btnOk's DialogResult
                // is None and the click alone does not close the form.
                if (ViewModel.Validate()) {
                    ViewModel.ApplyChanges();
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            } finally {
                this.TopMost = true;
            }
        }

        /// <summary>
        /// btnCancel carries DialogResult.Cancel and is the form's CancelButton, so Escape also
        /// closes the form with Cancel.
        /// </summary>
        void btnCancel_Click(object sender, System.EventArgs e) {
            this.Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The location editor gets its final settings and its data in the constructor, not here.
        /// </summary>
        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(InsertPivotTableForm));
            this.lblChooseData = new CYMENEX.XtraEditors.LabelControl();
            this.insertPivotTableFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.editLocation = new CYMENEX.SyvoRia.ReferenceEditControl();
            this.lblLocation = new CYMENEX.XtraEditors.LabelControl();
            this.rgrpWorksheets = new CYMENEX.XtraEditors.RadioGroup();
            this.lblPivotTablePlace = new CYMENEX.XtraEditors.LabelControl();
            this.lblTableRange = new CYMENEX.XtraEditors.LabelControl();
            this.editTableRange = new CYMENEX.SyvoRia.ReferenceEditControl();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblChooseDataLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblTableRangeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.editTableRangeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblPivotTablePlaceLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.rgrpWorksheetsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblLocationLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.editLocationLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.insertPivotTableFormLayoutControl)).BeginInit();
            this.insertPivotTableFormLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgrpWorksheets.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editTableRange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblChooseDataLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTableRangeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editTableRangeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPivotTablePlaceLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgrpWorksheetsLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLocationLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editLocationLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            this.SuspendLayout();
            // 
            // lblChooseData
            // 
            resources.ApplyResources(this.lblChooseData, "lblChooseData");
            this.lblChooseData.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblChooseData.LineVisible = true;
            this.lblChooseData.Name = "lblChooseData";
            this.lblChooseData.StyleController = this.insertPivotTableFormLayoutControl;
            // 
            // insertPivotTableFormLayoutControl
            // 
            this.insertPivotTableFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.insertPivotTableFormLayoutControl, "insertPivotTableFormLayoutControl");
            this.insertPivotTableFormLayoutControl.Controls.Add(this.btnCancel);
            this.insertPivotTableFormLayoutControl.Controls.Add(this.btnOk);
            this.insertPivotTableFormLayoutControl.Controls.Add(this.editLocation);
            this.insertPivotTableFormLayoutControl.Controls.Add(this.lblLocation);
            this.insertPivotTableFormLayoutControl.Controls.Add(this.rgrpWorksheets);
            this.insertPivotTableFormLayoutControl.Controls.Add(this.lblPivotTablePlace);
            this.insertPivotTableFormLayoutControl.Controls.Add(this.lblChooseData);
            this.insertPivotTableFormLayoutControl.Controls.Add(this.lblTableRange);
            this.insertPivotTableFormLayoutControl.Controls.Add(this.editTableRange);
            this.insertPivotTableFormLayoutControl.Name = "insertPivotTableFormLayoutControl";
            this.insertPivotTableFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(737, 227, 650, 400);
            this.insertPivotTableFormLayoutControl.Root = this.Root;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.insertPivotTableFormLayoutControl;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.insertPivotTableFormLayoutControl;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // editLocation
            // 
            this.editLocation.Activated = false;
            this.editLocation.EditValuePrefix = null;
            this.editLocation.IncludeSheetName = false;
            this.editLocation.InitialSheetIndex = -1;
            resources.ApplyResources(this.editLocation, "editLocation");
            this.editLocation.Name = "editLocation";
            this.editLocation.PositionType = CYMENEX.SyvoRia.Model.ReferenceEditPositionType.Sheet;
            this.editLocation.Properties.AccessibleName = resources.GetString("editLocation.Properties.AccessibleName");
            this.editLocation.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.editLocation.Properties.MaxLength = 255;
            this.editLocation.SpreadsheetControl = null;
            this.editLocation.StyleController = this.insertPivotTableFormLayoutControl;
            this.editLocation.SuppressActiveSheetChanging = false;
            // 
            // lblLocation
            // 
            resources.ApplyResources(this.lblLocation, "lblLocation");
            this.lblLocation.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.StyleController = this.insertPivotTableFormLayoutControl;
            // 
            // rgrpWorksheets
            // 
            this.rgrpWorksheets.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.rgrpWorksheets, "rgrpWorksheets");
            this.rgrpWorksheets.Name = "rgrpWorksheets";
            this.rgrpWorksheets.Properties.AccessibleName = resources.GetString("rgrpWorksheets.Properties.AccessibleName");
            this.rgrpWorksheets.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
            this.rgrpWorksheets.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgrpWorksheets.Properties.Appearance.Options.UseBackColor = true;
            this.rgrpWorksheets.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgrpWorksheets.Properties.Items.AddRange(new CYMENEX.XtraEditors.Controls.RadioGroupItem[] {
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgrpWorksheets.Properties.Items"))), resources.GetString("rgrpWorksheets.Properties.Items1")),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgrpWorksheets.Properties.Items2"))), resources.GetString("rgrpWorksheets.Properties.Items3"))});
            this.rgrpWorksheets.StyleController = this.insertPivotTableFormLayoutControl;
            // 
            // lblPivotTablePlace
            // 
            resources.ApplyResources(this.lblPivotTablePlace, "lblPivotTablePlace");
            this.lblPivotTablePlace.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblPivotTablePlace.LineVisible = true;
            this.lblPivotTablePlace.Name = "lblPivotTablePlace";
            this.lblPivotTablePlace.StyleController = this.insertPivotTableFormLayoutControl;
            // 
            // lblTableRange
            // 
            resources.ApplyResources(this.lblTableRange, "lblTableRange");
            this.lblTableRange.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblTableRange.Name = "lblTableRange";
            this.lblTableRange.StyleController = this.insertPivotTableFormLayoutControl;
            // 
            // editTableRange
            // 
            this.editTableRange.Activated = false;
            this.editTableRange.EditValuePrefix = null;
            this.editTableRange.IncludeSheetName = false;
            this.editTableRange.InitialSheetIndex = -1;
            resources.ApplyResources(this.editTableRange, "editTableRange");
            this.editTableRange.Name = "editTableRange";
            this.editTableRange.PositionType = CYMENEX.SyvoRia.Model.ReferenceEditPositionType.Sheet;
            this.editTableRange.Properties.AccessibleName = resources.GetString("editTableRange.Properties.AccessibleName");
            this.editTableRange.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.editTableRange.Properties.MaxLength = 255;
            this.editTableRange.SpreadsheetControl = null;
            this.editTableRange.StyleController = this.insertPivotTableFormLayoutControl;
            this.editTableRange.SuppressActiveSheetChanging = false;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblChooseDataLayoutControlItem,
            this.lblTableRangeLayoutControlItem,
            this.editTableRangeLayoutControlItem,
            this.lblPivotTablePlaceLayoutControlItem,
            this.rgrpWorksheetsLayoutControlItem,
            this.lblLocationLayoutControlItem,
            this.editLocationLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.emptySpaceItem4});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(385, 193);
            this.Root.TextVisible = false;
            // 
            // lblChooseDataLayoutControlItem
            // 
            this.lblChooseDataLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblChooseDataLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblChooseDataLayoutControlItem.Control = this.lblChooseData;
            this.lblChooseDataLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblChooseDataLayoutControlItem.Name = "lblChooseDataLayoutControlItem";
            this.lblChooseDataLayoutControlItem.Size = new System.Drawing.Size(365, 17);
            this.lblChooseDataLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblChooseDataLayoutControlItem.TextVisible = false;
            // 
            // lblTableRangeLayoutControlItem
            // 
            this.lblTableRangeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblTableRangeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblTableRangeLayoutControlItem.Control = this.lblTableRange;
            this.lblTableRangeLayoutControlItem.Location = new System.Drawing.Point(20, 17);
            this.lblTableRangeLayoutControlItem.Name = "lblTableRangeLayoutControlItem";
            this.lblTableRangeLayoutControlItem.Size = new System.Drawing.Size(69, 24);
            this.lblTableRangeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblTableRangeLayoutControlItem.TextVisible = false;
            // 
            // editTableRangeLayoutControlItem
            // 
            this.editTableRangeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.editTableRangeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.editTableRangeLayoutControlItem.Control = this.editTableRange;
            this.editTableRangeLayoutControlItem.Location = new System.Drawing.Point(89, 17);
            this.editTableRangeLayoutControlItem.Name = "editTableRangeLayoutControlItem";
            this.editTableRangeLayoutControlItem.Size = new System.Drawing.Size(276, 24);
            this.editTableRangeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.editTableRangeLayoutControlItem.TextVisible = false;
            // 
            // lblPivotTablePlaceLayoutControlItem
            // 
            this.lblPivotTablePlaceLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblPivotTablePlaceLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblPivotTablePlaceLayoutControlItem.Control = this.lblPivotTablePlace;
            this.lblPivotTablePlaceLayoutControlItem.Location = new System.Drawing.Point(0, 41);
            this.lblPivotTablePlaceLayoutControlItem.Name = "lblPivotTablePlaceLayoutControlItem";
            this.lblPivotTablePlaceLayoutControlItem.Size = new System.Drawing.Size(365, 17);
            this.lblPivotTablePlaceLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblPivotTablePlaceLayoutControlItem.TextVisible = false;
            // 
            // rgrpWorksheetsLayoutControlItem
            // 
            this.rgrpWorksheetsLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.rgrpWorksheetsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.rgrpWorksheetsLayoutControlItem.Control = this.rgrpWorksheets;
            this.rgrpWorksheetsLayoutControlItem.Location = new System.Drawing.Point(15, 58);
            this.rgrpWorksheetsLayoutControlItem.Name = "rgrpWorksheetsLayoutControlItem";
            this.rgrpWorksheetsLayoutControlItem.Size = new System.Drawing.Size(350, 64);
            this.rgrpWorksheetsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.rgrpWorksheetsLayoutControlItem.TextVisible = false;
            // 
            // lblLocationLayoutControlItem
            // 
            this.lblLocationLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblLocationLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblLocationLayoutControlItem.Control = this.lblLocation;
            this.lblLocationLayoutControlItem.Location = new System.Drawing.Point(50, 122);
            this.lblLocationLayoutControlItem.Name = "lblLocationLayoutControlItem";
            this.lblLocationLayoutControlItem.Size = new System.Drawing.Size(48, 24);
            this.lblLocationLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblLocationLayoutControlItem.TextVisible = false;
            // 
            // editLocationLayoutControlItem
            // 
            this.editLocationLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.editLocationLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.editLocationLayoutControlItem.Control = this.editLocation;
            this.editLocationLayoutControlItem.Location = new System.Drawing.Point(98, 122);
            this.editLocationLayoutControlItem.Name = "editLocationLayoutControlItem";
            this.editLocationLayoutControlItem.Size = new System.Drawing.Size(267, 24);
            this.editLocationLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.editLocationLayoutControlItem.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(207, 146);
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
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(286, 146);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 146);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(207, 27);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 17);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(20, 0);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(20, 10);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(20, 24);
            this.emptySpaceItem2.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 58);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(15, 0);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(15, 10);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(15, 64);
            this.emptySpaceItem3.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 122);
            this.emptySpaceItem4.MaxSize = new System.Drawing.Size(50, 0);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(50, 10);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(50, 24);
            this.emptySpaceItem4.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // InsertPivotTableForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.insertPivotTableFormLayoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.Name = "InsertPivotTableForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.insertPivotTableFormLayoutControl)).EndInit();
            this.insertPivotTableFormLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.editLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgrpWorksheets.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editTableRange.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblChooseDataLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTableRangeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editTableRangeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPivotTablePlaceLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgrpWorksheetsLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLocationLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editLocationLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
