namespace CYMENEX.SyvoRia.Forms.Design {
    partial class ConditionalFormattingFormatValuesAboveBelowAverageControl {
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
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(ConditionalFormattingFormatValuesAboveBelowAverageControl));
            this.lblFormatValuesThatAre = new CYMENEX.XtraEditors.LabelControl();
            this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.lblAverageForSelectedRange = new CYMENEX.XtraEditors.LabelControl();
            this.edtValuesConditionalFormatting = new CYMENEX.SyvoRia.Forms.Design.SpreadsheetLookUpEdit();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblFormatValuesThatAreLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblAverageForSelectedRangeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtValuesConditionalFormattingLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl)).BeginInit();
            this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatValuesThatAreLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAverageForSelectedRangeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormatting.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormattingLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFormatValuesThatAre
            // 
            resources.ApplyResources(this.lblFormatValuesThatAre, "lblFormatValuesThatAre");
            this.lblFormatValuesThatAre.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblFormatValuesThatAre.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblFormatValuesThatAre.Appearance.Font")));
            this.lblFormatValuesThatAre.Appearance.Options.UseFont = true;
            this.lblFormatValuesThatAre.Name = "lblFormatValuesThatAre";
            this.lblFormatValuesThatAre.StyleController = this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl;
            // 
            // conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl
            // 
            this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl, "conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl");
            this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl.Controls.Add(this.lblAverageForSelectedRange);
            this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl.Controls.Add(this.edtValuesConditionalFormatting);
            this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl.Controls.Add(this.lblFormatValuesThatAre);
            this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl.Name = "conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl";
            this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1241, 10, 650, 400);
            this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl.Root = this.Root;
            // 
            // lblAverageForSelectedRange
            // 
            resources.ApplyResources(this.lblAverageForSelectedRange, "lblAverageForSelectedRange");
            this.lblAverageForSelectedRange.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblAverageForSelectedRange.Appearance.Options.UseFont = true;
            this.lblAverageForSelectedRange.Name = "lblAverageForSelectedRange";
            this.lblAverageForSelectedRange.StyleController = this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl;
            // 
            // edtValuesConditionalFormatting
            // 
            resources.ApplyResources(this.edtValuesConditionalFormatting, "edtValuesConditionalFormatting");
            this.edtValuesConditionalFormatting.Name = "edtValuesConditionalFormatting";
            this.edtValuesConditionalFormatting.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtValuesConditionalFormatting.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtValuesConditionalFormatting.Properties.Buttons"))))});
            this.edtValuesConditionalFormatting.Properties.DropDownRows = 10;
            this.edtValuesConditionalFormatting.Properties.ShowFooter = false;
            this.edtValuesConditionalFormatting.Properties.ShowHeader = false;
            this.edtValuesConditionalFormatting.StyleController = this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblFormatValuesThatAreLayoutControlItem,
            this.edtValuesConditionalFormattingLayoutControlItem,
            this.lblAverageForSelectedRangeLayoutControlItem});
            this.Root.Name = "Root";
            this.Root.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.Root.Size = new System.Drawing.Size(302, 45);
            this.Root.TextVisible = false;
            // 
            // lblFormatValuesThatAreLayoutControlItem
            // 
            this.lblFormatValuesThatAreLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblFormatValuesThatAreLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Top;
            this.lblFormatValuesThatAreLayoutControlItem.Control = this.lblFormatValuesThatAre;
            this.lblFormatValuesThatAreLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblFormatValuesThatAreLayoutControlItem.Name = "lblFormatValuesThatAreLayoutControlItem";
            this.lblFormatValuesThatAreLayoutControlItem.Size = new System.Drawing.Size(298, 17);
            this.lblFormatValuesThatAreLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblFormatValuesThatAreLayoutControlItem.TextVisible = false;
            // 
            // lblAverageForSelectedRangeLayoutControlItem
            // 
            this.lblAverageForSelectedRangeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblAverageForSelectedRangeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblAverageForSelectedRangeLayoutControlItem.Control = this.lblAverageForSelectedRange;
            this.lblAverageForSelectedRangeLayoutControlItem.Location = new System.Drawing.Point(125, 17);
            this.lblAverageForSelectedRangeLayoutControlItem.Name = "lblAverageForSelectedRangeLayoutControlItem";
            this.lblAverageForSelectedRangeLayoutControlItem.Size = new System.Drawing.Size(173, 24);
            this.lblAverageForSelectedRangeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblAverageForSelectedRangeLayoutControlItem.TextVisible = false;
            // 
            // edtValuesConditionalFormattingLayoutControlItem
            // 
            this.edtValuesConditionalFormattingLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtValuesConditionalFormattingLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtValuesConditionalFormattingLayoutControlItem.Control = this.edtValuesConditionalFormatting;
            this.edtValuesConditionalFormattingLayoutControlItem.Location = new System.Drawing.Point(0, 17);
            this.edtValuesConditionalFormattingLayoutControlItem.Name = "edtValuesConditionalFormattingLayoutControlItem";
            this.edtValuesConditionalFormattingLayoutControlItem.Size = new System.Drawing.Size(125, 24);
            this.edtValuesConditionalFormattingLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtValuesConditionalFormattingLayoutControlItem.TextVisible = false;
            // 
            // ConditionalFormattingFormatValuesAboveBelowAverageControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl);
            this.Name = "ConditionalFormattingFormatValuesAboveBelowAverageControl";
            ((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl)).EndInit();
            this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl.ResumeLayout(false);
            this.conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFormatValuesThatAreLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAverageForSelectedRangeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormatting.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValuesConditionalFormattingLayoutControlItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        SpreadsheetLookUpEdit edtValuesConditionalFormatting;
        CYMENEX.XtraEditors.LabelControl lblFormatValuesThatAre;
        CYMENEX.XtraEditors.LabelControl lblAverageForSelectedRange;
        CYMENEX.XtraLayout.LayoutControl conditionalFormattingFormatValuesAboveBelowAverageControlLayoutControl;
        CYMENEX.XtraLayout.LayoutControlGroup Root;
        CYMENEX.XtraLayout.LayoutControlItem lblFormatValuesThatAreLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem edtValuesConditionalFormattingLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem lblAverageForSelectedRangeLayoutControlItem;
    }
}
