using System;

namespace CYMENEX.DataAccess.UI.Native.ParametersGrid {
    [System.ComponentModel.ToolboxItem(false)]
    public class ParametersGridControlWithNavigator : CYMENEX.XtraEditors.XtraUserControl {
        private System.ComponentModel.IContainer components = null;

        private CYMENEX.Utils.Layout.TablePanel tablePanel;
        private ParametersGridControl ParametersGridControl;
        private CYMENEX.XtraEditors.SimpleButton moveUpBtn;
        private CYMENEX.XtraEditors.SimpleButton moveDownBtn;
        private CYMENEX.XtraEditors.LabelControl labelSeparator;
        private CYMENEX.XtraEditors.SimpleButton addBtn;
        private CYMENEX.XtraEditors.SimpleButton removeBtn;
        public CYMENEX.XtraEditors.LabelControl CaptionLabel;

        [System.ComponentModel.DefaultValue(CYMENEX.XtraEditors.Controls.BorderStyles.Default)]
        public CYMENEX.XtraEditors.Controls.BorderStyles ParametersGridBorderStyle {
            get { return ParametersGridControl.BorderStyle; }
            set { ParametersGridControl.BorderStyle = value; }
        }
        [System.ComponentModel.DefaultValue(false)]
        public string ParameterNameValidationRule {
            get { return ParametersGridControl.ParameterNameValidationRule; }
            set { ParametersGridControl.ParameterNameValidationRule = value; }
        }
        
        [System.ComponentModel.Browsable(false)]
        public string NameColumnCaption {
            get { return ParametersGridControl.NameColumnCaption; }
            set { ParametersGridControl.NameColumnCaption = value; }
        }
        [System.ComponentModel.Browsable(false)]
        public string ValueColumnCaption {
            get { return ParametersGridControl.ValueColumnCaption; }
            set { ParametersGridControl.ValueColumnCaption = value; }
        }

        CYMENEX.XtraGrid.Views.Grid.GridView GridView {
            get {
                return (CYMENEX.XtraGrid.Views.Grid.GridView)ParametersGridControl.GridControl.MainView;
            }
        }

        private bool IsMoveUpEnabled {
            get { return !GridView.IsFirstRow; }
        }
        private bool IsMoveDownEnabled {
            get { return !GridView.IsLastRow; }
        }
        private bool IsAddEnabled {
            get { return true; }
        }
        private bool IsRemoveEnabled {
            get { return GridView.RowCount > 0; }
        }

        public ParametersGridControlWithNavigator() {
            InitializeComponent();
            GridView.FocusedRowChanged += GridView_FocusedRowChanged;
            RefreshUI();
        }

        public void InitializeLogic(Wizard.Services.IRepositoryItemsProvider repositoryItemsProvider, bool strictUi = false) {
            ParametersGridControl.InitializeLogic(repositoryItemsProvider, strictUi);
        }
        public void Initialize(CYMENEX.DataAccess.Native.ParametersGrid.ParametersGridViewModel viewModel, IServiceProvider serviceProvider,
            CYMENEX.DataAccess.Wizard.Services.IParameterService parameterService, bool legacyExpressionEditor) {
            ParametersGridControl.Initialize(viewModel, serviceProvider, parameterService, legacyExpressionEditor);
        }

        private void GridView_FocusedRowChanged(object sender, CYMENEX.XtraGrid.Views.Base.FocusedRowChangedEventArgs e) {
            RefreshUI();
        }

        private void moveUpBtn_Click(object sender, EventArgs e) {
            int modelRowIndex = GridView.ViewRowHandleToDataSourceIndex(GridView.FocusedRowHandle);
            ParametersGridControl.MoveUp(modelRowIndex);
            RefreshUI();
        }

        private void moveDownBtn_Click(object sender, EventArgs e) {
            int modelRowIndex = GridView.ViewRowHandleToDataSourceIndex(GridView.FocusedRowHandle);
            ParametersGridControl.MoveDown(modelRowIndex);
            RefreshUI();
        }

        private void addBtn_Click(object sender, EventArgs e) {
            ParametersGridControl.ClickAdd();
            RefreshUI();
        }
        private void removeBtn_Click(object sender, EventArgs e) {
            ParametersGridControl.ClickRemove();
            RefreshUI();
        }

        void RefreshUI() {
            moveUpBtn.Enabled = IsMoveUpEnabled;
            moveDownBtn.Enabled = IsMoveDownEnabled;
            addBtn.Enabled = IsAddEnabled;
            removeBtn.Enabled = IsRemoveEnabled;
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(ParametersGridControlWithNavigator));
            this.tablePanel = new CYMENEX.Utils.Layout.TablePanel();
            this.CaptionLabel = new CYMENEX.XtraEditors.LabelControl();
            this.removeBtn = new CYMENEX.XtraEditors.SimpleButton();
            this.addBtn = new CYMENEX.XtraEditors.SimpleButton();
            this.labelSeparator = new CYMENEX.XtraEditors.LabelControl();
            this.moveDownBtn = new CYMENEX.XtraEditors.SimpleButton();
            this.moveUpBtn = new CYMENEX.XtraEditors.SimpleButton();
            this.ParametersGridControl = new ParametersGridControl();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel)).BeginInit();
            this.tablePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tablePanel
            // 
            this.tablePanel.Columns.AddRange(new CYMENEX.Utils.Layout.TablePanelColumn[] {
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.AutoSize, 100F),
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 50F),
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 50F),
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 13F),
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 50F),
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 50F)});
            this.tablePanel.Controls.Add(this.CaptionLabel);
            this.tablePanel.Controls.Add(this.removeBtn);
            this.tablePanel.Controls.Add(this.addBtn);
            this.tablePanel.Controls.Add(this.labelSeparator);
            this.tablePanel.Controls.Add(this.moveDownBtn);
            this.tablePanel.Controls.Add(this.moveUpBtn);
            this.tablePanel.Controls.Add(this.ParametersGridControl);
            this.tablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanel.Location = new System.Drawing.Point(0, 0);
            this.tablePanel.Name = "tablePanel";
            this.tablePanel.Rows.AddRange(new CYMENEX.Utils.Layout.TablePanelRow[] {
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 26F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.AutoSize, 26F)});
            this.tablePanel.Size = new System.Drawing.Size(402, 318);
            this.tablePanel.TabIndex = 0;
            // 
            // CaptionLabel
            // 
            this.CaptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.CaptionLabel.Appearance.Options.UseFont = true;
            this.tablePanel.SetColumn(this.CaptionLabel, 0);
            this.CaptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CaptionLabel.Location = new System.Drawing.Point(3, 3);
            this.CaptionLabel.Name = "CaptionLabel";
            this.CaptionLabel.Padding = new System.Windows.Forms.Padding(0, 1, 5, 1);
            this.tablePanel.SetRow(this.CaptionLabel, 0);
            this.CaptionLabel.Size = new System.Drawing.Size(280, 20);
            this.CaptionLabel.TabIndex = 6;
            this.CaptionLabel.Text = "Caption";
            // 
            // removeBtn
            // 
            this.removeBtn.AllowFocus = false;
            this.tablePanel.SetColumn(this.removeBtn, 5);
            this.removeBtn.ImageOptions.SvgImage = ((CYMENEX.Utils.Svg.SvgImage)(resources.GetObject("removeBtn.ImageOptions.SvgImage")));
            this.removeBtn.Location = new System.Drawing.Point(379, 2);
            this.removeBtn.Margin = new System.Windows.Forms.Padding(2, 2, 1, 2);
            this.removeBtn.Name = "removeBtn";
            this.removeBtn.PaintStyle = CYMENEX.XtraEditors.Controls.PaintStyles.Light;
            this.tablePanel.SetRow(this.removeBtn, 0);
            this.removeBtn.Size = new System.Drawing.Size(22, 22);
            this.removeBtn.TabIndex = 5;
            this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
            // 
            // addBtn
            // 
            this.addBtn.AllowFocus = false;
            this.tablePanel.SetColumn(this.addBtn, 4);
            this.addBtn.ImageOptions.SvgImage = ((CYMENEX.Utils.Svg.SvgImage)(resources.GetObject("addBtn.ImageOptions.SvgImage")));
            this.addBtn.Location = new System.Drawing.Point(353, 2);
            this.addBtn.Margin = new System.Windows.Forms.Padding(2);
            this.addBtn.Name = "addBtn";
            this.addBtn.PaintStyle = CYMENEX.XtraEditors.Controls.PaintStyles.Light;
            this.tablePanel.SetRow(this.addBtn, 0);
            this.addBtn.Size = new System.Drawing.Size(22, 22);
            this.addBtn.TabIndex = 4;
            this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
            // 
            // labelSeparator
            // 
            this.labelSeparator.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.tablePanel.SetColumn(this.labelSeparator, 3);
            this.labelSeparator.LineOrientation = CYMENEX.XtraEditors.LabelLineOrientation.Vertical;
            this.labelSeparator.LineVisible = true;
            this.labelSeparator.Location = new System.Drawing.Point(340, 2);
            this.labelSeparator.Margin = new System.Windows.Forms.Padding(2);
            this.labelSeparator.Name = "labelSeparator";
            this.tablePanel.SetRow(this.labelSeparator, 0);
            this.labelSeparator.Size = new System.Drawing.Size(9, 22);
            this.labelSeparator.TabIndex = 3;
            // 
            // moveDownBtn
            // 
            this.moveDownBtn.AllowFocus = false;
            this.tablePanel.SetColumn(this.moveDownBtn, 2);
            this.moveDownBtn.ImageOptions.SvgImage = ((CYMENEX.Utils.Svg.SvgImage)(resources.GetObject("moveDownBtn.ImageOptions.SvgImage")));
            this.moveDownBtn.Location = new System.Drawing.Point(314, 2);
            this.moveDownBtn.Margin = new System.Windows.Forms.Padding(2);
            this.moveDownBtn.Name = "moveDownBtn";
            this.moveDownBtn.PaintStyle = CYMENEX.XtraEditors.Controls.PaintStyles.Light;
            this.tablePanel.SetRow(this.moveDownBtn, 0);
            this.moveDownBtn.Size = new System.Drawing.Size(22, 22);
            this.moveDownBtn.TabIndex = 2;
            this.moveDownBtn.Click += new System.EventHandler(this.moveDownBtn_Click);
            // 
            // moveUpBtn
            // 
            this.moveUpBtn.AllowFocus = false;
            this.moveUpBtn.ImageOptions.Location = CYMENEX.XtraEditors.ImageLocation.MiddleLeft;
            this.moveUpBtn.ImageOptions.SvgImage = ((CYMENEX.Utils.Svg.SvgImage)(resources.GetObject("moveUpBtn.ImageOptions.SvgImage")));
            this.moveUpBtn.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.tablePanel.SetColumn(this.moveUpBtn, 1);
            this.moveUpBtn.Location = new System.Drawing.Point(288, 2);
            this.moveUpBtn.Margin = new System.Windows.Forms.Padding(2);
            this.moveUpBtn.Name = "moveUpBtn";
            this.moveUpBtn.PaintStyle = CYMENEX.XtraEditors.Controls.PaintStyles.Light;
            this.tablePanel.SetRow(this.moveUpBtn, 0);
            this.moveUpBtn.Size = new System.Drawing.Size(22, 22);
            this.moveUpBtn.TabIndex = 1;
            this.moveUpBtn.Click += new System.EventHandler(this.moveUpBtn_Click);
            // 
            // ParametersGridControl
            // 
            this.tablePanel.SetColumn(this.ParametersGridControl, 0);
            this.tablePanel.SetColumnSpan(this.ParametersGridControl, 6);
            this.ParametersGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ParametersGridControl.Location = new System.Drawing.Point(1, 27);
            this.ParametersGridControl.Margin = new System.Windows.Forms.Padding(1);
            this.ParametersGridControl.Name = "ParametersGridControl";
            this.ParametersGridControl.NameColumnCaption = "Name";
            this.ParametersGridControl.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.tablePanel.SetRow(this.ParametersGridControl, 1);
            this.ParametersGridControl.Size = new System.Drawing.Size(400, 290);
            this.ParametersGridControl.TabIndex = 0;
            this.ParametersGridControl.ValueColumnCaption = "Value";
            // 
            // ParametersGridControlWithNavigator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tablePanel);
            this.Name = "ParametersGridControlWithNavigator";
            this.Size = new System.Drawing.Size(402, 318);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel)).EndInit();
            this.tablePanel.ResumeLayout(false);
            this.tablePanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
