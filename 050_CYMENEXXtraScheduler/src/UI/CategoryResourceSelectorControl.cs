/*
 * Lets the user pick which of the active view's filtered resources belong to one resource
 * category, shown inside a popup. SetParameters must run first: it stores the scheduler control,
 * resolves the category and fills a checked list, ticking each resource the category already
 * holds. OK applies every item's check state to the category through the category controller, then
 * closes the hosting popup. Cancel closes the popup without applying anything. Both the scheduler
 * control and its data storage are held in an update bracket while changes are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.AccessControls;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.UI {
	[DXToolboxItem(DXToolboxItemKind.Free)]
	internal class CategoryResourceSelectorControl : XtraUserControl {
		internal static readonly object onCloseUp = new object();
		System.ComponentModel.IContainer components;
		TableLayoutPanel tableLayoutPanel1;
		XtraEditors.SimpleButton btnCancel;
		XtraEditors.SimpleButton btnOk;
		XtraEditors.SearchControl edtSearch;
		XtraEditors.CheckedListBoxControl chkResourceListBox;
		Utils.Behaviors.BehaviorManager behaviorManager1;
		public CategoryResourceSelectorControl() {
			InitializeComponent();
			btnOk.Text = SchedulerLocalizer.GetString(SchedulerStringId.ResourceSelectorControl_SelectButton);
			btnCancel.Text = SchedulerLocalizer.GetString(SchedulerStringId.ResourceSelectorControl_CancelButton);
			edtSearch.Properties.NullValuePrompt = SchedulerLocalizer.GetString(SchedulerStringId.ResourceSelectorControl_SearchButtonPrompt);
		}
		SchedulerControl SchedulerControl { get; set; }
		ResourceCategory ResourceCategory { get; set; }
		/// <summary>
		/// The category is looked up in the controller first. If the controller has no category
		/// with this id, it is taken from the view's filtered categories, and OnApply checks such a
		/// category for IsReadOnly.
		/// </summary>
		internal void SetParameters(SchedulerControl schedulerControl, object resourceCategoryId) {
			SchedulerControl = schedulerControl;
			ResourceCategory = schedulerControl.ResourceCategoryController.GetResourceCategoryById(resourceCategoryId);
			if(ResourceCategory == null)
				ResourceCategory = schedulerControl.ActiveView.FilteredResourceCategories.FirstOrDefault(x => x.Id == resourceCategoryId);
			InitListBoxItems();
		}
		/// <summary>
		/// Does nothing until both parameters are set. The list is cleared before it is rebuilt, so
		/// repeated calls replace the items instead of adding them twice.
		/// </summary>
		void InitListBoxItems() {
			if(SchedulerControl == null || ResourceCategory == null)
				return;
			chkResourceListBox.Items.Clear();
			foreach(Resource resource in SchedulerControl.ActiveView.GetFilteredResources())
				chkResourceListBox.Items.Add(new ResourceCheckedListBoxItem(resource), ResourceCategory.Resources.Contains(resource));
		}
		void OnApply() {
			if(SchedulerControl == null || ResourceCategory == null)
				return;
			SchedulerControl.BeginUpdate();
			SchedulerControl.DataStorage?.BeginUpdate();
			try {
				ResourceCategoryController categoryController = SchedulerControl.ResourceCategoryController;
				// A read-only category cannot be edited while the controller holds no categories
				// of its own. In that case every filtered category is copied into the controller,
				// and ResourceCategory is re-pointed to the copy that holds its first resource.
				// Example: the view shows {A,B} and {C} and {C} was chosen; the controller gets
				// two new categories, and edits go to the new one that holds C.
				if(ResourceCategory.IsReadOnly && categoryController.ResourceCategories.Count == 0) {
					var categorizedResources = new List<ResourceCategory>(SchedulerControl.ActiveView.FilteredResourceCategories);
					foreach(ResourceCategory category in categorizedResources) {
						var newCategory = new ResourceCategory(category.Resources);
						categoryController.ResourceCategories.Add(newCategory);
					}
					ResourceCategory = categoryController.GetResourceCategoryByResource(ResourceCategory.Resources.FirstOrDefault());
				}
				// Only Checked adds the resource. Any other state, including indeterminate,
				// removes it, so every listed resource ends up explicitly in or out.
				foreach(CheckedListBoxItem item in chkResourceListBox.Items) {
					Resource resource = ((ResourceCheckedListBoxItem)item.Value).Resource;
					if(item.CheckState == CheckState.Checked)
						categoryController.AddResource(ResourceCategory.Id, resource);
					else
						categoryController.RemoveResource(ResourceCategory.Id, resource);
				}
			} finally {
				SchedulerControl.DataStorage?.EndUpdate();
				SchedulerControl.EndUpdate();
			}
		}
		/// <summary>
		/// Changes are applied even when the control is not hosted in a PopupContainerControl; only
		/// the closing step is skipped.
		/// </summary>
		void btnOk_Click(object sender, EventArgs e) {
			OnApply();
			XtraEditors.PopupContainerControl popupPanel = Parent as XtraEditors.PopupContainerControl;
			if(popupPanel == null)
				return;
			popupPanel.OwnerEdit.ClosePopup();
		}
		/// <summary>
		/// The check states are not reset here. The list is rebuilt only by the next SetParameters
		/// call.
		/// </summary>
		void btnCancel_Click(object sender, EventArgs e) {
			XtraEditors.PopupContainerControl popupPanel = Parent as XtraEditors.PopupContainerControl;
			if(popupPanel == null)
				return;
			popupPanel.OwnerEdit.CancelPopup();
		}
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		/// <summary>
		/// The table has three rows. The search box spans the top row and the list spans the
		/// stretching middle row. OK and Cancel sit in fixed 55 and 60 wide columns at the bottom.
		/// The search control's Client is the list, so typing filters it.
		/// </summary>
		void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.edtSearch = new CYMENEX.XtraEditors.SearchControl();
			this.chkResourceListBox = new CYMENEX.XtraEditors.CheckedListBoxControl();
			this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
			this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
			this.behaviorManager1 = new CYMENEX.Utils.Behaviors.BehaviorManager(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtSearch.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkResourceListBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
			this.SuspendLayout();
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 55F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel1.Controls.Add(this.edtSearch, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.btnOk, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.btnCancel, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.chkResourceListBox, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(157, 300);
			this.tableLayoutPanel1.TabIndex = 0;
			this.edtSearch.Client = this.chkResourceListBox;
			this.tableLayoutPanel1.SetColumnSpan(this.edtSearch, 3);
			this.edtSearch.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edtSearch.EditValue = "";
			this.edtSearch.Location = new System.Drawing.Point(5, 5);
			this.edtSearch.Margin = new System.Windows.Forms.Padding(5);
			this.edtSearch.Name = "edtSearch";
			this.edtSearch.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Repository.ClearButton(), new CYMENEX.XtraEditors.Repository.SearchButton()});
			this.edtSearch.Properties.Client = this.chkResourceListBox;
			this.edtSearch.Size = new System.Drawing.Size(147, 20);
			this.edtSearch.TabIndex = 1;
			this.chkResourceListBox.CheckOnClick = true;
			this.tableLayoutPanel1.SetColumnSpan(this.chkResourceListBox, 3);
			this.chkResourceListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chkResourceListBox.Location = new System.Drawing.Point(5, 30);
			this.chkResourceListBox.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.chkResourceListBox.Name = "chkResourceListBox";
			this.chkResourceListBox.Size = new System.Drawing.Size(147, 236);
			this.chkResourceListBox.TabIndex = 2;
			this.btnOk.Location = new System.Drawing.Point(47, 271);
			this.btnOk.Margin = new System.Windows.Forms.Padding(5, 5, 0, 5);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(50, 24);
			this.btnOk.TabIndex = 3;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.btnCancel.Location = new System.Drawing.Point(102, 271);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(5);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(50, 24);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "CategoryResourceSelectorControl";
			this.Size = new System.Drawing.Size(157, 300);
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edtSearch.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkResourceListBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
