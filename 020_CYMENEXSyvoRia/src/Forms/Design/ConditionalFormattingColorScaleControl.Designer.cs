namespace CYMENEX.SyvoRia.Forms.Design {
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class ConditionalFormattingColorScaleControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("MaintainabilityRules", "SA1124:DoNotUseRegions", Justification = "Reviewed.")]
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(ConditionalFormattingColorScaleControl));
            this.lblType = new CYMENEX.XtraEditors.LabelControl();
            this.conditionalFormattingColorScaleControlLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.drawPanel = new CYMENEX.XtraEditors.PanelControl();
            this.lblPreview = new CYMENEX.XtraEditors.LabelControl();
            this.edtHighPointColor = new CYMENEX.XtraEditors.ColorPickEdit();
            this.edtMiddlePointColor = new CYMENEX.XtraEditors.ColorPickEdit();
            this.edtLowPointColor = new CYMENEX.XtraEditors.ColorPickEdit();
            this.lblFormatStyle = new CYMENEX.XtraEditors.LabelControl();
            this.edtHighPointValue = new CYMENEX.XtraEditors.TextEdit();
            this.lblColor = new CYMENEX.XtraEditors.LabelControl();
            this.lblFormatAllCellsBasedOnValues = new CYMENEX.XtraEditors.LabelControl();
            this.edtMiddlePointValue = new CYMENEX.XtraEditors.TextEdit();
            this.edtLowPointValue = new CYMENEX.XtraEditors.TextEdit();
            this.lblMinimum = new CYMENEX.XtraEditors.LabelControl();
            this.lblMidpoint = new CYMENEX.XtraEditors.LabelControl();
            this.lblValue = new CYMENEX.XtraEditors.LabelControl();
            this.lblMaximum = new CYMENEX.XtraEditors.LabelControl();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblFormatStyleLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblMinimumLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblMidpointLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblMaximumLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblValueLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtLowPointValueLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtMiddlePointValueLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtHighPointValueLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtLowPointColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtMiddlePointColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtHighPointColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblPreviewLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.drawPanelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.edtFormatStyle = new CYMENEX.SyvoRia.Forms.Design.SpreadsheetLookUpEdit();
            this.edtHighPointValueType = new CYMENEX.SyvoRia.Forms.Design.SpreadsheetLookUpEdit();
            this.edtMiddlePointValueType = new CYMENEX.SyvoRia.Forms.Design.SpreadsheetLookUpEdit();
            this.edtLowPointValueType = new CYMENEX.SyvoRia.Forms.Design.SpreadsheetLookUpEdit();
            this.edtFormatStyleLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtLowPointValueTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtMiddlePointValueTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtHighPointValueTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingColorScaleControlLayoutControl)).BeginInit();
            this.conditionalFormattingColorScaleControlLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.drawPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighPointColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMiddlePointColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowPointColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighPointValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMiddlePointValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowPointValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatAllCellsBasedOnValuesLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatStyleLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMinimumLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMidpointLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMaximumLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblValueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowPointValueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMiddlePointValueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighPointValueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblColorLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowPointColorLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMiddlePointColorLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighPointColorLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPreviewLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.drawPanelLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFormatStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighPointValueType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMiddlePointValueType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowPointValueType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFormatStyleLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowPointValueTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMiddlePointValueTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighPointValueTypeLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblType.Name = "lblType";
            this.lblType.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // conditionalFormattingColorScaleControlLayoutControl
            // 
            this.conditionalFormattingColorScaleControlLayoutControl.AllowCustomization = false;
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.drawPanel);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.lblPreview);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.edtHighPointColor);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.edtMiddlePointColor);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.edtFormatStyle);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.edtLowPointColor);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.lblFormatStyle);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.edtHighPointValue);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.lblColor);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.lblFormatAllCellsBasedOnValues);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.edtMiddlePointValue);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.edtLowPointValue);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.lblMinimum);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.edtHighPointValueType);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.lblMidpoint);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.lblValue);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.edtMiddlePointValueType);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.lblMaximum);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.edtLowPointValueType);
            this.conditionalFormattingColorScaleControlLayoutControl.Controls.Add(this.lblType);
            resources.ApplyResources(this.conditionalFormattingColorScaleControlLayoutControl, "conditionalFormattingColorScaleControlLayoutControl");
            this.conditionalFormattingColorScaleControlLayoutControl.Name = "conditionalFormattingColorScaleControlLayoutControl";
            this.conditionalFormattingColorScaleControlLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(2590, 180, 650, 400);
            this.conditionalFormattingColorScaleControlLayoutControl.Root = this.Root;
            // 
            // drawPanel
            // 
            this.drawPanel.Appearance.BackColor = Color.Transparent;
            this.drawPanel.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.drawPanel, "drawPanel");
            this.drawPanel.Name = "drawPanel";
            // 
            // lblPreview
            // 
            resources.ApplyResources(this.lblPreview, "lblPreview");
            this.lblPreview.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblPreview.Appearance.Font = ((Font)(resources.GetObject("lblPreview.Appearance.Font")));
            this.lblPreview.Appearance.Options.UseFont = true;
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // edtHighPointColor
            // 
            resources.ApplyResources(this.edtHighPointColor, "edtHighPointColor");
            this.edtHighPointColor.Name = "edtHighPointColor";
            this.edtHighPointColor.Properties.AccessibleName = resources.GetString("edtHighPointColor.Properties.AccessibleName");
            this.edtHighPointColor.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtHighPointColor.Properties.AutomaticColor = Color.Black;
            this.edtHighPointColor.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtHighPointColor.Properties.Buttons"))))});
            this.edtHighPointColor.Properties.ColorAlignment = Utils.HorzAlignment.Center;
            this.edtHighPointColor.Properties.ColorDialogOptions.AllowTransparency = false;
            this.edtHighPointColor.Properties.ShowSystemColors = false;
            this.edtHighPointColor.Properties.ShowWebColors = false;
            this.edtHighPointColor.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // edtMiddlePointColor
            // 
            resources.ApplyResources(this.edtMiddlePointColor, "edtMiddlePointColor");
            this.edtMiddlePointColor.Name = "edtMiddlePointColor";
            this.edtMiddlePointColor.Properties.AccessibleName = resources.GetString("edtMiddlePointColor.Properties.AccessibleName");
            this.edtMiddlePointColor.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtMiddlePointColor.Properties.AutomaticColor = Color.Black;
            this.edtMiddlePointColor.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtMiddlePointColor.Properties.Buttons"))))});
            this.edtMiddlePointColor.Properties.ColorAlignment = Utils.HorzAlignment.Center;
            this.edtMiddlePointColor.Properties.ColorDialogOptions.AllowTransparency = false;
            this.edtMiddlePointColor.Properties.ShowSystemColors = false;
            this.edtMiddlePointColor.Properties.ShowWebColors = false;
            this.edtMiddlePointColor.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // edtLowPointColor
            // 
            resources.ApplyResources(this.edtLowPointColor, "edtLowPointColor");
            this.edtLowPointColor.Name = "edtLowPointColor";
            this.edtLowPointColor.Properties.AccessibleName = resources.GetString("edtLowPointColor.Properties.AccessibleName");
            this.edtLowPointColor.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtLowPointColor.Properties.AutomaticColor = Color.Black;
            this.edtLowPointColor.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtLowPointColor.Properties.Buttons"))))});
            this.edtLowPointColor.Properties.ColorAlignment = Utils.HorzAlignment.Center;
            this.edtLowPointColor.Properties.ColorDialogOptions.AllowTransparency = false;
            this.edtLowPointColor.Properties.ShowSystemColors = false;
            this.edtLowPointColor.Properties.ShowWebColors = false;
            this.edtLowPointColor.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // lblFormatStyle
            // 
            resources.ApplyResources(this.lblFormatStyle, "lblFormatStyle");
            this.lblFormatStyle.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblFormatStyle.Appearance.Options.UseFont = true;
            this.lblFormatStyle.Name = "lblFormatStyle";
            this.lblFormatStyle.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // edtHighPointValue
            // 
            resources.ApplyResources(this.edtHighPointValue, "edtHighPointValue");
            this.edtHighPointValue.Name = "edtHighPointValue";
            this.edtHighPointValue.Properties.AccessibleName = resources.GetString("edtHighPointValue.Properties.AccessibleName");
            this.edtHighPointValue.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.edtHighPointValue.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // lblColor
            // 
            resources.ApplyResources(this.lblColor, "lblColor");
            this.lblColor.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblColor.Name = "lblColor";
            this.lblColor.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // lblFormatAllCellsBasedOnValues
            // 
            resources.ApplyResources(this.lblFormatAllCellsBasedOnValues, "lblFormatAllCellsBasedOnValues");
            this.lblFormatAllCellsBasedOnValues.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblFormatAllCellsBasedOnValues.Appearance.Font = ((Font)(resources.GetObject("lblFormatAllCellsBasedOnValues.Appearance.Font")));
            this.lblFormatAllCellsBasedOnValues.Appearance.Options.UseFont = true;
            this.lblFormatAllCellsBasedOnValues.Name = "lblFormatAllCellsBasedOnValues";
            this.lblFormatAllCellsBasedOnValues.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // edtMiddlePointValue
            // 
            resources.ApplyResources(this.edtMiddlePointValue, "edtMiddlePointValue");
            this.edtMiddlePointValue.Name = "edtMiddlePointValue";
            this.edtMiddlePointValue.Properties.AccessibleName = resources.GetString("edtMiddlePointValue.Properties.AccessibleName");
            this.edtMiddlePointValue.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.edtMiddlePointValue.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // edtLowPointValue
            // 
            resources.ApplyResources(this.edtLowPointValue, "edtLowPointValue");
            this.edtLowPointValue.Name = "edtLowPointValue";
            this.edtLowPointValue.Properties.AccessibleName = resources.GetString("edtLowPointValue.Properties.AccessibleName");
            this.edtLowPointValue.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.edtLowPointValue.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // lblMinimum
            // 
            resources.ApplyResources(this.lblMinimum, "lblMinimum");
            this.lblMinimum.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblMinimum.Name = "lblMinimum";
            this.lblMinimum.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // lblMidpoint
            // 
            resources.ApplyResources(this.lblMidpoint, "lblMidpoint");
            this.lblMidpoint.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblMidpoint.Name = "lblMidpoint";
            this.lblMidpoint.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // lblValue
            // 
            resources.ApplyResources(this.lblValue, "lblValue");
            this.lblValue.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblValue.Name = "lblValue";
            this.lblValue.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // lblMaximum
            // 
            resources.ApplyResources(this.lblMaximum, "lblMaximum");
            this.lblMaximum.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblMaximum.Name = "lblMaximum";
            this.lblMaximum.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem,
            this.lblFormatStyleLayoutControlItem,
            this.edtFormatStyleLayoutControlItem,
            this.layoutControlGroup1,
            this.emptySpaceItem1,
            this.emptySpaceItem2});
            this.Root.Name = "Root";
            this.Root.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.Root.Size = new Size(433, 178);
            this.Root.TextVisible = false;
            // 
            // lblFormatAllCellsBasedOnValuesLayoutControlItem
            // 
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem.ContentHorzAlignment = Utils.HorzAlignment.Near;
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem.Control = this.lblFormatAllCellsBasedOnValues;
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem.Location = new Point(0, 0);
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem.Name = "lblFormatAllCellsBasedOnValuesLayoutControlItem";
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem.Size = new Size(429, 17);
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem.TextSize = new Size(0, 0);
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem.TextVisible = false;
            // 
            // lblFormatStyleLayoutControlItem
            // 
            this.lblFormatStyleLayoutControlItem.ContentHorzAlignment = Utils.HorzAlignment.Near;
            this.lblFormatStyleLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.lblFormatStyleLayoutControlItem.Control = this.lblFormatStyle;
            this.lblFormatStyleLayoutControlItem.Location = new Point(0, 17);
            this.lblFormatStyleLayoutControlItem.Name = "lblFormatStyleLayoutControlItem";
            this.lblFormatStyleLayoutControlItem.Size = new Size(68, 24);
            this.lblFormatStyleLayoutControlItem.TextSize = new Size(0, 0);
            this.lblFormatStyleLayoutControlItem.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblMinimumLayoutControlItem,
            this.lblMidpointLayoutControlItem,
            this.lblMaximumLayoutControlItem,
            this.lblTypeLayoutControlItem,
            this.edtLowPointValueTypeLayoutControlItem,
            this.edtMiddlePointValueTypeLayoutControlItem,
            this.edtHighPointValueTypeLayoutControlItem,
            this.lblValueLayoutControlItem,
            this.edtLowPointValueLayoutControlItem,
            this.edtMiddlePointValueLayoutControlItem,
            this.edtHighPointValueLayoutControlItem,
            this.lblColorLayoutControlItem,
            this.edtLowPointColorLayoutControlItem,
            this.edtMiddlePointColorLayoutControlItem,
            this.edtHighPointColorLayoutControlItem,
            this.lblPreviewLayoutControlItem,
            this.drawPanelLayoutControlItem});
            this.layoutControlGroup1.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.layoutControlGroup1.Location = new Point(0, 51);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.Absolute, Width = 52},
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.Percent, Width = 100},
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.Percent, Width = 100},
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.Percent, Width = 100}});
            this.layoutControlGroup1.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            new CYMENEX.XtraLayout.RowDefinition() { Height = 17, SizeType = SizeType.Absolute},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 100, SizeType = SizeType.Percent},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 100, SizeType = SizeType.Percent},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 100, SizeType = SizeType.Percent},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 34, SizeType = SizeType.Absolute}});
            this.layoutControlGroup1.Size = new Size(429, 123);
            // 
            // lblMinimumLayoutControlItem
            // 
            this.lblMinimumLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblMinimumLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.lblMinimumLayoutControlItem.Control = this.lblMinimum;
            this.lblMinimumLayoutControlItem.Location = new Point(52, 0);
            this.lblMinimumLayoutControlItem.Name = "lblMinimumLayoutControlItem";
            this.lblMinimumLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lblMinimumLayoutControlItem.Size = new Size(125, 17);
            this.lblMinimumLayoutControlItem.TextSize = new Size(0, 0);
            this.lblMinimumLayoutControlItem.TextVisible = false;
            // 
            // lblMidpointLayoutControlItem
            // 
            this.lblMidpointLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblMidpointLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.lblMidpointLayoutControlItem.Control = this.lblMidpoint;
            this.lblMidpointLayoutControlItem.Location = new Point(177, 0);
            this.lblMidpointLayoutControlItem.Name = "lblMidpointLayoutControlItem";
            this.lblMidpointLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.lblMidpointLayoutControlItem.Size = new Size(126, 17);
            this.lblMidpointLayoutControlItem.TextSize = new Size(0, 0);
            this.lblMidpointLayoutControlItem.TextVisible = false;
            // 
            // lblMaximumLayoutControlItem
            // 
            this.lblMaximumLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblMaximumLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.lblMaximumLayoutControlItem.Control = this.lblMaximum;
            this.lblMaximumLayoutControlItem.Location = new Point(303, 0);
            this.lblMaximumLayoutControlItem.Name = "lblMaximumLayoutControlItem";
            this.lblMaximumLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 3;
            this.lblMaximumLayoutControlItem.Size = new Size(126, 17);
            this.lblMaximumLayoutControlItem.TextSize = new Size(0, 0);
            this.lblMaximumLayoutControlItem.TextVisible = false;
            // 
            // lblTypeLayoutControlItem
            // 
            this.lblTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblTypeLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.lblTypeLayoutControlItem.Control = this.lblType;
            this.lblTypeLayoutControlItem.Location = new Point(0, 17);
            this.lblTypeLayoutControlItem.Name = "lblTypeLayoutControlItem";
            this.lblTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.lblTypeLayoutControlItem.Size = new Size(52, 24);
            this.lblTypeLayoutControlItem.TextSize = new Size(0, 0);
            this.lblTypeLayoutControlItem.TextVisible = false;
            // 
            // lblValueLayoutControlItem
            // 
            this.lblValueLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblValueLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.lblValueLayoutControlItem.Control = this.lblValue;
            this.lblValueLayoutControlItem.Location = new Point(0, 41);
            this.lblValueLayoutControlItem.Name = "lblValueLayoutControlItem";
            this.lblValueLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.lblValueLayoutControlItem.Size = new Size(52, 24);
            this.lblValueLayoutControlItem.TextSize = new Size(0, 0);
            this.lblValueLayoutControlItem.TextVisible = false;
            // 
            // edtLowPointValueLayoutControlItem
            // 
            this.edtLowPointValueLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtLowPointValueLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.edtLowPointValueLayoutControlItem.Control = this.edtLowPointValue;
            this.edtLowPointValueLayoutControlItem.Location = new Point(52, 41);
            this.edtLowPointValueLayoutControlItem.Name = "edtLowPointValueLayoutControlItem";
            this.edtLowPointValueLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtLowPointValueLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.edtLowPointValueLayoutControlItem.Size = new Size(125, 24);
            this.edtLowPointValueLayoutControlItem.TextSize = new Size(0, 0);
            this.edtLowPointValueLayoutControlItem.TextVisible = false;
            // 
            // edtMiddlePointValueLayoutControlItem
            // 
            this.edtMiddlePointValueLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
            this.edtMiddlePointValueLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.edtMiddlePointValueLayoutControlItem.Control = this.edtMiddlePointValue;
            this.edtMiddlePointValueLayoutControlItem.Location = new Point(177, 41);
            this.edtMiddlePointValueLayoutControlItem.Name = "edtMiddlePointValueLayoutControlItem";
            this.edtMiddlePointValueLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.edtMiddlePointValueLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.edtMiddlePointValueLayoutControlItem.Size = new Size(126, 24);
            this.edtMiddlePointValueLayoutControlItem.TextSize = new Size(0, 0);
            this.edtMiddlePointValueLayoutControlItem.TextVisible = false;
            // 
            // edtHighPointValueLayoutControlItem
            // 
            this.edtHighPointValueLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtHighPointValueLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.edtHighPointValueLayoutControlItem.Control = this.edtHighPointValue;
            this.edtHighPointValueLayoutControlItem.Location = new Point(303, 41);
            this.edtHighPointValueLayoutControlItem.Name = "edtHighPointValueLayoutControlItem";
            this.edtHighPointValueLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 3;
            this.edtHighPointValueLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.edtHighPointValueLayoutControlItem.Size = new Size(126, 24);
            this.edtHighPointValueLayoutControlItem.TextSize = new Size(0, 0);
            this.edtHighPointValueLayoutControlItem.TextVisible = false;
            // 
            // lblColorLayoutControlItem
            // 
            this.lblColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblColorLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.lblColorLayoutControlItem.Control = this.lblColor;
            this.lblColorLayoutControlItem.Location = new Point(0, 65);
            this.lblColorLayoutControlItem.Name = "lblColorLayoutControlItem";
            this.lblColorLayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
            this.lblColorLayoutControlItem.Size = new Size(52, 24);
            this.lblColorLayoutControlItem.TextSize = new Size(0, 0);
            this.lblColorLayoutControlItem.TextVisible = false;
            // 
            // edtLowPointColorLayoutControlItem
            // 
            this.edtLowPointColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtLowPointColorLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.edtLowPointColorLayoutControlItem.Control = this.edtLowPointColor;
            this.edtLowPointColorLayoutControlItem.Location = new Point(52, 65);
            this.edtLowPointColorLayoutControlItem.Name = "edtLowPointColorLayoutControlItem";
            this.edtLowPointColorLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtLowPointColorLayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
            this.edtLowPointColorLayoutControlItem.Size = new Size(125, 24);
            this.edtLowPointColorLayoutControlItem.TextSize = new Size(0, 0);
            this.edtLowPointColorLayoutControlItem.TextVisible = false;
            // 
            // edtMiddlePointColorLayoutControlItem
            // 
            this.edtMiddlePointColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
            this.edtMiddlePointColorLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.edtMiddlePointColorLayoutControlItem.Control = this.edtMiddlePointColor;
            this.edtMiddlePointColorLayoutControlItem.Location = new Point(177, 65);
            this.edtMiddlePointColorLayoutControlItem.Name = "edtMiddlePointColorLayoutControlItem";
            this.edtMiddlePointColorLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.edtMiddlePointColorLayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
            this.edtMiddlePointColorLayoutControlItem.Size = new Size(126, 24);
            this.edtMiddlePointColorLayoutControlItem.TextSize = new Size(0, 0);
            this.edtMiddlePointColorLayoutControlItem.TextVisible = false;
            // 
            // edtHighPointColorLayoutControlItem
            // 
            this.edtHighPointColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtHighPointColorLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.edtHighPointColorLayoutControlItem.Control = this.edtHighPointColor;
            this.edtHighPointColorLayoutControlItem.Location = new Point(303, 65);
            this.edtHighPointColorLayoutControlItem.Name = "edtHighPointColorLayoutControlItem";
            this.edtHighPointColorLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 3;
            this.edtHighPointColorLayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
            this.edtHighPointColorLayoutControlItem.Size = new Size(126, 24);
            this.edtHighPointColorLayoutControlItem.TextSize = new Size(0, 0);
            this.edtHighPointColorLayoutControlItem.TextVisible = false;
            // 
            // lblPreviewLayoutControlItem
            // 
            this.lblPreviewLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblPreviewLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.lblPreviewLayoutControlItem.Control = this.lblPreview;
            this.lblPreviewLayoutControlItem.Location = new Point(0, 89);
            this.lblPreviewLayoutControlItem.Name = "lblPreviewLayoutControlItem";
            this.lblPreviewLayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
            this.lblPreviewLayoutControlItem.Size = new Size(52, 34);
            this.lblPreviewLayoutControlItem.TextSize = new Size(0, 0);
            this.lblPreviewLayoutControlItem.TextVisible = false;
            // 
            // drawPanelLayoutControlItem
            // 
            this.drawPanelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
            this.drawPanelLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.drawPanelLayoutControlItem.Control = this.drawPanel;
            this.drawPanelLayoutControlItem.Location = new Point(52, 89);
            this.drawPanelLayoutControlItem.Name = "drawPanelLayoutControlItem";
            this.drawPanelLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.drawPanelLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 3;
            this.drawPanelLayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
            this.drawPanelLayoutControlItem.Size = new Size(377, 34);
            this.drawPanelLayoutControlItem.TextSize = new Size(0, 0);
            this.drawPanelLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new Point(0, 41);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(429, 10);
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new Point(224, 17);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new Size(205, 24);
            this.emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // edtFormatStyle
            // 
            resources.ApplyResources(this.edtFormatStyle, "edtFormatStyle");
            this.edtFormatStyle.Name = "edtFormatStyle";
            this.edtFormatStyle.Properties.AccessibleName = resources.GetString("edtFormatStyle.Properties.AccessibleName");
            this.edtFormatStyle.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtFormatStyle.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtFormatStyle.Properties.Buttons"))))});
            this.edtFormatStyle.Properties.DropDownRows = 4;
            this.edtFormatStyle.Properties.ShowFooter = false;
            this.edtFormatStyle.Properties.ShowHeader = false;
            this.edtFormatStyle.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // edtHighPointValueType
            // 
            resources.ApplyResources(this.edtHighPointValueType, "edtHighPointValueType");
            this.edtHighPointValueType.Name = "edtHighPointValueType";
            this.edtHighPointValueType.Properties.AccessibleName = resources.GetString("edtHighPointValueType.Properties.AccessibleName");
            this.edtHighPointValueType.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtHighPointValueType.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtHighPointValueType.Properties.Buttons"))))});
            this.edtHighPointValueType.Properties.DropDownRows = 5;
            this.edtHighPointValueType.Properties.ShowFooter = false;
            this.edtHighPointValueType.Properties.ShowHeader = false;
            this.edtHighPointValueType.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // edtMiddlePointValueType
            // 
            resources.ApplyResources(this.edtMiddlePointValueType, "edtMiddlePointValueType");
            this.edtMiddlePointValueType.Name = "edtMiddlePointValueType";
            this.edtMiddlePointValueType.Properties.AccessibleName = resources.GetString("edtMiddlePointValueType.Properties.AccessibleName");
            this.edtMiddlePointValueType.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtMiddlePointValueType.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtMiddlePointValueType.Properties.Buttons"))))});
            this.edtMiddlePointValueType.Properties.DropDownRows = 4;
            this.edtMiddlePointValueType.Properties.ShowFooter = false;
            this.edtMiddlePointValueType.Properties.ShowHeader = false;
            this.edtMiddlePointValueType.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // edtLowPointValueType
            // 
            resources.ApplyResources(this.edtLowPointValueType, "edtLowPointValueType");
            this.edtLowPointValueType.Name = "edtLowPointValueType";
            this.edtLowPointValueType.Properties.AccessibleName = resources.GetString("edtLowPointValueType.Properties.AccessibleName");
            this.edtLowPointValueType.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtLowPointValueType.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtLowPointValueType.Properties.Buttons"))))});
            this.edtLowPointValueType.Properties.DropDownRows = 5;
            this.edtLowPointValueType.Properties.ShowFooter = false;
            this.edtLowPointValueType.Properties.ShowHeader = false;
            this.edtLowPointValueType.StyleController = this.conditionalFormattingColorScaleControlLayoutControl;
            // 
            // edtFormatStyleLayoutControlItem
            // 
            this.edtFormatStyleLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtFormatStyleLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.edtFormatStyleLayoutControlItem.Control = this.edtFormatStyle;
            this.edtFormatStyleLayoutControlItem.Location = new Point(68, 17);
            this.edtFormatStyleLayoutControlItem.Name = "edtFormatStyleLayoutControlItem";
            this.edtFormatStyleLayoutControlItem.Size = new Size(156, 24);
            this.edtFormatStyleLayoutControlItem.TextSize = new Size(0, 0);
            this.edtFormatStyleLayoutControlItem.TextVisible = false;
            // 
            // edtLowPointValueTypeLayoutControlItem
            // 
            this.edtLowPointValueTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtLowPointValueTypeLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.edtLowPointValueTypeLayoutControlItem.Control = this.edtLowPointValueType;
            this.edtLowPointValueTypeLayoutControlItem.Location = new Point(52, 17);
            this.edtLowPointValueTypeLayoutControlItem.Name = "edtLowPointValueTypeLayoutControlItem";
            this.edtLowPointValueTypeLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtLowPointValueTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.edtLowPointValueTypeLayoutControlItem.Size = new Size(125, 24);
            this.edtLowPointValueTypeLayoutControlItem.TextSize = new Size(0, 0);
            this.edtLowPointValueTypeLayoutControlItem.TextVisible = false;
            // 
            // edtMiddlePointValueTypeLayoutControlItem
            // 
            this.edtMiddlePointValueTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
            this.edtMiddlePointValueTypeLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.edtMiddlePointValueTypeLayoutControlItem.Control = this.edtMiddlePointValueType;
            this.edtMiddlePointValueTypeLayoutControlItem.Location = new Point(177, 17);
            this.edtMiddlePointValueTypeLayoutControlItem.Name = "edtMiddlePointValueTypeLayoutControlItem";
            this.edtMiddlePointValueTypeLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.edtMiddlePointValueTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.edtMiddlePointValueTypeLayoutControlItem.Size = new Size(126, 24);
            this.edtMiddlePointValueTypeLayoutControlItem.TextSize = new Size(0, 0);
            this.edtMiddlePointValueTypeLayoutControlItem.TextVisible = false;
            // 
            // edtHighPointValueTypeLayoutControlItem
            // 
            this.edtHighPointValueTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtHighPointValueTypeLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.edtHighPointValueTypeLayoutControlItem.Control = this.edtHighPointValueType;
            this.edtHighPointValueTypeLayoutControlItem.Location = new Point(303, 17);
            this.edtHighPointValueTypeLayoutControlItem.Name = "edtHighPointValueTypeLayoutControlItem";
            this.edtHighPointValueTypeLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 3;
            this.edtHighPointValueTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.edtHighPointValueTypeLayoutControlItem.Size = new Size(126, 24);
            this.edtHighPointValueTypeLayoutControlItem.TextSize = new Size(0, 0);
            this.edtHighPointValueTypeLayoutControlItem.TextVisible = false;
            // 
            // ConditionalFormattingColorScaleControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.conditionalFormattingColorScaleControlLayoutControl);
            this.Name = "ConditionalFormattingColorScaleControl";
            ((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingColorScaleControlLayoutControl)).EndInit();
            this.conditionalFormattingColorScaleControlLayoutControl.ResumeLayout(false);
            this.conditionalFormattingColorScaleControlLayoutControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.drawPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighPointColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMiddlePointColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowPointColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighPointValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMiddlePointValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowPointValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatAllCellsBasedOnValuesLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatStyleLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMinimumLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMidpointLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMaximumLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblValueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowPointValueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMiddlePointValueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighPointValueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblColorLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowPointColorLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMiddlePointColorLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighPointColorLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPreviewLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.drawPanelLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFormatStyle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighPointValueType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMiddlePointValueType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowPointValueType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFormatStyleLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowPointValueTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtMiddlePointValueTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighPointValueTypeLayoutControlItem)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CYMENEX.XtraEditors.LabelControl lblType;
        private CYMENEX.XtraEditors.LabelControl lblValue;
        private CYMENEX.XtraEditors.LabelControl lblColor;
        private CYMENEX.XtraEditors.LabelControl lblPreview;
        private CYMENEX.XtraEditors.LabelControl lblMinimum;
        private CYMENEX.XtraEditors.LabelControl lblMidpoint;
        private CYMENEX.XtraEditors.LabelControl lblMaximum;
        private SpreadsheetLookUpEdit edtLowPointValueType;
        private SpreadsheetLookUpEdit edtMiddlePointValueType;
        private SpreadsheetLookUpEdit edtHighPointValueType;
        private CYMENEX.XtraEditors.TextEdit edtLowPointValue;
        private CYMENEX.XtraEditors.TextEdit edtMiddlePointValue;
        private CYMENEX.XtraEditors.TextEdit edtHighPointValue;
        private CYMENEX.XtraEditors.ColorPickEdit edtLowPointColor;
        private CYMENEX.XtraEditors.ColorPickEdit edtMiddlePointColor;
        private CYMENEX.XtraEditors.ColorPickEdit edtHighPointColor;
        private CYMENEX.XtraEditors.PanelControl drawPanel;
        private SpreadsheetLookUpEdit edtFormatStyle;
        private CYMENEX.XtraEditors.LabelControl lblFormatStyle;
        private CYMENEX.XtraEditors.LabelControl lblFormatAllCellsBasedOnValues;
        private CYMENEX.XtraLayout.LayoutControl conditionalFormattingColorScaleControlLayoutControl;
        private CYMENEX.XtraLayout.LayoutControlGroup Root;
        private CYMENEX.XtraLayout.LayoutControlItem lblFormatAllCellsBasedOnValuesLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblFormatStyleLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtFormatStyleLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private CYMENEX.XtraLayout.LayoutControlItem lblMinimumLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblMidpointLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblMaximumLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblTypeLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtLowPointValueTypeLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtMiddlePointValueTypeLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtHighPointValueTypeLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblValueLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtLowPointValueLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtMiddlePointValueLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtHighPointValueLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblColorLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtLowPointColorLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtMiddlePointColorLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtHighPointColorLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblPreviewLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem drawPanelLayoutControlItem;
        private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem2;
    }
}
