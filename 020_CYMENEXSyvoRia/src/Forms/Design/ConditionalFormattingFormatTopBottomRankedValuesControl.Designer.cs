using System.Windows.Forms;

namespace CYMENEX.SyvoRia.Forms.Design
{
    [System.ComponentModel.DXToolboxItemAttribute(false)]
    public class ConditionalFormattingFormatTopBottomRankedValuesControl : XtraEditors.XtraUserControl
    {
        ConditionalFormattingRuleViewModelBase viewModel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private XtraEditors.LabelControl lblFormatValuesRank;
        private XtraEditors.TextEdit edtValue;
        private XtraEditors.CheckEdit chkPercentOfTheSelectedRange;
        private XtraLayout.LayoutControlItem lblFormatValuesRankLayoutControlItem;
        private XtraLayout.LayoutControlItem edtValuesConditionalFormattingLayoutControlItem;
        private XtraLayout.LayoutControlItem edtValueLayoutControlItem;
        private XtraLayout.LayoutControlItem chkPercentOfTheSelectedRangeLayoutControlItem;
        private XtraLayout.LayoutControl conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl;
        private XtraLayout.LayoutControlGroup Root;
        private SpreadsheetLookUpEdit edtValuesConditionalFormatting;

        public ConditionalFormattingFormatTopBottomRankedValuesControl()
        {
            InitializeComponent();
        }

        public void InitializeViewModel(ConditionalFormattingRuleViewModelBase viewModel) {
            Utils.Guard.ArgumentNotNull(viewModel, "viewModel");
            this.viewModel = viewModel;

            SetBindings();
        }
        private void SetBindings() {
            edtValuesConditionalFormatting.Properties.DataSource = viewModel.ConditionalFormattingRankDirectionList;

            edtValuesConditionalFormatting.DataBindings.Add("EditValue", viewModel, "ConditionalFormattingRankDirectionMode", false, DataSourceUpdateMode.OnPropertyChanged);
            edtValue.DataBindings.Add("EditValue", viewModel, "Rank", false, DataSourceUpdateMode.OnPropertyChanged);
            chkPercentOfTheSelectedRange.DataBindings.Add("EditValue", viewModel, "PercentOfSelectedRange", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(ConditionalFormattingFormatTopBottomRankedValuesControl));
            this.lblFormatValuesRank = new XtraEditors.LabelControl();
            this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl = new XtraLayout.LayoutControl();
            this.chkPercentOfTheSelectedRange = new XtraEditors.CheckEdit();
            this.edtValue = new XtraEditors.TextEdit();
            this.Root = new XtraLayout.LayoutControlGroup();
            this.lblFormatValuesRankLayoutControlItem = new XtraLayout.LayoutControlItem();
            this.edtValueLayoutControlItem = new XtraLayout.LayoutControlItem();
            this.chkPercentOfTheSelectedRangeLayoutControlItem = new XtraLayout.LayoutControlItem();
            this.edtValuesConditionalFormatting = new CYMENEX.SyvoRia.Forms.Design.SpreadsheetLookUpEdit();
            this.edtValuesConditionalFormattingLayoutControlItem = new XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl)).BeginInit();
            this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPercentOfTheSelectedRange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatValuesRankLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPercentOfTheSelectedRangeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormatting.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormattingLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFormatValuesRank
            // 
            resources.ApplyResources(this.lblFormatValuesRank, "lblFormatValuesRank");
            this.lblFormatValuesRank.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblFormatValuesRank.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblFormatValuesRank.Appearance.Font")));
            this.lblFormatValuesRank.Appearance.Options.UseFont = true;
            this.lblFormatValuesRank.Name = "lblFormatValuesRank";
            this.lblFormatValuesRank.StyleController = this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl;
            // 
            // conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl
            // 
            this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl, "conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl");
            this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl.Controls.Add(this.chkPercentOfTheSelectedRange);
            this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl.Controls.Add(this.edtValue);
            this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl.Controls.Add(this.edtValuesConditionalFormatting);
            this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl.Controls.Add(this.lblFormatValuesRank);
            this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl.Name = "conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl";
            this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(382, 0, 650, 400);
            this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl.Root = this.Root;
            // 
            // chkPercentOfTheSelectedRange
            // 
            this.chkPercentOfTheSelectedRange.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.chkPercentOfTheSelectedRange, "chkPercentOfTheSelectedRange");
            this.chkPercentOfTheSelectedRange.Name = "chkPercentOfTheSelectedRange";
            this.chkPercentOfTheSelectedRange.Properties.AccessibleName = resources.GetString("chkPercentOfTheSelectedRange.Properties.AccessibleName");
            this.chkPercentOfTheSelectedRange.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.chkPercentOfTheSelectedRange.Properties.Caption = resources.GetString("chkPercentOfTheSelectedRange.Properties.Caption");
            this.chkPercentOfTheSelectedRange.StyleController = this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl;
            // 
            // edtValue
            // 
            resources.ApplyResources(this.edtValue, "edtValue");
            this.edtValue.Name = "edtValue";
            this.edtValue.Properties.AccessibleName = resources.GetString("edtValue.Properties.AccessibleName");
            this.edtValue.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.edtValue.StyleController = this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new XtraLayout.BaseLayoutItem[] {
            this.lblFormatValuesRankLayoutControlItem,
            this.edtValuesConditionalFormattingLayoutControlItem,
            this.edtValueLayoutControlItem,
            this.chkPercentOfTheSelectedRangeLayoutControlItem});
            this.Root.Name = "Root";
            this.Root.Padding = new XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.Root.Size = new System.Drawing.Size(335, 45);
            this.Root.TextVisible = false;
            // 
            // lblFormatValuesRankLayoutControlItem
            // 
            this.lblFormatValuesRankLayoutControlItem.ContentHorzAlignment = Utils.HorzAlignment.Near;
            this.lblFormatValuesRankLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Top;
            this.lblFormatValuesRankLayoutControlItem.Control = this.lblFormatValuesRank;
            this.lblFormatValuesRankLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblFormatValuesRankLayoutControlItem.Name = "lblFormatValuesRankLayoutControlItem";
            this.lblFormatValuesRankLayoutControlItem.Size = new System.Drawing.Size(331, 17);
            this.lblFormatValuesRankLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblFormatValuesRankLayoutControlItem.TextVisible = false;
            // 
            // edtValueLayoutControlItem
            // 
            this.edtValueLayoutControlItem.ContentHorzAlignment = Utils.HorzAlignment.Near;
            this.edtValueLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.edtValueLayoutControlItem.Control = this.edtValue;
            this.edtValueLayoutControlItem.Location = new System.Drawing.Point(83, 17);
            this.edtValueLayoutControlItem.Name = "edtValueLayoutControlItem";
            this.edtValueLayoutControlItem.Size = new System.Drawing.Size(104, 24);
            this.edtValueLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtValueLayoutControlItem.TextVisible = false;
            // 
            // chkPercentOfTheSelectedRangeLayoutControlItem
            // 
            this.chkPercentOfTheSelectedRangeLayoutControlItem.ContentHorzAlignment = Utils.HorzAlignment.Near;
            this.chkPercentOfTheSelectedRangeLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.chkPercentOfTheSelectedRangeLayoutControlItem.Control = this.chkPercentOfTheSelectedRange;
            this.chkPercentOfTheSelectedRangeLayoutControlItem.Location = new System.Drawing.Point(187, 17);
            this.chkPercentOfTheSelectedRangeLayoutControlItem.Name = "chkPercentOfTheSelectedRangeLayoutControlItem";
            this.chkPercentOfTheSelectedRangeLayoutControlItem.Size = new System.Drawing.Size(144, 24);
            this.chkPercentOfTheSelectedRangeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.chkPercentOfTheSelectedRangeLayoutControlItem.TextVisible = false;
            // 
            // edtValuesConditionalFormatting
            // 
            resources.ApplyResources(this.edtValuesConditionalFormatting, "edtValuesConditionalFormatting");
            this.edtValuesConditionalFormatting.Name = "edtValuesConditionalFormatting";
            this.edtValuesConditionalFormatting.Properties.AccessibleName = resources.GetString("edtValuesConditionalFormatting.Properties.AccessibleName");
            this.edtValuesConditionalFormatting.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtValuesConditionalFormatting.Properties.Buttons.AddRange(new XtraEditors.Controls.EditorButton[] {
            new XtraEditors.Controls.EditorButton(((XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtValuesConditionalFormatting.Properties.Buttons"))))});
            this.edtValuesConditionalFormatting.Properties.DropDownRows = 2;
            this.edtValuesConditionalFormatting.Properties.ShowFooter = false;
            this.edtValuesConditionalFormatting.Properties.ShowHeader = false;
            this.edtValuesConditionalFormatting.StyleController = this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl;
            // 
            // edtValuesConditionalFormattingLayoutControlItem
            // 
            this.edtValuesConditionalFormattingLayoutControlItem.ContentHorzAlignment = Utils.HorzAlignment.Near;
            this.edtValuesConditionalFormattingLayoutControlItem.ContentVertAlignment = Utils.VertAlignment.Center;
            this.edtValuesConditionalFormattingLayoutControlItem.Control = this.edtValuesConditionalFormatting;
            this.edtValuesConditionalFormattingLayoutControlItem.Location = new System.Drawing.Point(0, 17);
            this.edtValuesConditionalFormattingLayoutControlItem.Name = "edtValuesConditionalFormattingLayoutControlItem";
            this.edtValuesConditionalFormattingLayoutControlItem.Size = new System.Drawing.Size(83, 24);
            this.edtValuesConditionalFormattingLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtValuesConditionalFormattingLayoutControlItem.TextVisible = false;
            // 
            // ConditionalFormattingFormatTopBottomRankedValuesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl);
            this.Name = "ConditionalFormattingFormatTopBottomRankedValuesControl";
            ((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl)).EndInit();
            this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl.ResumeLayout(false);
            this.conditionalFormattingFormatTopBottomRankedValuesControlLayoutControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPercentOfTheSelectedRange.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatValuesRankLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPercentOfTheSelectedRangeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormatting.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormattingLayoutControlItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
