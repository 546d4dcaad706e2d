using System;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms.Design {
    [DXToolboxItem(false)]
    public class ConditionalFormattingFormatCellsThatContainControl : CYMENEX.XtraEditors.XtraUserControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Fields
        ConditionalFormattingRuleViewModelBase viewModel;
        #endregion
        readonly string registry = "ConditionalFormattingFormatCellsThatContainControlReg";
        /// <summary>
        /// Initializes a new instance of the ConditionalFormattingFormatCellsThatContainControl class.
        /// </summary>
        public ConditionalFormattingFormatCellsThatContainControl() {
            InitializeComponent();
        }
        /// <summary>
        /// Initializes ConditionalFormattingFormatCellsThatContainControl's viewModel.
        /// </summary>
        /// <param name="viewModel">The viewModel to apply.</param>
        public void InitializeViewModel(ConditionalFormattingRuleViewModelBase viewModel) {
            Guard.ArgumentNotNull(viewModel, "viewModel");
            this.viewModel = viewModel;
            viewModel.PropertyChanged += OnPropertyChanged;
            SetBindings();
            SubscribeEvents();
            conditionalFormattingFormatCellsThatContainControlLayoutControl.SaveLayoutToRegistry(registry);
            ChangeVisibilityItems();
        }
        void SetBindings() {
			this.edtValuesConditionalFormatting.Properties.DataSource = viewModel.FormatCellsThatContainTypeList;
			this.edtValuesConditionalFormatting.DataBindings.Add("EditValue", viewModel, "FormatCellsThatContainTypeMode", false, DataSourceUpdateMode.OnPropertyChanged);
			this.edtCellValueOperations.DataBindings.Add("Visible", viewModel, "CellValueActive", false, DataSourceUpdateMode.OnPropertyChanged);
			this.edtCellValueOperations.Properties.DataSource = viewModel.ConditionalFormattingCellValueOperatorTypeList;
			this.edtCellValueOperations.DataBindings.Add("EditValue", viewModel, "ConditionalFormattingCellValueOperatorTypeMode", false, DataSourceUpdateMode.OnPropertyChanged);
			this.edtValueCompareOperators.DataBindings.Add("Visible", viewModel, "CellValueCompareOperatorsActive", false, DataSourceUpdateMode.OnPropertyChanged);
			this.edtValueCompareOperators.DataBindings.Add("EditValue", viewModel, "ValueCompareOperators", false, DataSourceUpdateMode.OnPropertyChanged);
			this.edtFirstValueRangeOperators.DataBindings.Add("Visible", viewModel, "CellValueRangeOperatorsActive", false, DataSourceUpdateMode.OnPropertyChanged);
			this.edtFirstValueRangeOperators.DataBindings.Add("EditValue", viewModel, "FirstValueRangeOperators", false, DataSourceUpdateMode.OnPropertyChanged);
			this.lblAnd.DataBindings.Add("Visible", viewModel, "CellValueRangeOperatorsActive", false, DataSourceUpdateMode.OnPropertyChanged);
			this.edtSecondValueRangeOperators.DataBindings.Add("Visible", viewModel, "CellValueRangeOperatorsActive", false, DataSourceUpdateMode.OnPropertyChanged);
			this.edtSecondValueRangeOperators.DataBindings.Add("EditValue", viewModel, "SecondValueRangeOperators", false, DataSourceUpdateMode.OnPropertyChanged);
			this.edtSpecificText.DataBindings.Add("Visible", viewModel, "SpecificTextActive", false, DataSourceUpdateMode.OnPropertyChanged);
			this.edtSpecificText.Properties.DataSource = viewModel.ConditionalFormattingTextConditionList;
			this.edtSpecificText.DataBindings.Add("EditValue", viewModel, "ConditionalFormattingTextConditionMode", false, DataSourceUpdateMode.OnPropertyChanged);
			this.edtSpecificTextValue.DataBindings.Add("Visible", viewModel, "SpecificTextActive", false, DataSourceUpdateMode.OnPropertyChanged);
			this.edtSpecificTextValue.DataBindings.Add("EditValue", viewModel, "TextValue", false, DataSourceUpdateMode.OnPropertyChanged);
			this.edtDatesOccurring.DataBindings.Add("Visible", viewModel, "DatesOccurringActive", false, DataSourceUpdateMode.OnPropertyChanged);
			this.edtDatesOccurring.Properties.DataSource = viewModel.ConditionalFormattingTimePeriodList;
			this.edtDatesOccurring.DataBindings.Add("EditValue", viewModel, "ConditionalFormattingTimePeriodMode", false, DataSourceUpdateMode.OnPropertyChanged);
		}
        void SubscribeEvents() {
            viewModel.PropertyChanged += OnPropertyChanged;
        }
        void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (string.Equals(e.PropertyName, "FormatCellsThatContainTypeMode", StringComparison.Ordinal)
                || string.Equals(e.PropertyName, "ConditionalFormattingCellValueOperatorTypeMode", StringComparison.Ordinal))
                ChangeVisibilityItems();
        }
        /// <summary>
        /// Initializes ConditionalFormattingFormatCellsThatContainControl's editors.
        /// </summary>
        /// <param name="control">The SpreadsheetControl to apply.</param>
        public void InitializeReferenceEditControls(ISpreadsheetControl control) {
			this.edtValueCompareOperators.Activated = false;
			this.edtValueCompareOperators.EditValuePrefix = "=";
			this.edtValueCompareOperators.PositionType = ReferenceEditPositionType.Top;
			this.edtValueCompareOperators.SpreadsheetControl = control;
			this.edtFirstValueRangeOperators.Activated = false;
			this.edtFirstValueRangeOperators.EditValuePrefix = "=";
			this.edtFirstValueRangeOperators.PositionType = ReferenceEditPositionType.Top;
			this.edtFirstValueRangeOperators.SpreadsheetControl = control;
			this.edtSecondValueRangeOperators.Activated = false;
			this.edtSecondValueRangeOperators.EditValuePrefix = "=";
			this.edtSecondValueRangeOperators.PositionType = ReferenceEditPositionType.Top;
			this.edtSecondValueRangeOperators.SpreadsheetControl = control;
			this.edtSpecificTextValue.Activated = false;
			this.edtSpecificTextValue.EditValuePrefix = "=";
			this.edtSpecificTextValue.PositionType = ReferenceEditPositionType.Top;
			this.edtSpecificTextValue.SpreadsheetControl = control;
		}
        void ChangeVisibilityItems() {
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.BeginUpdate();
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.RestoreLayoutFromRegistry(registry);
            if(!viewModel.CellValueActive)
                this.edtCellValueOperationsLayoutControlItem.HideToCustomization();
            if(!viewModel.CellValueCompareOperatorsActive)
                this.edtValueCompareOperatorsLayoutControlItem.HideToCustomization();
            if(!viewModel.CellValueRangeOperatorsActive){
                this.edtFirstValueRangeOperatorsLayoutControlItem.HideToCustomization();
                this.lblAndLayoutControlItem.HideToCustomization();
                this.edtSecondValueRangeOperatorsLayoutControlItem.HideToCustomization();
            }
            if(!viewModel.SpecificTextActive){
                this.edtSpecificTextLayoutControlItem.HideToCustomization();
                this.edtSpecificTextValueLayoutControlItem.HideToCustomization();
            }
            if(!viewModel.DatesOccurringActive)
                this.edtDatesOccurringLayoutControlItem.HideToCustomization();
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.EndUpdate();
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(ConditionalFormattingFormatCellsThatContainControl));
            this.lblFormatOnlyCellsWith = new CYMENEX.XtraEditors.LabelControl();
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.lblAnd = new CYMENEX.XtraEditors.LabelControl();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblFormatOnlyCellsWithLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblAndLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtSecondValueRangeOperators = new CYMENEX.SyvoRia.ReferenceEditControl();
			this.edtFirstValueRangeOperators = new CYMENEX.SyvoRia.ReferenceEditControl();
			this.edtValueCompareOperators = new CYMENEX.SyvoRia.ReferenceEditControl();
			this.edtSpecificTextValue = new CYMENEX.SyvoRia.ReferenceEditControl();
			this.edtCellValueOperations = new SpreadsheetLookUpEdit();
			this.edtSpecificText = new SpreadsheetLookUpEdit();
			this.edtDatesOccurring = new SpreadsheetLookUpEdit();
			this.edtValuesConditionalFormatting = new SpreadsheetLookUpEdit();
            this.edtValuesConditionalFormattingLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtCellValueOperationsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtDatesOccurringLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtSpecificTextLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtValueCompareOperatorsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtSpecificTextValueLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtFirstValueRangeOperatorsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtSecondValueRangeOperatorsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormatCellsThatContainControlLayoutControl)).BeginInit();
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatOnlyCellsWithLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAndLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSecondValueRangeOperators.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFirstValueRangeOperators.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValueCompareOperators.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSpecificTextValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCellValueOperations.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSpecificText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDatesOccurring.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormatting.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormattingLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCellValueOperationsLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDatesOccurringLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSpecificTextLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValueCompareOperatorsLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSpecificTextValueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFirstValueRangeOperatorsLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSecondValueRangeOperatorsLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFormatOnlyCellsWith
            // 
            resources.ApplyResources(this.lblFormatOnlyCellsWith, "lblFormatOnlyCellsWith");
            this.lblFormatOnlyCellsWith.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblFormatOnlyCellsWith.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblFormatOnlyCellsWith.Appearance.Font")));
            this.lblFormatOnlyCellsWith.Appearance.Options.UseFont = true;
            this.lblFormatOnlyCellsWith.Name = "lblFormatOnlyCellsWith";
            this.lblFormatOnlyCellsWith.StyleController = this.conditionalFormattingFormatCellsThatContainControlLayoutControl;
            // 
            // conditionalFormattingFormatCellsThatContainControlLayoutControl
            // 
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.conditionalFormattingFormatCellsThatContainControlLayoutControl, "conditionalFormattingFormatCellsThatContainControlLayoutControl");
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.Controls.Add(this.edtSecondValueRangeOperators);
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.Controls.Add(this.lblAnd);
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.Controls.Add(this.edtFirstValueRangeOperators);
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.Controls.Add(this.edtValueCompareOperators);
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.Controls.Add(this.edtSpecificTextValue);
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.Controls.Add(this.lblFormatOnlyCellsWith);
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.Controls.Add(this.edtCellValueOperations);
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.Controls.Add(this.edtSpecificText);
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.Controls.Add(this.edtDatesOccurring);
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.Controls.Add(this.edtValuesConditionalFormatting);
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.Name = "conditionalFormattingFormatCellsThatContainControlLayoutControl";
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1486, 298, 650, 400);
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.Root = this.Root;
            // 
            // lblAnd
            // 
            resources.ApplyResources(this.lblAnd, "lblAnd");
            this.lblAnd.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblAnd.Appearance.Options.UseTextOptions = true;
            this.lblAnd.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Center;
            this.lblAnd.Name = "lblAnd";
            this.lblAnd.StyleController = this.conditionalFormattingFormatCellsThatContainControlLayoutControl;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblFormatOnlyCellsWithLayoutControlItem,
            this.edtValuesConditionalFormattingLayoutControlItem,
            this.edtCellValueOperationsLayoutControlItem,
            this.edtDatesOccurringLayoutControlItem,
            this.edtSpecificTextLayoutControlItem,
            this.edtValueCompareOperatorsLayoutControlItem,
            this.edtSpecificTextValueLayoutControlItem,
            this.edtFirstValueRangeOperatorsLayoutControlItem,
            this.lblAndLayoutControlItem,
            this.edtSecondValueRangeOperatorsLayoutControlItem});
            this.Root.Name = "Root";
            this.Root.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.Root.Size = new System.Drawing.Size(1233, 45);
            this.Root.TextVisible = false;
            // 
            // lblFormatOnlyCellsWithLayoutControlItem
            // 
            this.lblFormatOnlyCellsWithLayoutControlItem.Control = this.lblFormatOnlyCellsWith;
            this.lblFormatOnlyCellsWithLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblFormatOnlyCellsWithLayoutControlItem.Name = "lblFormatOnlyCellsWithLayoutControlItem";
            this.lblFormatOnlyCellsWithLayoutControlItem.Size = new System.Drawing.Size(1229, 17);
            this.lblFormatOnlyCellsWithLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblFormatOnlyCellsWithLayoutControlItem.TextVisible = false;
            // 
            // lblAndLayoutControlItem
            // 
            this.lblAndLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
            this.lblAndLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblAndLayoutControlItem.Control = this.lblAnd;
            this.lblAndLayoutControlItem.Location = new System.Drawing.Point(1099, 17);
            this.lblAndLayoutControlItem.Name = "lblAndLayoutControlItem";
            this.lblAndLayoutControlItem.Size = new System.Drawing.Size(34, 24);
            this.lblAndLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblAndLayoutControlItem.TextVisible = false;
            // 
            // edtSecondValueRangeOperators
            // 
            this.edtSecondValueRangeOperators.Activated = false;
            this.edtSecondValueRangeOperators.EditValuePrefix = null;
            this.edtSecondValueRangeOperators.IncludeSheetName = false;
            this.edtSecondValueRangeOperators.InitialSheetIndex = -1;
            resources.ApplyResources(this.edtSecondValueRangeOperators, "edtSecondValueRangeOperators");
            this.edtSecondValueRangeOperators.Name = "edtSecondValueRangeOperators";
            this.edtSecondValueRangeOperators.PositionType = CYMENEX.SyvoRia.Model.ReferenceEditPositionType.ExpandedDown;
            this.edtSecondValueRangeOperators.Properties.AccessibleName = ((string)(resources.GetString("edtSecondValueRangeOperators.Properties.AccessibleName")));
            this.edtSecondValueRangeOperators.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.edtSecondValueRangeOperators.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.edtSecondValueRangeOperators.SpreadsheetControl = null;
            this.edtSecondValueRangeOperators.StyleController = this.conditionalFormattingFormatCellsThatContainControlLayoutControl;
            this.edtSecondValueRangeOperators.SuppressActiveSheetChanging = false;
            // 
            // edtFirstValueRangeOperators
            // 
            this.edtFirstValueRangeOperators.Activated = false;
            this.edtFirstValueRangeOperators.EditValuePrefix = null;
            this.edtFirstValueRangeOperators.IncludeSheetName = false;
            this.edtFirstValueRangeOperators.InitialSheetIndex = -1;
            resources.ApplyResources(this.edtFirstValueRangeOperators, "edtFirstValueRangeOperators");
            this.edtFirstValueRangeOperators.Name = "edtFirstValueRangeOperators";
            this.edtFirstValueRangeOperators.PositionType = CYMENEX.SyvoRia.Model.ReferenceEditPositionType.ExpandedDown;
            this.edtFirstValueRangeOperators.Properties.AccessibleName = ((string)(resources.GetString("edtFirstValueRangeOperators.Properties.AccessibleName")));
            this.edtFirstValueRangeOperators.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.edtFirstValueRangeOperators.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.edtFirstValueRangeOperators.SpreadsheetControl = null;
            this.edtFirstValueRangeOperators.StyleController = this.conditionalFormattingFormatCellsThatContainControlLayoutControl;
            this.edtFirstValueRangeOperators.SuppressActiveSheetChanging = false;
            // 
            // edtValueCompareOperators
            // 
            this.edtValueCompareOperators.Activated = false;
            this.edtValueCompareOperators.EditValuePrefix = null;
            this.edtValueCompareOperators.IncludeSheetName = false;
            this.edtValueCompareOperators.InitialSheetIndex = -1;
            resources.ApplyResources(this.edtValueCompareOperators, "edtValueCompareOperators");
            this.edtValueCompareOperators.Name = "edtValueCompareOperators";
            this.edtValueCompareOperators.PositionType = CYMENEX.SyvoRia.Model.ReferenceEditPositionType.ExpandedDown;
            this.edtValueCompareOperators.Properties.AccessibleName = ((string)(resources.GetString("edtValueCompareOperators.Properties.AccessibleName")));
            this.edtValueCompareOperators.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.edtValueCompareOperators.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.edtValueCompareOperators.SpreadsheetControl = null;
            this.edtValueCompareOperators.StyleController = this.conditionalFormattingFormatCellsThatContainControlLayoutControl;
            this.edtValueCompareOperators.SuppressActiveSheetChanging = false;
            // 
            // edtSpecificTextValue
            // 
            this.edtSpecificTextValue.Activated = false;
            this.edtSpecificTextValue.EditValuePrefix = null;
            this.edtSpecificTextValue.IncludeSheetName = false;
            this.edtSpecificTextValue.InitialSheetIndex = -1;
            resources.ApplyResources(this.edtSpecificTextValue, "edtSpecificTextValue");
            this.edtSpecificTextValue.Name = "edtSpecificTextValue";
            this.edtSpecificTextValue.PositionType = CYMENEX.SyvoRia.Model.ReferenceEditPositionType.ExpandedDown;
            this.edtSpecificTextValue.Properties.AccessibleName = ((string)(resources.GetString("edtSpecificTextValue.Properties.AccessibleName")));
            this.edtSpecificTextValue.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.edtSpecificTextValue.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.edtSpecificTextValue.SpreadsheetControl = null;
            this.edtSpecificTextValue.StyleController = this.conditionalFormattingFormatCellsThatContainControlLayoutControl;
            this.edtSpecificTextValue.SuppressActiveSheetChanging = false;
            // 
            // edtCellValueOperations
            // 
            resources.ApplyResources(this.edtCellValueOperations, "edtCellValueOperations");
            this.edtCellValueOperations.Name = "edtCellValueOperations";
            this.edtCellValueOperations.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtCellValueOperations.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtCellValueOperations.Properties.Buttons"))))});
			this.edtCellValueOperations.Properties.DropDownRows = 8;
			this.edtCellValueOperations.Properties.ShowFooter = false;
			this.edtCellValueOperations.Properties.ShowHeader = false;
			this.edtCellValueOperations.StyleController = this.conditionalFormattingFormatCellsThatContainControlLayoutControl;
            // 
            // edtSpecificText
            // 
            resources.ApplyResources(this.edtSpecificText, "edtSpecificText");
            this.edtSpecificText.Name = "edtSpecificText";
            this.edtSpecificText.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtSpecificText.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtSpecificText.Properties.Buttons"))))});
			this.edtSpecificText.Properties.DropDownRows = 4;
			this.edtSpecificText.Properties.ShowFooter = false;
			this.edtSpecificText.Properties.ShowHeader = false;
			this.edtSpecificText.StyleController = this.conditionalFormattingFormatCellsThatContainControlLayoutControl;
            // 
            // edtDatesOccurring
            // 
            resources.ApplyResources(this.edtDatesOccurring, "edtDatesOccurring");
            this.edtDatesOccurring.Name = "edtDatesOccurring";
            this.edtDatesOccurring.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtDatesOccurring.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtDatesOccurring.Properties.Buttons"))))});
			this.edtDatesOccurring.Properties.DropDownRows = 10;
			this.edtDatesOccurring.Properties.ShowFooter = false;
			this.edtDatesOccurring.Properties.ShowHeader = false;
			this.edtDatesOccurring.StyleController = this.conditionalFormattingFormatCellsThatContainControlLayoutControl;
            // 
            // edtValuesConditionalFormatting
            // 
            resources.ApplyResources(this.edtValuesConditionalFormatting, "edtValuesConditionalFormatting");
            this.edtValuesConditionalFormatting.Name = "edtValuesConditionalFormatting";
            this.edtValuesConditionalFormatting.Properties.AccessibleName = ((string)(resources.GetString("edtValuesConditionalFormatting.Properties.AccessibleName")));
            this.edtValuesConditionalFormatting.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtValuesConditionalFormatting.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
                new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtValuesConditionalFormatting.Properties.Buttons"))))});
			this.edtValuesConditionalFormatting.Properties.ShowFooter = false;
			this.edtValuesConditionalFormatting.Properties.ShowHeader = false;
			this.edtValuesConditionalFormatting.StyleController = this.conditionalFormattingFormatCellsThatContainControlLayoutControl;
            // 
            // edtValuesConditionalFormattingLayoutControlItem
            // 
            this.edtValuesConditionalFormattingLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtValuesConditionalFormattingLayoutControlItem.Control = this.edtValuesConditionalFormatting;
            this.edtValuesConditionalFormattingLayoutControlItem.Location = new System.Drawing.Point(0, 17);
            this.edtValuesConditionalFormattingLayoutControlItem.Name = "edtValuesConditionalFormattingLayoutControlItem";
            this.edtValuesConditionalFormattingLayoutControlItem.Size = new System.Drawing.Size(109, 24);
            this.edtValuesConditionalFormattingLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtValuesConditionalFormattingLayoutControlItem.TextVisible = false;
            // 
            // edtCellValueOperationsLayoutControlItem
            // 
            this.edtCellValueOperationsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtCellValueOperationsLayoutControlItem.Control = this.edtCellValueOperations;
            this.edtCellValueOperationsLayoutControlItem.Location = new System.Drawing.Point(109, 17);
            this.edtCellValueOperationsLayoutControlItem.Name = "edtCellValueOperationsLayoutControlItem";
            this.edtCellValueOperationsLayoutControlItem.Size = new System.Drawing.Size(149, 24);
            this.edtCellValueOperationsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtCellValueOperationsLayoutControlItem.TextVisible = false;
            // 
            // edtDatesOccurringLayoutControlItem
            // 
            this.edtDatesOccurringLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtDatesOccurringLayoutControlItem.Control = this.edtDatesOccurring;
            this.edtDatesOccurringLayoutControlItem.Location = new System.Drawing.Point(258, 17);
            this.edtDatesOccurringLayoutControlItem.Name = "edtDatesOccurringLayoutControlItem";
            this.edtDatesOccurringLayoutControlItem.Size = new System.Drawing.Size(149, 24);
            this.edtDatesOccurringLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtDatesOccurringLayoutControlItem.TextVisible = false;
            // 
            // edtSpecificTextLayoutControlItem
            // 
            this.edtSpecificTextLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtSpecificTextLayoutControlItem.Control = this.edtSpecificText;
            this.edtSpecificTextLayoutControlItem.Location = new System.Drawing.Point(407, 17);
            this.edtSpecificTextLayoutControlItem.Name = "edtSpecificTextLayoutControlItem";
            this.edtSpecificTextLayoutControlItem.Size = new System.Drawing.Size(149, 24);
            this.edtSpecificTextLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtSpecificTextLayoutControlItem.TextVisible = false;
            // 
            // edtValueCompareOperatorsLayoutControlItem
            // 
            this.edtValueCompareOperatorsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtValueCompareOperatorsLayoutControlItem.Control = this.edtValueCompareOperators;
            this.edtValueCompareOperatorsLayoutControlItem.Location = new System.Drawing.Point(556, 17);
            this.edtValueCompareOperatorsLayoutControlItem.Name = "edtValueCompareOperatorsLayoutControlItem";
            this.edtValueCompareOperatorsLayoutControlItem.Size = new System.Drawing.Size(224, 24);
            this.edtValueCompareOperatorsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtValueCompareOperatorsLayoutControlItem.TextVisible = false;
            // 
            // edtSpecificTextValueLayoutControlItem
            // 
            this.edtSpecificTextValueLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtSpecificTextValueLayoutControlItem.Control = this.edtSpecificTextValue;
            this.edtSpecificTextValueLayoutControlItem.Location = new System.Drawing.Point(780, 17);
            this.edtSpecificTextValueLayoutControlItem.Name = "edtSpecificTextValueLayoutControlItem";
            this.edtSpecificTextValueLayoutControlItem.Size = new System.Drawing.Size(224, 24);
            this.edtSpecificTextValueLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtSpecificTextValueLayoutControlItem.TextVisible = false;
            // 
            // edtFirstValueRangeOperatorsLayoutControlItem
            // 
            this.edtFirstValueRangeOperatorsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtFirstValueRangeOperatorsLayoutControlItem.Control = this.edtFirstValueRangeOperators;
            this.edtFirstValueRangeOperatorsLayoutControlItem.Location = new System.Drawing.Point(1004, 17);
            this.edtFirstValueRangeOperatorsLayoutControlItem.Name = "edtFirstValueRangeOperatorsLayoutControlItem";
            this.edtFirstValueRangeOperatorsLayoutControlItem.Size = new System.Drawing.Size(95, 24);
            this.edtFirstValueRangeOperatorsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtFirstValueRangeOperatorsLayoutControlItem.TextVisible = false;
            // 
            // edtSecondValueRangeOperatorsLayoutControlItem
            // 
            this.edtSecondValueRangeOperatorsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtSecondValueRangeOperatorsLayoutControlItem.Control = this.edtSecondValueRangeOperators;
            this.edtSecondValueRangeOperatorsLayoutControlItem.Location = new System.Drawing.Point(1133, 17);
            this.edtSecondValueRangeOperatorsLayoutControlItem.Name = "edtSecondValueRangeOperatorsLayoutControlItem";
            this.edtSecondValueRangeOperatorsLayoutControlItem.Size = new System.Drawing.Size(96, 24);
            this.edtSecondValueRangeOperatorsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtSecondValueRangeOperatorsLayoutControlItem.TextVisible = false;
            // 
            // ConditionalFormattingFormatCellsThatContainControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.conditionalFormattingFormatCellsThatContainControlLayoutControl);
            this.Name = "ConditionalFormattingFormatCellsThatContainControl";
            ((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormatCellsThatContainControlLayoutControl)).EndInit();
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.ResumeLayout(false);
            this.conditionalFormattingFormatCellsThatContainControlLayoutControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatOnlyCellsWithLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAndLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSecondValueRangeOperators.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFirstValueRangeOperators.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValueCompareOperators.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSpecificTextValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCellValueOperations.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSpecificText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDatesOccurring.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormatting.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormattingLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCellValueOperationsLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDatesOccurringLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSpecificTextLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValueCompareOperatorsLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSpecificTextValueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFirstValueRangeOperatorsLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSecondValueRangeOperatorsLayoutControlItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Component Designer generated code
        CYMENEX.XtraEditors.LabelControl lblFormatOnlyCellsWith;
        SpreadsheetLookUpEdit edtValuesConditionalFormatting;
        SpreadsheetLookUpEdit edtSpecificText;
        SpreadsheetLookUpEdit edtDatesOccurring;
        CYMENEX.SyvoRia.ReferenceEditControl edtSpecificTextValue;
        SpreadsheetLookUpEdit edtCellValueOperations;
        CYMENEX.XtraEditors.LabelControl lblAnd;
        CYMENEX.SyvoRia.ReferenceEditControl edtFirstValueRangeOperators;
        CYMENEX.SyvoRia.ReferenceEditControl edtSecondValueRangeOperators;
        CYMENEX.SyvoRia.ReferenceEditControl edtValueCompareOperators;
        CYMENEX.XtraLayout.LayoutControl conditionalFormattingFormatCellsThatContainControlLayoutControl;
        CYMENEX.XtraLayout.LayoutControlGroup Root;
        CYMENEX.XtraLayout.LayoutControlItem lblFormatOnlyCellsWithLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem edtValuesConditionalFormattingLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem edtCellValueOperationsLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem edtDatesOccurringLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem edtSpecificTextLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem edtValueCompareOperatorsLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem edtSpecificTextValueLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem edtFirstValueRangeOperatorsLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem edtSecondValueRangeOperatorsLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem lblAndLayoutControlItem;
    }
}
