using System.ComponentModel;
using CYMENEX.Utils.Localization;
using CYMENEX.SyvoRia.Forms.Design;
using CYMENEX.XtraEditors;

namespace CYMENEX.SyvoRia.Forms
{
    partial class ConditionalFormattingDateOccurringRuleForm
    {

        private IContainer components = null;
        private SpreadsheetLookUpEdit edtComparer;
        private SimpleButton btnCancel;
        private SimpleButton btnOk;
        private ComboBoxEdit cbFormat;
        private LabelControl lblWith;
        private LabelControl lblHeader;
        private CYMENEX.XtraLayout.LayoutControl conditionalFormattingDateOccurringRuleFormLayoutControl;
        private CYMENEX.XtraLayout.LayoutControlGroup Root;
        private CYMENEX.XtraLayout.LayoutControlItem lblHeaderLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem edtComparerLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem lblWithLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem cbFormatLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
        private CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
        private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(ConditionalFormattingDateOccurringRuleForm));
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.conditionalFormattingDateOccurringRuleFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.edtComparer = new CYMENEX.SyvoRia.Forms.Design.SpreadsheetLookUpEdit();
            this.cbFormat = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.lblWith = new CYMENEX.XtraEditors.LabelControl();
            this.lblHeader = new CYMENEX.XtraEditors.LabelControl();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblHeaderLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtComparerLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblWithLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.cbFormatLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingDateOccurringRuleFormLayoutControl)).BeginInit();
            this.conditionalFormattingDateOccurringRuleFormLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtComparer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblHeaderLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtComparerLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblWithLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFormatLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.conditionalFormattingDateOccurringRuleFormLayoutControl;
            // 
            // conditionalFormattingDateOccurringRuleFormLayoutControl
            // 
            this.conditionalFormattingDateOccurringRuleFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.conditionalFormattingDateOccurringRuleFormLayoutControl, "conditionalFormattingDateOccurringRuleFormLayoutControl");
            this.conditionalFormattingDateOccurringRuleFormLayoutControl.Controls.Add(this.btnCancel);
            this.conditionalFormattingDateOccurringRuleFormLayoutControl.Controls.Add(this.btnOk);
            this.conditionalFormattingDateOccurringRuleFormLayoutControl.Controls.Add(this.edtComparer);
            this.conditionalFormattingDateOccurringRuleFormLayoutControl.Controls.Add(this.cbFormat);
            this.conditionalFormattingDateOccurringRuleFormLayoutControl.Controls.Add(this.lblWith);
            this.conditionalFormattingDateOccurringRuleFormLayoutControl.Controls.Add(this.lblHeader);
            this.conditionalFormattingDateOccurringRuleFormLayoutControl.Name = "conditionalFormattingDateOccurringRuleFormLayoutControl";
            this.conditionalFormattingDateOccurringRuleFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(2379, 195, 650, 400));
            this.conditionalFormattingDateOccurringRuleFormLayoutControl.Root = this.Root;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.conditionalFormattingDateOccurringRuleFormLayoutControl;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // edtComparer
            // 
            resources.ApplyResources(this.edtComparer, "edtComparer");
            this.edtComparer.Name = "edtComparer";
            this.edtComparer.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtComparer.Properties.Buttons"))))});
            this.edtComparer.Properties.NullText = resources.GetString("edtComparer.Properties.NullText");
            this.edtComparer.Properties.ShowFooter = false;
            this.edtComparer.Properties.ShowHeader = false;
            this.edtComparer.StyleController = this.conditionalFormattingDateOccurringRuleFormLayoutControl;
            // 
            // cbFormat
            // 
            resources.ApplyResources(this.cbFormat, "cbFormat");
            this.cbFormat.Name = "cbFormat";
            this.cbFormat.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbFormat.Properties.Buttons"))))});
            this.cbFormat.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cbFormat.StyleController = this.conditionalFormattingDateOccurringRuleFormLayoutControl;
            // 
            // lblWith
            // 
            resources.ApplyResources(this.lblWith, "lblWith");
            this.lblWith.Name = "lblWith";
            this.lblWith.StyleController = this.conditionalFormattingDateOccurringRuleFormLayoutControl;
            // 
            // lblHeader
            // 
            this.lblHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblHeader.Appearance.Font")));
            this.lblHeader.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.StyleController = this.conditionalFormattingDateOccurringRuleFormLayoutControl;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblHeaderLayoutControlItem,
            this.edtComparerLayoutControlItem,
            this.lblWithLayoutControlItem,
            this.cbFormatLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(352, 88);
            this.Root.TextVisible = false;
            // 
            // lblHeaderLayoutControlItem
            // 
            this.lblHeaderLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblHeaderLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblHeaderLayoutControlItem.Control = this.lblHeader;
            resources.ApplyResources(this.lblHeaderLayoutControlItem, "lblHeaderLayoutControlItem");
            this.lblHeaderLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblHeaderLayoutControlItem.Name = "lblHeaderLayoutControlItem";
            this.lblHeaderLayoutControlItem.Size = new System.Drawing.Size(332, 17);
            this.lblHeaderLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblHeaderLayoutControlItem.TextVisible = false;
            // 
            // edtComparerLayoutControlItem
            // 
            this.edtComparerLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtComparerLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtComparerLayoutControlItem.Control = this.edtComparer;
            this.edtComparerLayoutControlItem.Location = new System.Drawing.Point(0, 17);
            this.edtComparerLayoutControlItem.Name = "edtComparerLayoutControlItem";
            this.edtComparerLayoutControlItem.Size = new System.Drawing.Size(119, 24);
            this.edtComparerLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtComparerLayoutControlItem.TextVisible = false;
            // 
            // lblWithLayoutControlItem
            // 
            this.lblWithLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblWithLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblWithLayoutControlItem.Control = this.lblWith;
            this.lblWithLayoutControlItem.Location = new System.Drawing.Point(119, 17);
            this.lblWithLayoutControlItem.Name = "lblWithLayoutControlItem";
            this.lblWithLayoutControlItem.Size = new System.Drawing.Size(24, 24);
            this.lblWithLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblWithLayoutControlItem.TextVisible = false;
            // 
            // cbFormatLayoutControlItem
            // 
            this.cbFormatLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.cbFormatLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.cbFormatLayoutControlItem.Control = this.cbFormat;
            this.cbFormatLayoutControlItem.Location = new System.Drawing.Point(143, 17);
            this.cbFormatLayoutControlItem.Name = "cbFormatLayoutControlItem";
            this.cbFormatLayoutControlItem.Size = new System.Drawing.Size(189, 24);
            this.cbFormatLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.cbFormatLayoutControlItem.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(174, 41);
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
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(253, 41);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 41);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(174, 27);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ConditionalFormattingDateOccurringRuleForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.conditionalFormattingDateOccurringRuleFormLayoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConditionalFormattingDateOccurringRuleForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingDateOccurringRuleFormLayoutControl)).EndInit();
            this.conditionalFormattingDateOccurringRuleFormLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtComparer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblHeaderLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtComparerLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblWithLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFormatLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
