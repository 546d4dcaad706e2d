using System;
using System.ComponentModel;
namespace CYMENEX.SyvoRia.Forms {
	public class SortWarningForm : CYMENEX.XtraEditors.XtraForm {
		#region Fields
		private IContainer components = null;
		#endregion

		#region Designer generated
		private CYMENEX.XtraEditors.SimpleButton btnCancel;
		private CYMENEX.XtraEditors.SimpleButton btnSort;
		private CYMENEX.XtraEditors.RadioGroup rgrpExpand;
		private CYMENEX.XtraEditors.LabelControl lblText1;
		private CYMENEX.XtraEditors.LabelControl lblText2;
		private CYMENEX.XtraLayout.LayoutControl sortWarningFormLayoutControl;
		#endregion

		public SortWarningForm() {
			InitializeComponent();
		}

		void btnSort_Click(object sender, EventArgs e) {
			if (rgrpExpand.SelectedIndex == 0)
				this.DialogResult = System.Windows.Forms.DialogResult.Yes;
			else
				this.DialogResult = System.Windows.Forms.DialogResult.No;
			this.Close();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(SortWarningForm));
			this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
			this.btnSort = new CYMENEX.XtraEditors.SimpleButton();
			this.rgrpExpand = new CYMENEX.XtraEditors.RadioGroup();
			this.lblText1 = new CYMENEX.XtraEditors.LabelControl();
			this.lblText2 = new CYMENEX.XtraEditors.LabelControl();
			this.sortWarningFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.lblText1LayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.lblText2LayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.rgrpExpandLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnSortLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.rgrpExpand.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sortWarningFormLayoutControl)).BeginInit();
			this.sortWarningFormLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblText1LayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblText2LayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgrpExpandLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSortLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.sortWarningFormLayoutControl;
			// 
			// btnSort
			// 
			resources.ApplyResources(this.btnSort, "btnSort");
			this.btnSort.AutoWidthInLayoutControl = true;
			this.btnSort.Name = "btnSort";
			this.btnSort.StyleController = this.sortWarningFormLayoutControl;
			this.btnSort.Click += new System.EventHandler(this.btnSort_Click);
			// 
			// rgrpExpand
			// 
			resources.ApplyResources(this.rgrpExpand, "rgrpExpand");
			this.rgrpExpand.AutoSizeInLayoutControl = true;
			this.rgrpExpand.Name = "rgrpExpand";
			this.rgrpExpand.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgrpExpand.Properties.Appearance.Options.UseBackColor = true;
			this.rgrpExpand.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rgrpExpand.Properties.Columns = 1;
			this.rgrpExpand.Properties.Items.AddRange(new CYMENEX.XtraEditors.Controls.RadioGroupItem[] {
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgrpExpand.Properties.Items"))), resources.GetString("rgrpExpand.Properties.Items1")),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgrpExpand.Properties.Items2"))), resources.GetString("rgrpExpand.Properties.Items3"))});
			this.rgrpExpand.StyleController = this.sortWarningFormLayoutControl;
			// 
			// lblText1
			// 
			resources.ApplyResources(this.lblText1, "lblText1");
			this.lblText1.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblText1.Name = "lblText1";
			this.lblText1.StyleController = this.sortWarningFormLayoutControl;
			// 
			// lblText2
			// 
			resources.ApplyResources(this.lblText2, "lblText2");
			this.lblText2.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblText2.LineVisible = true;
			this.lblText2.Name = "lblText2";
			this.lblText2.StyleController = this.sortWarningFormLayoutControl;
			// 
			// sortWarningFormLayoutControl
			// 
			this.sortWarningFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.sortWarningFormLayoutControl, "sortWarningFormLayoutControl");
			this.sortWarningFormLayoutControl.Controls.Add(this.btnCancel);
			this.sortWarningFormLayoutControl.Controls.Add(this.btnSort);
			this.sortWarningFormLayoutControl.Controls.Add(this.rgrpExpand);
			this.sortWarningFormLayoutControl.Controls.Add(this.lblText2);
			this.sortWarningFormLayoutControl.Controls.Add(this.lblText1);
			this.sortWarningFormLayoutControl.Name = "sortWarningFormLayoutControl";
			this.sortWarningFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2458, 177, 650, 400);
			this.sortWarningFormLayoutControl.Root = this.Root;
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblText1LayoutControlItem,
            this.lblText2LayoutControlItem,
            this.rgrpExpandLayoutControlItem,
            this.btnSortLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(364, 154);
			this.Root.TextVisible = false;
			// 
			// lblText1LayoutControlItem
			// 
			this.lblText1LayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblText1LayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblText1LayoutControlItem.Control = this.lblText1;
			this.lblText1LayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.lblText1LayoutControlItem.Name = "lblText1LayoutControlItem";
			this.lblText1LayoutControlItem.Size = new System.Drawing.Size(344, 30);
			this.lblText1LayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblText1LayoutControlItem.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 107);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(186, 27);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lblText2LayoutControlItem
			// 
			this.lblText2LayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblText2LayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblText2LayoutControlItem.Control = this.lblText2;
			this.lblText2LayoutControlItem.Location = new System.Drawing.Point(0, 30);
			this.lblText2LayoutControlItem.Name = "lblText2LayoutControlItem";
			this.lblText2LayoutControlItem.Size = new System.Drawing.Size(344, 17);
			this.lblText2LayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblText2LayoutControlItem.TextVisible = false;
			// 
			// rgrpExpandLayoutControlItem
			// 
			this.rgrpExpandLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.rgrpExpandLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.rgrpExpandLayoutControlItem.Control = this.rgrpExpand;
			this.rgrpExpandLayoutControlItem.Location = new System.Drawing.Point(0, 47);
			this.rgrpExpandLayoutControlItem.Name = "rgrpExpandLayoutControlItem";
			this.rgrpExpandLayoutControlItem.Size = new System.Drawing.Size(344, 60);
			this.rgrpExpandLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.rgrpExpandLayoutControlItem.TextVisible = false;
			// 
			// btnSortLayoutControlItem
			// 
			this.btnSortLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnSortLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnSortLayoutControlItem.Control = this.btnSort;
			this.btnSortLayoutControlItem.Location = new System.Drawing.Point(186, 107);
			this.btnSortLayoutControlItem.Name = "btnSortLayoutControlItem";
			this.btnSortLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnSortLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnSortLayoutControlItem.TextVisible = false;
			// 
			// btnCancelLayoutControlItem
			// 
			this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnCancelLayoutControlItem.Control = this.btnCancel;
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(265, 107);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			// 
			// SortWarningForm
			// 
			this.AcceptButton = this.btnSort;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.sortWarningFormLayoutControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SortWarningForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			((System.ComponentModel.ISupportInitialize)(this.rgrpExpand.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sortWarningFormLayoutControl)).EndInit();
			this.sortWarningFormLayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblText1LayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblText2LayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgrpExpandLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSortLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private XtraLayout.LayoutControlGroup Root;
		private XtraLayout.LayoutControlItem lblText1LayoutControlItem;
		private XtraLayout.LayoutControlItem lblText2LayoutControlItem;
		private XtraLayout.LayoutControlItem rgrpExpandLayoutControlItem;
		private XtraLayout.LayoutControlItem btnSortLayoutControlItem;
		private XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
		private XtraLayout.EmptySpaceItem emptySpaceItem1;
	}
}
