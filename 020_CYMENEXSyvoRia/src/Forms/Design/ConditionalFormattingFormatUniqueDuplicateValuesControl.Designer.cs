namespace CYMENEX.SyvoRia.Forms.Design {
    partial class ConditionalFormattingFormatUniqueDuplicateValuesControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(ConditionalFormattingFormatUniqueDuplicateValuesControl));
            this.lblFormatAll = new CYMENEX.XtraEditors.LabelControl();
            this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.lblValuesSelectedRange = new CYMENEX.XtraEditors.LabelControl();
            this.edtValuesConditionalFormatting = new CYMENEX.SyvoRia.Forms.Design.SpreadsheetLookUpEdit();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblFormatAllLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtValuesConditionalFormattingLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl)).BeginInit();
            this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatAllLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormatting.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormattingLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFormatAll
            // 
            resources.ApplyResources(this.lblFormatAll, "lblFormatAll");
            this.lblFormatAll.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblFormatAll.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblFormatAll.Appearance.Font")));
            this.lblFormatAll.Appearance.Options.UseFont = true;
            this.lblFormatAll.Name = "lblFormatAll";
            this.lblFormatAll.StyleController = this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl;
            // 
            // conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl
            // 
            this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl, "conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl");
            this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl.Controls.Add(this.lblValuesSelectedRange);
            this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl.Controls.Add(this.edtValuesConditionalFormatting);
            this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl.Controls.Add(this.lblFormatAll);
            this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl.Name = "conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl";
            this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1040, 18, 650, 400);
            this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl.Root = this.Root;
            // 
            // lblValuesSelectedRange
            // 
            resources.ApplyResources(this.lblValuesSelectedRange, "lblValuesSelectedRange");
            this.lblValuesSelectedRange.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblValuesSelectedRange.Appearance.Options.UseFont = true;
            this.lblValuesSelectedRange.Name = "lblValuesSelectedRange";
            this.lblValuesSelectedRange.StyleController = this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl;
            // 
            // edtValuesConditionalFormatting
            // 
            resources.ApplyResources(this.edtValuesConditionalFormatting, "edtValuesConditionalFormatting");
            this.edtValuesConditionalFormatting.Name = "edtValuesConditionalFormatting";
            this.edtValuesConditionalFormatting.Properties.AccessibleName = resources.GetString("edtValuesConditionalFormatting.Properties.AccessibleName");
            this.edtValuesConditionalFormatting.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtValuesConditionalFormatting.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtValuesConditionalFormatting.Properties.Buttons"))))});
            this.edtValuesConditionalFormatting.Properties.DropDownRows = 2;
            this.edtValuesConditionalFormatting.Properties.ShowFooter = false;
            this.edtValuesConditionalFormatting.Properties.ShowHeader = false;
            this.edtValuesConditionalFormatting.StyleController = this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblFormatAllLayoutControlItem,
            this.edtValuesConditionalFormattingLayoutControlItem,
            this.layoutControlItem3});
            this.Root.Name = "Root";
            this.Root.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.Root.Size = new System.Drawing.Size(240, 45);
            this.Root.TextVisible = false;
            // 
            // lblFormatAllLayoutControlItem
            // 
            this.lblFormatAllLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblFormatAllLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Top;
            this.lblFormatAllLayoutControlItem.Control = this.lblFormatAll;
            this.lblFormatAllLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblFormatAllLayoutControlItem.Name = "lblFormatAllLayoutControlItem";
            this.lblFormatAllLayoutControlItem.Size = new System.Drawing.Size(236, 17);
            this.lblFormatAllLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblFormatAllLayoutControlItem.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.layoutControlItem3.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.layoutControlItem3.Control = this.lblValuesSelectedRange;
            this.layoutControlItem3.Location = new System.Drawing.Point(97, 17);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(139, 24);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // edtValuesConditionalFormattingLayoutControlItem
            // 
            this.edtValuesConditionalFormattingLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtValuesConditionalFormattingLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtValuesConditionalFormattingLayoutControlItem.Control = this.edtValuesConditionalFormatting;
            this.edtValuesConditionalFormattingLayoutControlItem.Location = new System.Drawing.Point(0, 17);
            this.edtValuesConditionalFormattingLayoutControlItem.Name = "edtValuesConditionalFormattingLayoutControlItem";
            this.edtValuesConditionalFormattingLayoutControlItem.Size = new System.Drawing.Size(97, 24);
            this.edtValuesConditionalFormattingLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtValuesConditionalFormattingLayoutControlItem.TextVisible = false;
            // 
            // ConditionalFormattingFormatUniqueDuplicateValuesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl);
            this.Name = "ConditionalFormattingFormatUniqueDuplicateValuesControl";
            ((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl)).EndInit();
            this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl.ResumeLayout(false);
            this.conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatAllLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormatting.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormattingLayoutControlItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        SpreadsheetLookUpEdit edtValuesConditionalFormatting;
        CYMENEX.XtraEditors.LabelControl lblFormatAll;
        CYMENEX.XtraEditors.LabelControl lblValuesSelectedRange;
        CYMENEX.XtraLayout.LayoutControl conditionalFormattingFormatUniqueDuplicateValuesControlLayoutControl;
        CYMENEX.XtraLayout.LayoutControlGroup Root;
        CYMENEX.XtraLayout.LayoutControlItem lblFormatAllLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem edtValuesConditionalFormattingLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem3;
    }
}
