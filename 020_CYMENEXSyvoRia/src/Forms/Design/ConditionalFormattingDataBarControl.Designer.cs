namespace CYMENEX.SyvoRia.Forms.Design {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Localization;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraLayout;
    using CYMENEX.SyvoRia.Internal;
    using CYMENEX.SyvoRia.Model;

    [DXToolboxItem(false)]
    public class ConditionalFormattingDataBarControl : XtraUserControl, INotifyPropertyChanged {
        ConditionalFormattingRuleViewModelBase viewModel;
        PropertyChangedEventHandler onPropertyChanged;

        public ConditionalFormattingDataBarControl() {
            this.InitializeComponent();
        }
        public event PropertyChangedEventHandler PropertyChanged {
            add { onPropertyChanged += value; }
            remove { onPropertyChanged -= value; }
        }
        protected void OnPropertyChanged(string propertyName) {
            if (onPropertyChanged != null)
                onPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public void InitializeViewModel(ConditionalFormattingRuleViewModelBase viewModel) {
            Guard.ArgumentNotNull(viewModel, "viewModel");
            this.viewModel = viewModel;
            SetBindings();
            SubscribeEvents();
        }
        void SetBindings() {
            edtFormatStyle.Properties.DataSource = viewModel.FormatCellsBasedOnValuesTypeList;
            edtFormatStyle.DataBindings.Add("EditValue", viewModel, "FormatCellsBasedOnValuesTypeMode", false, DataSourceUpdateMode.OnPropertyChanged);
            chkShowBarOnly.DataBindings.Add("EditValue", viewModel, "ShowBarOnly", false, DataSourceUpdateMode.OnPropertyChanged);

            edtLowBoundValueType.Properties.DataSource = viewModel.LowBoundValueTypeList;
            edtLowBoundValueType.DataBindings.Add("EditValue", viewModel, "LowBoundValueTypeMode", false, DataSourceUpdateMode.OnPropertyChanged);
            edtHighBoundValueType.Properties.DataSource = viewModel.HighBoundValueTypeList;
            edtHighBoundValueType.DataBindings.Add("EditValue", viewModel, "HighBoundValueTypeMode", false, DataSourceUpdateMode.OnPropertyChanged);

            edtLowBoundValue.DataBindings.Add("Enabled", viewModel, "LowBoundValueEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
            edtHighBoundValue.DataBindings.Add("Enabled", viewModel, "HighBoundValueEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
            edtLowBoundValue.DataBindings.Add("EditValue", viewModel, "LowBoundValue", false, DataSourceUpdateMode.OnPropertyChanged);
            edtHighBoundValue.DataBindings.Add("EditValue", viewModel, "HighBoundValue", false, DataSourceUpdateMode.OnPropertyChanged);


            edtFill.Properties.DataSource = viewModel.DataBarFillTypeList;
            edtFill.DataBindings.Add("EditValue", viewModel, "DataBarFillTypeMode", true, DataSourceUpdateMode.OnPropertyChanged);
            edtFillColor.DataBindings.Add("EditValue", viewModel, "FillColor", true, DataSourceUpdateMode.OnPropertyChanged);

            edtBorder.Properties.DataSource = viewModel.DataBarBorderTypeList;
            edtBorder.DataBindings.Add("EditValue", viewModel, "DataBarBorderTypeMode", true, DataSourceUpdateMode.OnPropertyChanged);
            lblBorderColor.DataBindings.Add("Enabled", viewModel, "HaveBorder", false, DataSourceUpdateMode.OnPropertyChanged);
            edtBorderColor.DataBindings.Add("Enabled", viewModel, "HaveBorder", false, DataSourceUpdateMode.OnPropertyChanged);
            edtBorderColor.DataBindings.Add("EditValue", viewModel, "BorderColor", true, DataSourceUpdateMode.OnPropertyChanged);


            edtBarDirection.Properties.DataSource = viewModel.DataBarDirectionList;
            edtBarDirection.DataBindings.Add("EditValue", viewModel, "DataBarDirectionMode", true, DataSourceUpdateMode.OnPropertyChanged);


        }
        void SubscribeEvents() {
            drawPanel.Paint += OnDrawPanelPaint;
            viewModel.PropertyChanged += OnPropertyChanged;
        }
        void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            drawPanel.Refresh();
        }

        void OnDrawPanelPaint(object sender, PaintEventArgs e) {
            Graphics graphics = e.Graphics;

            int offset = 3;
            DrawBackground(graphics, offset);
            DrawPreviewContent(graphics, offset);
        }

        void DrawBackground(Graphics graphics, int offset) {
            Rectangle rectangle;
            int x = drawPanel.ClientRectangle.X + offset;
            int y = drawPanel.ClientRectangle.Y + offset;
            int width = drawPanel.ClientRectangle.Width - 2 * offset;
            int height = drawPanel.ClientRectangle.Height - 2 * offset;
            rectangle = new Rectangle(x, y, width, height);

            SolidBrush brush = new SolidBrush(((InnerSpreadsheetDocumentServer)viewModel.Control.InnerControl).DocumentModel.SkinBackColor);
            graphics.FillRectangle(brush, rectangle);
        }
        void DrawPreviewContent(Graphics graphics, int offset) {
            Rectangle rectangle;
            int x, y, width, height;
            bool isRightToLeft = viewModel.Control.Document.Options.Culture.TextInfo.IsRightToLeft;
            if (viewModel.DataBarDirection == ConditionalFormattingDataBarDirection.RightToLeft || (viewModel.DataBarDirection == ConditionalFormattingDataBarDirection.Context && isRightToLeft)) {
                x = drawPanel.ClientRectangle.Width / 4 + offset;
                width = drawPanel.ClientRectangle.Width - x - offset;
            } else {
                x = drawPanel.ClientRectangle.X + offset;
                width = drawPanel.ClientRectangle.Width * 3 / 4 - offset;
            }
            y = drawPanel.ClientRectangle.Y + offset;
            height = drawPanel.ClientRectangle.Height - 2 * offset;
            rectangle = new Rectangle(x, y, width, height);

            if (viewModel.GradientFill) {
                LinearGradientBrush brush;
                if (viewModel.DataBarDirection == ConditionalFormattingDataBarDirection.RightToLeft || (viewModel.DataBarDirection == ConditionalFormattingDataBarDirection.Context && isRightToLeft)) {
                    brush = new LinearGradientBrush(drawPanel.ClientRectangle, Color.Transparent, viewModel.FillColor, 0, false);
                } else
                    brush = new LinearGradientBrush(drawPanel.ClientRectangle, viewModel.FillColor, Color.Transparent, 0, false);

                graphics.FillRectangle(brush, rectangle);
            } else {
                SolidBrush brush = new SolidBrush(viewModel.FillColor);
                graphics.FillRectangle(brush, rectangle);
            }
            if (viewModel.HaveBorder) {
                graphics.DrawRectangle(new Pen(viewModel.BorderColor), rectangle);
            }
        }
        void btnNegativeValueAndAxis_Click(object sender, EventArgs e) {
            GetForm(this).Hide();
            viewModel.ShowConditionalFormattingDataBarNegativeValueAndAxisForm();
        }
        Control GetForm(Control control) {
            if (control is XtraForm) return control;
            return GetForm(control.Parent);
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
        private void InitializeComponent () {
            System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(ConditionalFormattingDataBarControl));
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition1 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition2 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition3 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition1 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition2 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition3 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition7 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition8 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition9 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition10 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition7 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition8 = new CYMENEX.XtraLayout.RowDefinition();
            this.lblFormatStyle = new CYMENEX.XtraEditors.LabelControl();
            this.conditionalFormattingDataBarControlLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.lblPreview = new CYMENEX.XtraEditors.LabelControl();
            this.drawPanel = new CYMENEX.XtraEditors.PanelControl();
            this.lblBarDirection = new CYMENEX.XtraEditors.LabelControl();
            this.lblFormatAllCellsBasedOnValues = new CYMENEX.XtraEditors.LabelControl();
            this.btnNegativeValueAndAxis = new CYMENEX.XtraEditors.SimpleButton();
            this.edtBorderColor = new CYMENEX.XtraEditors.ColorPickEdit();
            this.lblBorderColor = new CYMENEX.XtraEditors.LabelControl();
            this.edtFillColor = new CYMENEX.XtraEditors.ColorPickEdit();
            this.chkShowBarOnly = new CYMENEX.XtraEditors.CheckEdit();
            this.lblMinimum = new CYMENEX.XtraEditors.LabelControl();
            this.lblBorder = new CYMENEX.XtraEditors.LabelControl();
            this.lblMaximum = new CYMENEX.XtraEditors.LabelControl();
            this.lblFillColor = new CYMENEX.XtraEditors.LabelControl();
            this.lblType = new CYMENEX.XtraEditors.LabelControl();
            this.lblFill = new CYMENEX.XtraEditors.LabelControl();
            this.lblValue = new CYMENEX.XtraEditors.LabelControl();
            this.lblBarAppearance = new CYMENEX.XtraEditors.LabelControl();
            this.edtLowBoundValue = new CYMENEX.XtraEditors.TextEdit();
            this.edtHighBoundValue = new CYMENEX.XtraEditors.TextEdit();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblFormatStyleLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.chkShowBarOnlyLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblMinimumLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblMaximumLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblValueLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtLowBoundValueLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtHighBoundValueLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblBarAppearanceLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutGroup2 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblFillLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblFillColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblBorderLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblBorderColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtFillColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtBorderColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnNegativeValueAndAxisLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblBarDirectionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.drawPanelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.lblPreviewLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem5 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.edtBarDirection = new SpreadsheetLookUpEdit();
            this.edtFormatStyle = new SpreadsheetLookUpEdit();
            this.edtBorder = new SpreadsheetLookUpEdit();
            this.edtFill = new SpreadsheetLookUpEdit();
            this.edtLowBoundValueType = new SpreadsheetLookUpEdit();
            this.edtHighBoundValueType = new SpreadsheetLookUpEdit();
            this.edtFormatStyleLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtLowBoundValueTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtHighBoundValueTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtFillLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtBorderLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtBarDirectionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingDataBarControlLayoutControl)).BeginInit();
            this.conditionalFormattingDataBarControlLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.drawPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBorderColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFillColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowBarOnly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowBoundValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighBoundValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatAllCellsBasedOnValuesLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatStyleLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowBarOnlyLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMinimumLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMaximumLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblValueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowBoundValueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighBoundValueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblBarAppearanceLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFillLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFillColorLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblBorderLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblBorderColorLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFillColorLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBorderColorLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNegativeValueAndAxisLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblBarDirectionLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.drawPanelLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPreviewLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBarDirection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFormatStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBorder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowBoundValueType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighBoundValueType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFormatStyleLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowBoundValueTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighBoundValueTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFillLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBorderLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBarDirectionLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFormatStyle
            // 
            resources.ApplyResources(this.lblFormatStyle, "lblFormatStyle");
            this.lblFormatStyle.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblFormatStyle.Appearance.Options.UseFont = true;
            this.lblFormatStyle.Name = "lblFormatStyle";
            this.lblFormatStyle.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // conditionalFormattingDataBarControlLayoutControl
            // 
            this.conditionalFormattingDataBarControlLayoutControl.AllowCustomization = false;
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.lblPreview);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.drawPanel);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.edtBarDirection);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.lblBarDirection);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.lblFormatAllCellsBasedOnValues);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.btnNegativeValueAndAxis);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.lblFormatStyle);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.edtBorderColor);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.edtFormatStyle);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.edtBorder);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.lblBorderColor);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.edtFillColor);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.chkShowBarOnly);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.edtFill);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.lblMinimum);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.lblBorder);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.lblMaximum);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.edtLowBoundValueType);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.lblFillColor);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.edtHighBoundValueType);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.lblType);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.lblFill);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.lblValue);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.lblBarAppearance);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.edtLowBoundValue);
            this.conditionalFormattingDataBarControlLayoutControl.Controls.Add(this.edtHighBoundValue);
            resources.ApplyResources(this.conditionalFormattingDataBarControlLayoutControl, "conditionalFormattingDataBarControlLayoutControl");
            this.conditionalFormattingDataBarControlLayoutControl.Name = "conditionalFormattingDataBarControlLayoutControl";
            this.conditionalFormattingDataBarControlLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2597, 154, 650, 400);
            this.conditionalFormattingDataBarControlLayoutControl.Root = this.Root;
            // 
            // lblPreview
            // 
            resources.ApplyResources(this.lblPreview, "lblPreview");
            this.lblPreview.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblPreview.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblPreview.Appearance.Font")));
            this.lblPreview.Appearance.Options.UseFont = true;
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // drawPanel
            // 
            this.drawPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.drawPanel.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.drawPanel, "drawPanel");
            this.drawPanel.Name = "drawPanel";
            // 
            // lblBarDirection
            // 
            resources.ApplyResources(this.lblBarDirection, "lblBarDirection");
            this.lblBarDirection.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblBarDirection.Appearance.Options.UseFont = true;
            this.lblBarDirection.Name = "lblBarDirection";
            this.lblBarDirection.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // lblFormatAllCellsBasedOnValues
            // 
            resources.ApplyResources(this.lblFormatAllCellsBasedOnValues, "lblFormatAllCellsBasedOnValues");
            this.lblFormatAllCellsBasedOnValues.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblFormatAllCellsBasedOnValues.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblFormatAllCellsBasedOnValues.Appearance.Font")));
            this.lblFormatAllCellsBasedOnValues.Appearance.Options.UseFont = true;
            this.lblFormatAllCellsBasedOnValues.Name = "lblFormatAllCellsBasedOnValues";
            this.lblFormatAllCellsBasedOnValues.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // btnNegativeValueAndAxis
            // 
            resources.ApplyResources(this.btnNegativeValueAndAxis, "btnNegativeValueAndAxis");
            this.btnNegativeValueAndAxis.AutoWidthInLayoutControl = true;
            this.btnNegativeValueAndAxis.Name = "btnNegativeValueAndAxis";
            this.btnNegativeValueAndAxis.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            this.btnNegativeValueAndAxis.Click += new System.EventHandler(this.btnNegativeValueAndAxis_Click);
            // 
            // edtBorderColor
            // 
            resources.ApplyResources(this.edtBorderColor, "edtBorderColor");
            this.edtBorderColor.Name = "edtBorderColor";
            this.edtBorderColor.Properties.AccessibleName = resources.GetString("edtBorderColor.Properties.AccessibleName");
            this.edtBorderColor.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtBorderColor.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.edtBorderColor.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtBorderColor.Properties.Buttons"))))});
            this.edtBorderColor.Properties.ColorAlignment = CYMENEX.Utils.HorzAlignment.Center;
            this.edtBorderColor.Properties.ColorDialogOptions.AllowTransparency = false;
            this.edtBorderColor.Properties.ShowSystemColors = false;
            this.edtBorderColor.Properties.ShowWebColors = false;
            this.edtBorderColor.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // lblBorderColor
            // 
            resources.ApplyResources(this.lblBorderColor, "lblBorderColor");
            this.lblBorderColor.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblBorderColor.Appearance.Options.UseFont = true;
            this.lblBorderColor.Name = "lblBorderColor";
            this.lblBorderColor.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // edtFillColor
            // 
            resources.ApplyResources(this.edtFillColor, "edtFillColor");
            this.edtFillColor.Name = "edtFillColor";
            this.edtFillColor.Properties.AccessibleName = resources.GetString("edtFillColor.Properties.AccessibleName");
            this.edtFillColor.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtFillColor.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.edtFillColor.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtFillColor.Properties.Buttons"))))});
            this.edtFillColor.Properties.ColorAlignment = CYMENEX.Utils.HorzAlignment.Center;
            this.edtFillColor.Properties.ColorDialogOptions.AllowTransparency = false;
            this.edtFillColor.Properties.ShowSystemColors = false;
            this.edtFillColor.Properties.ShowWebColors = false;
            this.edtFillColor.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // chkShowBarOnly
            // 
            resources.ApplyResources(this.chkShowBarOnly, "chkShowBarOnly");
            this.chkShowBarOnly.Name = "chkShowBarOnly";
            this.chkShowBarOnly.Properties.AccessibleName = resources.GetString("chkShowBarOnly.Properties.AccessibleName");
            this.chkShowBarOnly.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.chkShowBarOnly.Properties.AutoWidth = true;
            this.chkShowBarOnly.Properties.Caption = resources.GetString("chkShowBarOnly.Properties.Caption");
            this.chkShowBarOnly.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // lblMinimum
            // 
            resources.ApplyResources(this.lblMinimum, "lblMinimum");
            this.lblMinimum.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblMinimum.Appearance.Options.UseFont = true;
            this.lblMinimum.Name = "lblMinimum";
            this.lblMinimum.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // lblBorder
            // 
            resources.ApplyResources(this.lblBorder, "lblBorder");
            this.lblBorder.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblBorder.Appearance.Options.UseFont = true;
            this.lblBorder.Name = "lblBorder";
            this.lblBorder.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // lblMaximum
            // 
            resources.ApplyResources(this.lblMaximum, "lblMaximum");
            this.lblMaximum.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblMaximum.Appearance.Options.UseFont = true;
            this.lblMaximum.Name = "lblMaximum";
            this.lblMaximum.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // lblFillColor
            // 
            resources.ApplyResources(this.lblFillColor, "lblFillColor");
            this.lblFillColor.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblFillColor.Appearance.Options.UseFont = true;
            this.lblFillColor.Name = "lblFillColor";
            this.lblFillColor.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblType.Appearance.Options.UseFont = true;
            this.lblType.Name = "lblType";
            this.lblType.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // lblFill
            // 
            resources.ApplyResources(this.lblFill, "lblFill");
            this.lblFill.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblFill.Appearance.Options.UseFont = true;
            this.lblFill.Name = "lblFill";
            this.lblFill.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // lblValue
            // 
            resources.ApplyResources(this.lblValue, "lblValue");
            this.lblValue.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblValue.Appearance.Options.UseFont = true;
            this.lblValue.Name = "lblValue";
            this.lblValue.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // lblBarAppearance
            // 
            resources.ApplyResources(this.lblBarAppearance, "lblBarAppearance");
            this.lblBarAppearance.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblBarAppearance.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblBarAppearance.Appearance.Font")));
            this.lblBarAppearance.Appearance.Options.UseFont = true;
            this.lblBarAppearance.Name = "lblBarAppearance";
            this.lblBarAppearance.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // edtLowBoundValue
            // 
            resources.ApplyResources(this.edtLowBoundValue, "edtLowBoundValue");
            this.edtLowBoundValue.Name = "edtLowBoundValue";
            this.edtLowBoundValue.Properties.AccessibleName = resources.GetString("edtLowBoundValue.Properties.AccessibleName");
            this.edtLowBoundValue.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.edtLowBoundValue.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // edtHighBoundValue
            // 
            resources.ApplyResources(this.edtHighBoundValue, "edtHighBoundValue");
            this.edtHighBoundValue.Name = "edtHighBoundValue";
            this.edtHighBoundValue.Properties.AccessibleName = resources.GetString("edtHighBoundValue.Properties.AccessibleName");
            this.edtHighBoundValue.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.edtHighBoundValue.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem,
            this.lblFormatStyleLayoutControlItem,
            this.edtFormatStyleLayoutControlItem,
            this.chkShowBarOnlyLayoutControlItem,
            this.layoutGroup1,
            this.lblBarAppearanceLayoutControlItem,
            this.layoutGroup2,
            this.btnNegativeValueAndAxisLayoutControlItem,
            this.lblBarDirectionLayoutControlItem,
            this.edtBarDirectionLayoutControlItem,
            this.drawPanelLayoutControlItem,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.lblPreviewLayoutControlItem,
            this.emptySpaceItem3,
            this.emptySpaceItem5});
            this.Root.Name = "Root";
            this.Root.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.Root.Size = new System.Drawing.Size(363, 244);
            this.Root.TextVisible = false;
            // 
            // lblFormatAllCellsBasedOnValuesLayoutControlItem
            // 
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem.Control = this.lblFormatAllCellsBasedOnValues;
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem.Name = "lblFormatAllCellsBasedOnValuesLayoutControlItem";
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem.Size = new System.Drawing.Size(359, 17);
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblFormatAllCellsBasedOnValuesLayoutControlItem.TextVisible = false;
            // 
            // lblFormatStyleLayoutControlItem
            // 
            this.lblFormatStyleLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblFormatStyleLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblFormatStyleLayoutControlItem.Control = this.lblFormatStyle;
            this.lblFormatStyleLayoutControlItem.Location = new System.Drawing.Point(0, 17);
            this.lblFormatStyleLayoutControlItem.Name = "lblFormatStyleLayoutControlItem";
            this.lblFormatStyleLayoutControlItem.Size = new System.Drawing.Size(68, 24);
            this.lblFormatStyleLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblFormatStyleLayoutControlItem.TextVisible = false;
            // 
            // chkShowBarOnlyLayoutControlItem
            // 
            this.chkShowBarOnlyLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.chkShowBarOnlyLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.chkShowBarOnlyLayoutControlItem.Control = this.chkShowBarOnly;
            this.chkShowBarOnlyLayoutControlItem.Location = new System.Drawing.Point(212, 17);
            this.chkShowBarOnlyLayoutControlItem.Name = "chkShowBarOnlyLayoutControlItem";
            this.chkShowBarOnlyLayoutControlItem.Size = new System.Drawing.Size(147, 24);
            this.chkShowBarOnlyLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.chkShowBarOnlyLayoutControlItem.TextVisible = false;
            // 
            // layoutGroup1
            // 
            this.layoutGroup1.GroupBordersVisible = false;
            this.layoutGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblMinimumLayoutControlItem,
            this.lblMaximumLayoutControlItem,
            this.edtLowBoundValueTypeLayoutControlItem,
            this.edtHighBoundValueTypeLayoutControlItem,
            this.lblTypeLayoutControlItem,
            this.lblValueLayoutControlItem,
            this.edtLowBoundValueLayoutControlItem,
            this.edtHighBoundValueLayoutControlItem});
            this.layoutGroup1.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.layoutGroup1.Location = new System.Drawing.Point(0, 51);
            this.layoutGroup1.Name = "layoutGroup1";
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition1.Width = 70D;
            columnDefinition2.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition2.Width = 100D;
            columnDefinition3.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition3.Width = 100D;
            this.layoutGroup1.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2,
            columnDefinition3});
            rowDefinition1.Height = 17D;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.AutoSize;
            rowDefinition2.Height = 100D;
            rowDefinition2.SizeType = System.Windows.Forms.SizeType.Percent;
            rowDefinition3.Height = 100D;
            rowDefinition3.SizeType = System.Windows.Forms.SizeType.Percent;
            this.layoutGroup1.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            rowDefinition1,
            rowDefinition2,
            rowDefinition3});
            this.layoutGroup1.Size = new System.Drawing.Size(359, 68);
            // 
            // lblMinimumLayoutControlItem
            // 
            this.lblMinimumLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblMinimumLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblMinimumLayoutControlItem.Control = this.lblMinimum;
            this.lblMinimumLayoutControlItem.Location = new System.Drawing.Point(70, 0);
            this.lblMinimumLayoutControlItem.Name = "lblMinimumLayoutControlItem";
            this.lblMinimumLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lblMinimumLayoutControlItem.Size = new System.Drawing.Size(144, 17);
            this.lblMinimumLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblMinimumLayoutControlItem.TextVisible = false;
            // 
            // lblMaximumLayoutControlItem
            // 
            this.lblMaximumLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblMaximumLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblMaximumLayoutControlItem.Control = this.lblMaximum;
            this.lblMaximumLayoutControlItem.Location = new System.Drawing.Point(214, 0);
            this.lblMaximumLayoutControlItem.Name = "lblMaximumLayoutControlItem";
            this.lblMaximumLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.lblMaximumLayoutControlItem.Size = new System.Drawing.Size(145, 17);
            this.lblMaximumLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblMaximumLayoutControlItem.TextVisible = false;
            // 
            // lblTypeLayoutControlItem
            // 
            this.lblTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblTypeLayoutControlItem.Control = this.lblType;
            this.lblTypeLayoutControlItem.Location = new System.Drawing.Point(0, 17);
            this.lblTypeLayoutControlItem.Name = "lblTypeLayoutControlItem";
            this.lblTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.lblTypeLayoutControlItem.Size = new System.Drawing.Size(70, 25);
            this.lblTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblTypeLayoutControlItem.TextVisible = false;
            // 
            // lblValueLayoutControlItem
            // 
            this.lblValueLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblValueLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblValueLayoutControlItem.Control = this.lblValue;
            this.lblValueLayoutControlItem.Location = new System.Drawing.Point(0, 42);
            this.lblValueLayoutControlItem.Name = "lblValueLayoutControlItem";
            this.lblValueLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.lblValueLayoutControlItem.Size = new System.Drawing.Size(70, 26);
            this.lblValueLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblValueLayoutControlItem.TextVisible = false;
            // 
            // edtLowBoundValueLayoutControlItem
            // 
            this.edtLowBoundValueLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtLowBoundValueLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtLowBoundValueLayoutControlItem.Control = this.edtLowBoundValue;
            this.edtLowBoundValueLayoutControlItem.Location = new System.Drawing.Point(70, 42);
            this.edtLowBoundValueLayoutControlItem.Name = "edtLowBoundValueLayoutControlItem";
            this.edtLowBoundValueLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtLowBoundValueLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.edtLowBoundValueLayoutControlItem.Size = new System.Drawing.Size(144, 26);
            this.edtLowBoundValueLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtLowBoundValueLayoutControlItem.TextVisible = false;
            // 
            // edtHighBoundValueLayoutControlItem
            // 
            this.edtHighBoundValueLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtHighBoundValueLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtHighBoundValueLayoutControlItem.Control = this.edtHighBoundValue;
            this.edtHighBoundValueLayoutControlItem.Location = new System.Drawing.Point(214, 42);
            this.edtHighBoundValueLayoutControlItem.Name = "edtHighBoundValueLayoutControlItem";
            this.edtHighBoundValueLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.edtHighBoundValueLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.edtHighBoundValueLayoutControlItem.Size = new System.Drawing.Size(145, 26);
            this.edtHighBoundValueLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtHighBoundValueLayoutControlItem.TextVisible = false;
            // 
            // lblBarAppearanceLayoutControlItem
            // 
            this.lblBarAppearanceLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblBarAppearanceLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblBarAppearanceLayoutControlItem.Control = this.lblBarAppearance;
            this.lblBarAppearanceLayoutControlItem.Location = new System.Drawing.Point(0, 129);
            this.lblBarAppearanceLayoutControlItem.Name = "lblBarAppearanceLayoutControlItem";
            this.lblBarAppearanceLayoutControlItem.Size = new System.Drawing.Size(359, 17);
            this.lblBarAppearanceLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblBarAppearanceLayoutControlItem.TextVisible = false;
            // 
            // layoutGroup2
            // 
            this.layoutGroup2.GroupBordersVisible = false;
            this.layoutGroup2.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblFillLayoutControlItem,
            this.lblFillColorLayoutControlItem,
            this.lblBorderLayoutControlItem,
            this.lblBorderColorLayoutControlItem,
            this.edtFillLayoutControlItem,
            this.edtFillColorLayoutControlItem,
            this.edtBorderLayoutControlItem,
            this.edtBorderColorLayoutControlItem});
            this.layoutGroup2.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.layoutGroup2.Location = new System.Drawing.Point(0, 146);
            this.layoutGroup2.Name = "layoutGroup2";
            columnDefinition7.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition7.Width = 100D;
            columnDefinition8.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition8.Width = 66D;
            columnDefinition9.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition9.Width = 100D;
            columnDefinition10.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition10.Width = 61D;
            this.layoutGroup2.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            columnDefinition7,
            columnDefinition8,
            columnDefinition9,
            columnDefinition10});
            rowDefinition7.Height = 17D;
            rowDefinition7.SizeType = System.Windows.Forms.SizeType.AutoSize;
            rowDefinition8.Height = 24D;
            rowDefinition8.SizeType = System.Windows.Forms.SizeType.AutoSize;
            this.layoutGroup2.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            rowDefinition7,
            rowDefinition8});
            this.layoutGroup2.Size = new System.Drawing.Size(359, 41);
            // 
            // lblFillLayoutControlItem
            // 
            this.lblFillLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblFillLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblFillLayoutControlItem.Control = this.lblFill;
            this.lblFillLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblFillLayoutControlItem.Name = "lblFillLayoutControlItem";
            this.lblFillLayoutControlItem.Size = new System.Drawing.Size(116, 17);
            this.lblFillLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblFillLayoutControlItem.TextVisible = false;
            // 
            // lblFillColorLayoutControlItem
            // 
            this.lblFillColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblFillColorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblFillColorLayoutControlItem.Control = this.lblFillColor;
            this.lblFillColorLayoutControlItem.Location = new System.Drawing.Point(116, 0);
            this.lblFillColorLayoutControlItem.Name = "lblFillColorLayoutControlItem";
            this.lblFillColorLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lblFillColorLayoutControlItem.Size = new System.Drawing.Size(66, 17);
            this.lblFillColorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblFillColorLayoutControlItem.TextVisible = false;
            // 
            // lblBorderLayoutControlItem
            // 
            this.lblBorderLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblBorderLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblBorderLayoutControlItem.Control = this.lblBorder;
            this.lblBorderLayoutControlItem.Location = new System.Drawing.Point(182, 0);
            this.lblBorderLayoutControlItem.Name = "lblBorderLayoutControlItem";
            this.lblBorderLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.lblBorderLayoutControlItem.Size = new System.Drawing.Size(116, 17);
            this.lblBorderLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblBorderLayoutControlItem.TextVisible = false;
            // 
            // lblBorderColorLayoutControlItem
            // 
            this.lblBorderColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblBorderColorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblBorderColorLayoutControlItem.Control = this.lblBorderColor;
            this.lblBorderColorLayoutControlItem.Location = new System.Drawing.Point(298, 0);
            this.lblBorderColorLayoutControlItem.Name = "lblBorderColorLayoutControlItem";
            this.lblBorderColorLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 3;
            this.lblBorderColorLayoutControlItem.Size = new System.Drawing.Size(61, 17);
            this.lblBorderColorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblBorderColorLayoutControlItem.TextVisible = false;
            // 
            // edtFillColorLayoutControlItem
            // 
            this.edtFillColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtFillColorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtFillColorLayoutControlItem.Control = this.edtFillColor;
            this.edtFillColorLayoutControlItem.Location = new System.Drawing.Point(116, 17);
            this.edtFillColorLayoutControlItem.Name = "edtFillColorLayoutControlItem";
            this.edtFillColorLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtFillColorLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.edtFillColorLayoutControlItem.Size = new System.Drawing.Size(66, 24);
            this.edtFillColorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtFillColorLayoutControlItem.TextVisible = false;
            // 
            // edtBorderColorLayoutControlItem
            // 
            this.edtBorderColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtBorderColorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtBorderColorLayoutControlItem.Control = this.edtBorderColor;
            this.edtBorderColorLayoutControlItem.Location = new System.Drawing.Point(298, 17);
            this.edtBorderColorLayoutControlItem.Name = "edtBorderColorLayoutControlItem";
            this.edtBorderColorLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 3;
            this.edtBorderColorLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.edtBorderColorLayoutControlItem.Size = new System.Drawing.Size(61, 24);
            this.edtBorderColorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtBorderColorLayoutControlItem.TextVisible = false;
            // 
            // btnNegativeValueAndAxisLayoutControlItem
            // 
            this.btnNegativeValueAndAxisLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.btnNegativeValueAndAxisLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnNegativeValueAndAxisLayoutControlItem.Control = this.btnNegativeValueAndAxis;
            this.btnNegativeValueAndAxisLayoutControlItem.Location = new System.Drawing.Point(0, 187);
            this.btnNegativeValueAndAxisLayoutControlItem.Name = "btnNegativeValueAndAxisLayoutControlItem";
            this.btnNegativeValueAndAxisLayoutControlItem.Size = new System.Drawing.Size(158, 27);
            this.btnNegativeValueAndAxisLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnNegativeValueAndAxisLayoutControlItem.TextVisible = false;
            // 
            // lblBarDirectionLayoutControlItem
            // 
            this.lblBarDirectionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.lblBarDirectionLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblBarDirectionLayoutControlItem.Control = this.lblBarDirection;
            this.lblBarDirectionLayoutControlItem.Location = new System.Drawing.Point(173, 187);
            this.lblBarDirectionLayoutControlItem.Name = "lblBarDirectionLayoutControlItem";
            this.lblBarDirectionLayoutControlItem.Size = new System.Drawing.Size(69, 27);
            this.lblBarDirectionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblBarDirectionLayoutControlItem.TextVisible = false;
            // 
            // drawPanelLayoutControlItem
            // 
            this.drawPanelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.drawPanelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.drawPanelLayoutControlItem.Control = this.drawPanel;
            this.drawPanelLayoutControlItem.Location = new System.Drawing.Point(265, 214);
            this.drawPanelLayoutControlItem.MinSize = new System.Drawing.Size(5, 26);
            this.drawPanelLayoutControlItem.Name = "drawPanelLayoutControlItem";
            this.drawPanelLayoutControlItem.Size = new System.Drawing.Size(94, 26);
            this.drawPanelLayoutControlItem.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.drawPanelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.drawPanelLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 214);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(213, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(158, 187);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(15, 27);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lblPreviewLayoutControlItem
            // 
            this.lblPreviewLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.lblPreviewLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblPreviewLayoutControlItem.Control = this.lblPreview;
            this.lblPreviewLayoutControlItem.Location = new System.Drawing.Point(213, 214);
            this.lblPreviewLayoutControlItem.Name = "lblPreviewLayoutControlItem";
            this.lblPreviewLayoutControlItem.Size = new System.Drawing.Size(52, 26);
            this.lblPreviewLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblPreviewLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 119);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(359, 10);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(0, 41);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(359, 10);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // edtBarDirection
            // 
            resources.ApplyResources(this.edtBarDirection, "edtBarDirection");
            this.edtBarDirection.Name = "edtBarDirection";
            this.edtBarDirection.Properties.AccessibleName = resources.GetString("edtBarDirection.Properties.AccessibleName");
            this.edtBarDirection.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtBarDirection.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtBarDirection.Properties.Buttons"))))});
            this.edtBarDirection.Properties.DropDownRows = 3;
            this.edtBarDirection.Properties.ShowFooter = false;
            this.edtBarDirection.Properties.ShowHeader = false;
            this.edtBarDirection.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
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
            this.edtFormatStyle.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // edtBorder
            // 
            resources.ApplyResources(this.edtBorder, "edtBorder");
            this.edtBorder.Name = "edtBorder";
            this.edtBorder.Properties.AccessibleName = resources.GetString("edtBorder.Properties.AccessibleName");
            this.edtBorder.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtBorder.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtBorder.Properties.Buttons"))))});
            this.edtBorder.Properties.DropDownRows = 2;
            this.edtBorder.Properties.ShowFooter = false;
            this.edtBorder.Properties.ShowHeader = false;
            this.edtBorder.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // edtFill
            // 
            resources.ApplyResources(this.edtFill, "edtFill");
            this.edtFill.Name = "edtFill";
            this.edtFill.Properties.AccessibleName = resources.GetString("edtFill.Properties.AccessibleName");
            this.edtFill.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtFill.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtFill.Properties.Buttons"))))});
            this.edtFill.Properties.DropDownRows = 2;
            this.edtFill.Properties.ShowFooter = false;
            this.edtFill.Properties.ShowHeader = false;
            this.edtFill.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // edtLowBoundValueType
            // 
            resources.ApplyResources(this.edtLowBoundValueType, "edtLowBoundValueType");
            this.edtLowBoundValueType.Name = "edtLowBoundValueType";
            this.edtLowBoundValueType.Properties.AccessibleName = resources.GetString("edtLowBoundValueType.Properties.AccessibleName");
            this.edtLowBoundValueType.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtLowBoundValueType.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtLowBoundValueType.Properties.Buttons"))))});
            this.edtLowBoundValueType.Properties.DropDownRows = 6;
            this.edtLowBoundValueType.Properties.ShowFooter = false;
            this.edtLowBoundValueType.Properties.ShowHeader = false;
            this.edtLowBoundValueType.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // edtHighBoundValueType
            // 
            resources.ApplyResources(this.edtHighBoundValueType, "edtHighBoundValueType");
            this.edtHighBoundValueType.Name = "edtHighBoundValueType";
            this.edtHighBoundValueType.Properties.AccessibleName = resources.GetString("edtHighBoundValueType.Properties.AccessibleName");
            this.edtHighBoundValueType.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtHighBoundValueType.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtHighBoundValueType.Properties.Buttons"))))});
            this.edtHighBoundValueType.Properties.DropDownRows = 6;
            this.edtHighBoundValueType.Properties.ShowFooter = false;
            this.edtHighBoundValueType.Properties.ShowHeader = false;
            this.edtHighBoundValueType.StyleController = this.conditionalFormattingDataBarControlLayoutControl;
            // 
            // edtFormatStyleLayoutControlItem
            // 
            this.edtFormatStyleLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtFormatStyleLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtFormatStyleLayoutControlItem.Control = this.edtFormatStyle;
            this.edtFormatStyleLayoutControlItem.Location = new System.Drawing.Point(68, 17);
            this.edtFormatStyleLayoutControlItem.Name = "edtFormatStyleLayoutControlItem";
            this.edtFormatStyleLayoutControlItem.Size = new System.Drawing.Size(144, 24);
            this.edtFormatStyleLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtFormatStyleLayoutControlItem.TextVisible = false;
            // 
            // edtLowBoundValueTypeLayoutControlItem
            // 
            this.edtLowBoundValueTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtLowBoundValueTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtLowBoundValueTypeLayoutControlItem.Control = this.edtLowBoundValueType;
            this.edtLowBoundValueTypeLayoutControlItem.Location = new System.Drawing.Point(70, 17);
            this.edtLowBoundValueTypeLayoutControlItem.Name = "edtLowBoundValueTypeLayoutControlItem";
            this.edtLowBoundValueTypeLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtLowBoundValueTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.edtLowBoundValueTypeLayoutControlItem.Size = new System.Drawing.Size(144, 25);
            this.edtLowBoundValueTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtLowBoundValueTypeLayoutControlItem.TextVisible = false;
            // 
            // edtHighBoundValueTypeLayoutControlItem
            // 
            this.edtHighBoundValueTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtHighBoundValueTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtHighBoundValueTypeLayoutControlItem.Control = this.edtHighBoundValueType;
            this.edtHighBoundValueTypeLayoutControlItem.Location = new System.Drawing.Point(214, 17);
            this.edtHighBoundValueTypeLayoutControlItem.Name = "edtHighBoundValueTypeLayoutControlItem";
            this.edtHighBoundValueTypeLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.edtHighBoundValueTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.edtHighBoundValueTypeLayoutControlItem.Size = new System.Drawing.Size(145, 25);
            this.edtHighBoundValueTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtHighBoundValueTypeLayoutControlItem.TextVisible = false;
            // 
            // edtFillLayoutControlItem
            // 
            this.edtFillLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtFillLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtFillLayoutControlItem.Control = this.edtFill;
            this.edtFillLayoutControlItem.Location = new System.Drawing.Point(0, 17);
            this.edtFillLayoutControlItem.Name = "edtFillLayoutControlItem";
            this.edtFillLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.edtFillLayoutControlItem.Size = new System.Drawing.Size(116, 24);
            this.edtFillLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtFillLayoutControlItem.TextVisible = false;
            // 
            // edtBorderLayoutControlItem
            // 
            this.edtBorderLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtBorderLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtBorderLayoutControlItem.Control = this.edtBorder;
            this.edtBorderLayoutControlItem.Location = new System.Drawing.Point(182, 17);
            this.edtBorderLayoutControlItem.Name = "edtBorderLayoutControlItem";
            this.edtBorderLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.edtBorderLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.edtBorderLayoutControlItem.Size = new System.Drawing.Size(116, 24);
            this.edtBorderLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtBorderLayoutControlItem.TextVisible = false;
            // 
            // edtBarDirectionLayoutControlItem
            // 
            this.edtBarDirectionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtBarDirectionLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtBarDirectionLayoutControlItem.Control = this.edtBarDirection;
            this.edtBarDirectionLayoutControlItem.Location = new System.Drawing.Point(242, 187);
            this.edtBarDirectionLayoutControlItem.Name = "edtBarDirectionLayoutControlItem";
            this.edtBarDirectionLayoutControlItem.Size = new System.Drawing.Size(117, 27);
            this.edtBarDirectionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtBarDirectionLayoutControlItem.TextVisible = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.conditionalFormattingDataBarControlLayoutControl);
            this.Name = "ConditionalFormattingDataBarControl";
            ((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingDataBarControlLayoutControl)).EndInit();
            this.conditionalFormattingDataBarControlLayoutControl.ResumeLayout(false);
            this.conditionalFormattingDataBarControlLayoutControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.drawPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBorderColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFillColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowBarOnly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowBoundValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighBoundValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatAllCellsBasedOnValuesLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatStyleLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowBarOnlyLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMinimumLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMaximumLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblValueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowBoundValueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighBoundValueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblBarAppearanceLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFillLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFillColorLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblBorderLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblBorderColorLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFillColorLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBorderColorLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNegativeValueAndAxisLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblBarDirectionLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.drawPanelLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPreviewLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBarDirection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFormatStyle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBorder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowBoundValueType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighBoundValueType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFormatStyleLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLowBoundValueTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHighBoundValueTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFillLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBorderLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtBarDirectionLayoutControlItem)).EndInit();
            this.ResumeLayout(false);

		}

        #endregion

        private System.ComponentModel.IContainer components;
        private SpreadsheetLookUpEdit edtFormatStyle;
        private CYMENEX.XtraEditors.LabelControl lblFormatStyle;
        private CYMENEX.XtraEditors.LabelControl lblFormatAllCellsBasedOnValues;
        private CYMENEX.XtraEditors.CheckEdit chkShowBarOnly;
        private CYMENEX.XtraEditors.LabelControl lblMinimum;
        private CYMENEX.XtraEditors.LabelControl lblMaximum;
        private CYMENEX.XtraEditors.LabelControl lblType;
        private SpreadsheetLookUpEdit edtLowBoundValueType;
        private SpreadsheetLookUpEdit edtHighBoundValueType;
        private CYMENEX.XtraEditors.LabelControl lblValue;
        private CYMENEX.XtraEditors.TextEdit edtLowBoundValue;
        private CYMENEX.XtraEditors.TextEdit edtHighBoundValue;
        private CYMENEX.XtraEditors.LabelControl lblBarAppearance;
        private CYMENEX.XtraEditors.LabelControl lblFill;
        private SpreadsheetLookUpEdit edtFill;
        private CYMENEX.XtraEditors.LabelControl lblFillColor;
        private CYMENEX.XtraEditors.ColorPickEdit edtFillColor;
        private CYMENEX.XtraEditors.LabelControl lblBorder;
        private SpreadsheetLookUpEdit edtBorder;
        private CYMENEX.XtraEditors.LabelControl lblBorderColor;
        private CYMENEX.XtraEditors.ColorPickEdit edtBorderColor;
        private CYMENEX.XtraEditors.SimpleButton btnNegativeValueAndAxis;
        private CYMENEX.XtraEditors.LabelControl lblBarDirection;
        private SpreadsheetLookUpEdit edtBarDirection;
        private CYMENEX.XtraEditors.LabelControl lblPreview;
        private CYMENEX.XtraEditors.PanelControl drawPanel;
        private LayoutControl conditionalFormattingDataBarControlLayoutControl;
        private LayoutControlGroup Root;
        private LayoutControlItem lblFormatAllCellsBasedOnValuesLayoutControlItem;
        private LayoutControlItem lblFormatStyleLayoutControlItem;
        private LayoutControlItem edtFormatStyleLayoutControlItem;
        private LayoutControlItem chkShowBarOnlyLayoutControlItem;
        private LayoutControlGroup layoutGroup1;
        private LayoutControlItem lblMinimumLayoutControlItem;
        private LayoutControlItem lblMaximumLayoutControlItem;
        private LayoutControlItem edtLowBoundValueTypeLayoutControlItem;
        private LayoutControlItem edtHighBoundValueTypeLayoutControlItem;
        private LayoutControlItem lblTypeLayoutControlItem;
        private LayoutControlItem lblValueLayoutControlItem;
        private LayoutControlItem edtLowBoundValueLayoutControlItem;
        private LayoutControlItem edtHighBoundValueLayoutControlItem;
        private LayoutControlItem lblBarAppearanceLayoutControlItem;
        private LayoutControlGroup layoutGroup2;
        private LayoutControlItem lblFillLayoutControlItem;
        private LayoutControlItem lblFillColorLayoutControlItem;
        private LayoutControlItem lblBorderLayoutControlItem;
        private LayoutControlItem lblBorderColorLayoutControlItem;
        private LayoutControlItem edtFillLayoutControlItem;
        private LayoutControlItem edtFillColorLayoutControlItem;
        private LayoutControlItem edtBorderLayoutControlItem;
        private LayoutControlItem edtBorderColorLayoutControlItem;
        private LayoutControlItem btnNegativeValueAndAxisLayoutControlItem;
        private LayoutControlItem lblBarDirectionLayoutControlItem;
        private LayoutControlItem edtBarDirectionLayoutControlItem;
        private LayoutControlItem drawPanelLayoutControlItem;
        private LayoutControlItem lblPreviewLayoutControlItem;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem3;
        private EmptySpaceItem emptySpaceItem5;
    }
}
