/*
 * Shows a fixed dialog whose title and prompt label are bound to a view model's Caption and
 * TypeOperationText. Its OK and Cancel buttons close it with the matching dialog result, also
 * through Enter and Esc.
 */
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using System.ComponentModel;

namespace CYMENEX.SyvoRia.Forms {
	public class SortFilterByColorForm : XtraForm {
		#region Fields
		readonly SortFilterByColorViewModel viewModel;
		#endregion

		private IContainer components = null;

		private XtraLayout.LayoutControl sortFilterByColorFormLayoutControl;
		private XtraEditors.SimpleButton btnCancel;
		private XtraEditors.SimpleButton btnOk;
		private XtraEditors.LabelControl lblSelected;
		private XtraLayout.LayoutControlGroup Root;
		private XtraLayout.LayoutControlItem lblSelectedLayoutControlItem;
		private XtraLayout.LayoutControlItem btnOkLayoutControlItem;
		private XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
		private XtraLayout.EmptySpaceItem emptySpaceItem1;
		private XtraEditors.LabelControl lblSelectColor;
		private XtraLayout.LayoutControlItem lblSelectColorLayoutControlItem;

		/// <summary>
		/// Leaves viewModel null and adds no bindings, so the title and prompt keep their resource
		/// text.
		/// </summary>
		public SortFilterByColorForm() {
			InitializeComponent();
		}
		public SortFilterByColorForm(SortFilterByColorViewModel viewModel) {
			Guard.ArgumentNotNull(viewModel, "viewModel");
			this.viewModel = viewModel;
			InitializeComponent();
			// This must run after InitializeComponent, because lblSelectColor is null until then.
			SetBindings();
		}

		void SetBindings() {
			// With formatting off and OnPropertyChanged, each change of a bound value is pushed
			// straight to the view model.
			DataBindings.Add("Text", viewModel, "Caption", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			lblSelectColor.DataBindings.Add("Text", viewModel, "TypeOperationText", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(SortFilterByColorForm));
			this.sortFilterByColorFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
			this.lblSelectColor = new CYMENEX.XtraEditors.LabelControl();
			this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
			this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
			this.lblSelected = new CYMENEX.XtraEditors.LabelControl();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.lblSelectedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.lblSelectColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.sortFilterByColorFormLayoutControl)).BeginInit();
			this.sortFilterByColorFormLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblSelectedLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblSelectColorLayoutControlItem)).BeginInit();
			this.SuspendLayout();
			// 
			// sortFilterByColorFormLayoutControl
			// 
			this.sortFilterByColorFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.sortFilterByColorFormLayoutControl, "sortFilterByColorFormLayoutControl");
			this.sortFilterByColorFormLayoutControl.Controls.Add(this.lblSelectColor);
			this.sortFilterByColorFormLayoutControl.Controls.Add(this.btnCancel);
			this.sortFilterByColorFormLayoutControl.Controls.Add(this.btnOk);
			this.sortFilterByColorFormLayoutControl.Controls.Add(this.lblSelected);
			this.sortFilterByColorFormLayoutControl.Name = "sortFilterByColorFormLayoutControl";
			this.sortFilterByColorFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(471, 153, 831, 533);
			this.sortFilterByColorFormLayoutControl.Root = this.Root;
			// 
			// lblSelectColor
			// 
			resources.ApplyResources(this.lblSelectColor, "lblSelectColor");
			this.lblSelectColor.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblSelectColor.Name = "lblSelectColor";
			this.lblSelectColor.StyleController = this.sortFilterByColorFormLayoutControl;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.sortFilterByColorFormLayoutControl;
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.AutoWidthInLayoutControl = true;
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.btnOk.StyleController = this.sortFilterByColorFormLayoutControl;
			// 
			// lblSelected
			// 
			resources.ApplyResources(this.lblSelected, "lblSelected");
			this.lblSelected.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblSelected.Name = "lblSelected";
			this.lblSelected.StyleController = this.sortFilterByColorFormLayoutControl;
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblSelectedLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1,
            this.lblSelectColorLayoutControlItem});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(188, 81);
			this.Root.TextVisible = false;
			// 
			// lblSelectedLayoutControlItem
			// 
			this.lblSelectedLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblSelectedLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblSelectedLayoutControlItem.Control = this.lblSelected;
			this.lblSelectedLayoutControlItem.Location = new System.Drawing.Point(0, 17);
			this.lblSelectedLayoutControlItem.Name = "lblSelectedLayoutControlItem";
			this.lblSelectedLayoutControlItem.Size = new System.Drawing.Size(168, 17);
			this.lblSelectedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblSelectedLayoutControlItem.TextVisible = false;
			// 
			// btnOkLayoutControlItem
			// 
			this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnOkLayoutControlItem.Control = this.btnOk;
			this.btnOkLayoutControlItem.Location = new System.Drawing.Point(10, 34);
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
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(89, 34);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 34);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(10, 27);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lblSelectColorLayoutControlItem
			// 
			this.lblSelectColorLayoutControlItem.Control = this.lblSelectColor;
			this.lblSelectColorLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.lblSelectColorLayoutControlItem.Name = "lblSelectColorLayoutControlItem";
			this.lblSelectColorLayoutControlItem.Size = new System.Drawing.Size(168, 17);
			this.lblSelectColorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblSelectColorLayoutControlItem.TextVisible = false;
			// 
			// SortFilterByColorForm
			// 
			this.AcceptButton = this.btnOk;
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.sortFilterByColorFormLayoutControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SortFilterByColorForm";
			((System.ComponentModel.ISupportInitialize)(this.sortFilterByColorFormLayoutControl)).EndInit();
			this.sortFilterByColorFormLayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblSelectedLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblSelectColorLayoutControlItem)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
