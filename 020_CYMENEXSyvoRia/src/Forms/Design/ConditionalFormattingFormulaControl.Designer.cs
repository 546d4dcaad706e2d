using System.Windows.Forms;

namespace CYMENEX.SyvoRia.Forms.Design {
    partial class ConditionalFormattingFormulaControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(ConditionalFormattingFormulaControl));
            this.lblFormatValuesWhereFormulaIsTrue = new CYMENEX.XtraEditors.LabelControl();
            this.conditionalFormattingFormulaControlLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblFormatValuesWhereFormulaIsTrueLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtValuesConditionalFormatting = new ReferenceEditControl();
            this.edtValuesConditionalFormattingLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormulaControlLayoutControl)).BeginInit();
            this.conditionalFormattingFormulaControlLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatValuesWhereFormulaIsTrueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormatting.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormattingLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFormatValuesWhereFormulaIsTrue
            // 
            resources.ApplyResources(this.lblFormatValuesWhereFormulaIsTrue, "lblFormatValuesWhereFormulaIsTrue");
            this.lblFormatValuesWhereFormulaIsTrue.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblFormatValuesWhereFormulaIsTrue.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblFormatValuesWhereFormulaIsTrue.Appearance.Font")));
            this.lblFormatValuesWhereFormulaIsTrue.Appearance.Options.UseFont = true;
            this.lblFormatValuesWhereFormulaIsTrue.Name = "lblFormatValuesWhereFormulaIsTrue";
            this.lblFormatValuesWhereFormulaIsTrue.StyleController = this.conditionalFormattingFormulaControlLayoutControl;
            // 
            // conditionalFormattingFormulaControlLayoutControl
            // 
            this.conditionalFormattingFormulaControlLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.conditionalFormattingFormulaControlLayoutControl, "conditionalFormattingFormulaControlLayoutControl");
            this.conditionalFormattingFormulaControlLayoutControl.Controls.Add(this.edtValuesConditionalFormatting);
            this.conditionalFormattingFormulaControlLayoutControl.Controls.Add(this.lblFormatValuesWhereFormulaIsTrue);
            this.conditionalFormattingFormulaControlLayoutControl.Name = "conditionalFormattingFormulaControlLayoutControl";
            this.conditionalFormattingFormulaControlLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1508, 10, 650, 400);
            this.conditionalFormattingFormulaControlLayoutControl.Root = this.Root;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblFormatValuesWhereFormulaIsTrueLayoutControlItem,
            this.edtValuesConditionalFormattingLayoutControlItem});
            this.Root.Name = "Root";
            this.Root.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.Root.Size = new System.Drawing.Size(365, 45);
            this.Root.TextVisible = false;
            // 
            // lblFormatValuesWhereFormulaIsTrueLayoutControlItem
            // 
            this.lblFormatValuesWhereFormulaIsTrueLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblFormatValuesWhereFormulaIsTrueLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Top;
            this.lblFormatValuesWhereFormulaIsTrueLayoutControlItem.Control = this.lblFormatValuesWhereFormulaIsTrue;
            this.lblFormatValuesWhereFormulaIsTrueLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblFormatValuesWhereFormulaIsTrueLayoutControlItem.Name = "lblFormatValuesWhereFormulaIsTrueLayoutControlItem";
            this.lblFormatValuesWhereFormulaIsTrueLayoutControlItem.Size = new System.Drawing.Size(361, 17);
            this.lblFormatValuesWhereFormulaIsTrueLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblFormatValuesWhereFormulaIsTrueLayoutControlItem.TextVisible = false;
            // 
            // edtValuesConditionalFormatting
            // 
            this.edtValuesConditionalFormatting.Activated = false;
            this.edtValuesConditionalFormatting.EditValuePrefix = null;
            this.edtValuesConditionalFormatting.IncludeSheetName = false;
            this.edtValuesConditionalFormatting.InitialSheetIndex = -1;
            resources.ApplyResources(this.edtValuesConditionalFormatting, "edtValuesConditionalFormatting");
            this.edtValuesConditionalFormatting.Name = "edtValuesConditionalFormatting";
            this.edtValuesConditionalFormatting.PositionType = CYMENEX.SyvoRia.Model.ReferenceEditPositionType.DestinationAddress;
            this.edtValuesConditionalFormatting.Properties.AccessibleRole = AccessibleRole.Text;
            this.edtValuesConditionalFormatting.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.edtValuesConditionalFormatting.SpreadsheetControl = null;
            this.edtValuesConditionalFormatting.StyleController = this.conditionalFormattingFormulaControlLayoutControl;
            this.edtValuesConditionalFormatting.SuppressActiveSheetChanging = false;
            // 
            // edtValuesConditionalFormattingLayoutControlItem
            // 
            this.edtValuesConditionalFormattingLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtValuesConditionalFormattingLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Top;
            this.edtValuesConditionalFormattingLayoutControlItem.Control = this.edtValuesConditionalFormatting;
            this.edtValuesConditionalFormattingLayoutControlItem.Location = new System.Drawing.Point(0, 17);
            this.edtValuesConditionalFormattingLayoutControlItem.Name = "edtValuesConditionalFormattingLayoutControlItem";
            this.edtValuesConditionalFormattingLayoutControlItem.Size = new System.Drawing.Size(361, 24);
            this.edtValuesConditionalFormattingLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtValuesConditionalFormattingLayoutControlItem.TextVisible = false;
            // 
            // ConditionalFormattingFormulaControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.conditionalFormattingFormulaControlLayoutControl);
            this.Name = "ConditionalFormattingFormulaControl";
            ((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormulaControlLayoutControl)).EndInit();
            this.conditionalFormattingFormulaControlLayoutControl.ResumeLayout(false);
            this.conditionalFormattingFormulaControlLayoutControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatValuesWhereFormulaIsTrueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormatting.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormattingLayoutControlItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private CYMENEX.XtraLayout.LayoutControl conditionalFormattingFormulaControlLayoutControl;
        private CYMENEX.XtraLayout.LayoutControlGroup Root;
        private CYMENEX.XtraLayout.LayoutControlItem lblFormatValuesWhereFormulaIsTrueLayoutControlItem;
        private CYMENEX.XtraEditors.LabelControl lblFormatValuesWhereFormulaIsTrue;
        private CYMENEX.XtraLayout.LayoutControlItem edtValuesConditionalFormattingLayoutControlItem;
        private ReferenceEditControl edtValuesConditionalFormatting;

        #endregion
    }
}
