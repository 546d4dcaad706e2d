namespace CYMENEX.SyvoRia.Forms {
    #region #defaultcolumnwidthform
    partial class DefaultColumnWidthForm {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        System.ComponentModel.IContainer components = null;
        CYMENEX.XtraEditors.SimpleButton btnCancel;
        CYMENEX.XtraEditors.SimpleButton btnOk;
        CYMENEX.XtraEditors.LabelControl lblValue;
        CYMENEX.XtraEditors.TextEdit edtValue;
        CYMENEX.XtraLayout.LayoutControl defaultColumnWidthFormLayoutControl;
        CYMENEX.XtraLayout.LayoutControlGroup Root;
        CYMENEX.XtraLayout.LayoutControlItem lblValueLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem edtValueLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(DefaultColumnWidthForm));
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.defaultColumnWidthFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.edtValue = new CYMENEX.XtraEditors.TextEdit();
            this.lblValue = new CYMENEX.XtraEditors.LabelControl();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblValueLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtValueLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
           ((System.ComponentModel.ISupportInitialize)(this.defaultColumnWidthFormLayoutControl)).BeginInit();
            this.defaultColumnWidthFormLayoutControl.SuspendLayout();
           ((System.ComponentModel.ISupportInitialize)(this.edtValue.Properties)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.lblValueLayoutControlItem)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.edtValueLayoutControlItem)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.defaultColumnWidthFormLayoutControl;
            // 
            // defaultColumnWidthFormLayoutControl
            // 
            this.defaultColumnWidthFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.defaultColumnWidthFormLayoutControl, "defaultColumnWidthFormLayoutControl");
            this.defaultColumnWidthFormLayoutControl.Controls.Add(this.btnCancel);
            this.defaultColumnWidthFormLayoutControl.Controls.Add(this.btnOk);
            this.defaultColumnWidthFormLayoutControl.Controls.Add(this.edtValue);
            this.defaultColumnWidthFormLayoutControl.Controls.Add(this.lblValue);
            this.defaultColumnWidthFormLayoutControl.Name = "defaultColumnWidthFormLayoutControl";
            this.defaultColumnWidthFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2380, 186, 650, 400);
            this.defaultColumnWidthFormLayoutControl.Root = this.Root;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.defaultColumnWidthFormLayoutControl;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // edtValue
            // 
            resources.ApplyResources(this.edtValue, "edtValue");
            this.edtValue.Name = "edtValue";
            this.edtValue.Properties.Mask.EditMask = ((string)(resources.GetObject("edtValue.Properties.Mask.EditMask")));
            this.edtValue.Properties.Mask.MaskType = ((CYMENEX.XtraEditors.Mask.MaskType)(resources.GetObject("edtValue.Properties.Mask.MaskType")));
            this.edtValue.Properties.MaxLength = 31;
            this.edtValue.StyleController = this.defaultColumnWidthFormLayoutControl;
            // 
            // lblValue
            // 
            resources.ApplyResources(this.lblValue, "lblValue");
            this.lblValue.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblValue.Name = "lblValue";
            this.lblValue.StyleController = this.defaultColumnWidthFormLayoutControl;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblValueLayoutControlItem,
            this.edtValueLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(226, 71);
            this.Root.TextVisible = false;
            // 
            // lblValueLayoutControlItem
            // 
            this.lblValueLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblValueLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblValueLayoutControlItem.Control = this.lblValue;
            this.lblValueLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblValueLayoutControlItem.Name = "lblValueLayoutControlItem";
            this.lblValueLayoutControlItem.Size = new System.Drawing.Size(117, 24);
            this.lblValueLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblValueLayoutControlItem.TextVisible = false;
            // 
            // edtValueLayoutControlItem
            // 
            this.edtValueLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtValueLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtValueLayoutControlItem.Control = this.edtValue;
            this.edtValueLayoutControlItem.Location = new System.Drawing.Point(117, 0);
            this.edtValueLayoutControlItem.Name = "edtValueLayoutControlItem";
            this.edtValueLayoutControlItem.Size = new System.Drawing.Size(89, 24);
            this.edtValueLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtValueLayoutControlItem.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(48, 24);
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
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(127, 24);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(48, 27);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // DefaultColumnWidthForm
            // 
            this.AcceptButton = this.btnOk;
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.defaultColumnWidthFormLayoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DefaultColumnWidthForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
           ((System.ComponentModel.ISupportInitialize)(this.defaultColumnWidthFormLayoutControl)).EndInit();
            this.defaultColumnWidthFormLayoutControl.ResumeLayout(false);
           ((System.ComponentModel.ISupportInitialize)(this.edtValue.Properties)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.lblValueLayoutControlItem)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.edtValueLayoutControlItem)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
    #endregion #defaultcolumnwidthform
}
