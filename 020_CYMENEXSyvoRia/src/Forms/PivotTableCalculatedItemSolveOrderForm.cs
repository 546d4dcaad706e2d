/*
 * Shows a pivot table's calculated items in a fixed-size dialog and lets the user move them up or
 * down or delete them, working through a view model. The constructor binds the list selection and
 * the button states to view model properties, then opens a transaction on the pivot table that the
 * FormClosing handler ends. Each move or delete runs a command on the pivot cache, reloads the
 * list from the pivot table and binds the selection again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraEditors;
using CYMENEX.XtraLayout;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms {
	public class PivotTableCalculatedItemSolveOrderForm : XtraForm {
		readonly PivotTableCalculatedItemSolveOrderViewModel viewModel;
		IContainer components;
		ListBoxControl lbCalculatedItems;
		LabelControl lblSolveOrder;
		LabelControl lblDescription;
		SimpleButton btnClose;
		SimpleButton btnDelete;
		SimpleButton btnMoveDown;
		SimpleButton btnMoveUp;
		LayoutControl pivotTableCalculatedItemSolveOrderFormLayoutControl;
		LayoutControlGroup Root;
		LayoutControlItem lblSolveOrderLayoutControlItem;
		EmptySpaceItem emptySpaceItem1;
		LayoutControlItem lbCalculatedItemsLayoutControlItem;
		LayoutControlItem lblDescriptionLayoutControlItem;
		LayoutControlItem btnMoveUpLayoutControlItem;
		LayoutControlItem btnMoveDownLayoutControlItem;
		LayoutControlItem btnDeleteLayoutControlItem;
		LayoutControlItem btnCloseLayoutControlItem;
		/// <summary>
		/// Only builds the controls: it sets no view model, binds nothing and opens no transaction.
		/// </summary>
		PivotTableCalculatedItemSolveOrderForm() {
			InitializeComponent();
		}
		public PivotTableCalculatedItemSolveOrderForm(PivotTableCalculatedItemSolveOrderViewModel viewModel) {
			Guard.ArgumentNotNull(viewModel, "viewModel");
			this.viewModel = viewModel;
			InitializeComponent();
			SetBindings();
			SubscribeEvents();
			// Paired with EndTransaction in the FormClosing handler, so edits made while the form
			// is open fall inside one transaction.
			viewModel.PivotTable.BeginTransaction(viewModel.ErrorHandler);
		}
		void SetBindings() {
			this.lbCalculatedItems.DataSource = viewModel.CalculatedItems;
			// Clears any selection the list box made when its data source was set, before
			// SelectedValue is bound to CalculatedItem.
			this.lbCalculatedItems.SelectedIndex = -1;
			this.lbCalculatedItems.DataBindings.Add("SelectedValue", viewModel, "CalculatedItem", false, DataSourceUpdateMode.OnPropertyChanged);
			this.btnMoveUp.DataBindings.Add("Enabled", viewModel, "MoveUpEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
			this.btnMoveDown.DataBindings.Add("Enabled", viewModel, "MoveDownEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
			this.btnDelete.DataBindings.Add("Enabled", viewModel, "DeleteEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
		}
		void SubscribeEvents() {
			this.FormClosing += PivotTableCalculatedItemSolveOrderForm_FormClosing;
		}
		void MoveCalculatedItemCore(string selectedItem, int offset) {
			// The index is read before the command runs, because the list is rebuilt afterwards.
			int selectedIndex = this.lbCalculatedItems.SelectedIndex;
			new PivotMoveCalculatedItemCommand(viewModel.PivotTable.Cache, viewModel.CalculatedItemIndex, offset, viewModel.ErrorHandler).Execute();
			// Order: unbind, reset both properties, reload the list, restore the chosen name, then
			// bind again, so replacing the data source happens while the list box is not bound to
			// CalculatedItem.
			this.lbCalculatedItems.DataBindings.Clear();
			viewModel.CalculatedItems = null;
			viewModel.CalculatedItem = null;
			viewModel.CalculatedItems = viewModel.GetCalculatedItems(viewModel.PivotTable);
			viewModel.CalculatedItem = selectedItem;
			this.lbCalculatedItems.DataSource = viewModel.CalculatedItems;
			this.lbCalculatedItems.DataBindings.Add("SelectedValue", viewModel, "CalculatedItem", false, DataSourceUpdateMode.OnPropertyChanged);
			// With the item at index 2 and offset -1, index 1 is selected, following the moved
			// item.
			this.lbCalculatedItems.SelectedIndex = selectedIndex + offset;
		}
		void DeleteCalculatedItemCore() {
			int selectedIndex = this.lbCalculatedItems.SelectedIndex;
			new PivotRemoveCalculatedItemCommand(viewModel.PivotTable.Cache, viewModel.CalculatedItemIndex, viewModel.ErrorHandler).Execute();
			this.lbCalculatedItems.DataBindings.Clear();
			viewModel.CalculatedItems = null;
			viewModel.CalculatedItem = null;
			viewModel.CalculatedItems = viewModel.GetCalculatedItems(viewModel.PivotTable);
			this.lbCalculatedItems.DataSource = viewModel.CalculatedItems;
			this.lbCalculatedItems.DataBindings.Add("SelectedValue", viewModel, "CalculatedItem", false, DataSourceUpdateMode.OnPropertyChanged);
			// Selection moves to the entry before the deleted one: deleting index 3 selects the
			// new index 2. Deleting index 0 selects the new first item, or leaves CalculatedItem
			// null if the list is now empty.
			if (selectedIndex != 0)
				viewModel.CalculatedItem = viewModel.CalculatedItems[selectedIndex - 1];
			else
				if (viewModel.CalculatedItems.Count > 0)
					viewModel.CalculatedItem = viewModel.CalculatedItems[0];
		}
		/// <summary>
		/// Runs on every close, including the Close button, and ends the transaction opened in the
		/// constructor.
		/// </summary>
		void PivotTableCalculatedItemSolveOrderForm_FormClosing(object sender, FormClosingEventArgs e) {
			viewModel.PivotTable.EndTransaction();
		}
		/// <summary>
		/// Up passes offset -1 and down passes +1, each with the current item name.
		/// </summary>
		void btnMoveUp_Click(object sender, EventArgs e) {
			MoveCalculatedItemCore(viewModel.CalculatedItem, -1);
		}
		void btnMoveDown_Click(object sender, EventArgs e) {
			MoveCalculatedItemCore(viewModel.CalculatedItem, 1);
		}
		void btnDelete_Click(object sender, EventArgs e) {
			DeleteCalculatedItemCore();
		}
		void btnClose_Click(object sender, EventArgs e) {
			Close();
		}
		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		/// <summary>
		/// Control text comes from localized resources, and the layout items sit on one column
		/// above a bottom row of four buttons.
		/// </summary>
		void InitializeComponent() {
			ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(PivotTableCalculatedItemSolveOrderForm));
			this.lbCalculatedItems = new ListBoxControl();
			this.lblSolveOrder = new LabelControl();
			this.lblDescription = new LabelControl();
			this.btnClose = new SimpleButton();
			this.btnDelete = new SimpleButton();
			this.btnMoveDown = new SimpleButton();
			this.btnMoveUp = new SimpleButton();
			this.pivotTableCalculatedItemSolveOrderFormLayoutControl = new LayoutControl();
			this.Root = new LayoutControlGroup();
			this.lblSolveOrderLayoutControlItem = new LayoutControlItem();
			this.emptySpaceItem1 = new EmptySpaceItem();
			this.lbCalculatedItemsLayoutControlItem = new LayoutControlItem();
			this.lblDescriptionLayoutControlItem = new LayoutControlItem();
			this.btnMoveUpLayoutControlItem = new LayoutControlItem();
			this.btnMoveDownLayoutControlItem = new LayoutControlItem();
			this.btnDeleteLayoutControlItem = new LayoutControlItem();
			this.btnCloseLayoutControlItem = new LayoutControlItem();
			((ISupportInitialize)(this.lbCalculatedItems)).BeginInit();
			((ISupportInitialize)(this.pivotTableCalculatedItemSolveOrderFormLayoutControl)).BeginInit();
			this.pivotTableCalculatedItemSolveOrderFormLayoutControl.SuspendLayout();
			((ISupportInitialize)(this.Root)).BeginInit();
			((ISupportInitialize)(this.lblSolveOrderLayoutControlItem)).BeginInit();
			((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((ISupportInitialize)(this.lbCalculatedItemsLayoutControlItem)).BeginInit();
			((ISupportInitialize)(this.lblDescriptionLayoutControlItem)).BeginInit();
			((ISupportInitialize)(this.btnMoveUpLayoutControlItem)).BeginInit();
			((ISupportInitialize)(this.btnMoveDownLayoutControlItem)).BeginInit();
			((ISupportInitialize)(this.btnDeleteLayoutControlItem)).BeginInit();
			((ISupportInitialize)(this.btnCloseLayoutControlItem)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.lbCalculatedItems, "lbCalculatedItems");
			this.lbCalculatedItems.AccessibleRole = AccessibleRole.List;
			this.lbCalculatedItems.Name = "lbCalculatedItems";
			this.lbCalculatedItems.StyleController = this.pivotTableCalculatedItemSolveOrderFormLayoutControl;
			resources.ApplyResources(this.lblSolveOrder, "lblSolveOrder");
			this.lblSolveOrder.AccessibleRole = AccessibleRole.StaticText;
			this.lblSolveOrder.Name = "lblSolveOrder";
			this.lblSolveOrder.StyleController = this.pivotTableCalculatedItemSolveOrderFormLayoutControl;
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.AccessibleRole = AccessibleRole.StaticText;
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.StyleController = this.pivotTableCalculatedItemSolveOrderFormLayoutControl;
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.AutoWidthInLayoutControl = true;
			this.btnClose.Name = "btnClose";
			this.btnClose.StyleController = this.pivotTableCalculatedItemSolveOrderFormLayoutControl;
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			resources.ApplyResources(this.btnDelete, "btnDelete");
			this.btnDelete.AutoWidthInLayoutControl = true;
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.StyleController = this.pivotTableCalculatedItemSolveOrderFormLayoutControl;
			this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
			resources.ApplyResources(this.btnMoveDown, "btnMoveDown");
			this.btnMoveDown.AutoWidthInLayoutControl = true;
			this.btnMoveDown.Name = "btnMoveDown";
			this.btnMoveDown.StyleController = this.pivotTableCalculatedItemSolveOrderFormLayoutControl;
			this.btnMoveDown.Click += new EventHandler(this.btnMoveDown_Click);
			resources.ApplyResources(this.btnMoveUp, "btnMoveUp");
			this.btnMoveUp.AutoWidthInLayoutControl = true;
			this.btnMoveUp.Name = "btnMoveUp";
			this.btnMoveUp.StyleController = this.pivotTableCalculatedItemSolveOrderFormLayoutControl;
			this.btnMoveUp.Click += new EventHandler(this.btnMoveUp_Click);
			this.pivotTableCalculatedItemSolveOrderFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.pivotTableCalculatedItemSolveOrderFormLayoutControl, "pivotTableCalculatedItemSolveOrderFormLayoutControl");
			this.pivotTableCalculatedItemSolveOrderFormLayoutControl.Controls.Add(this.btnClose);
			this.pivotTableCalculatedItemSolveOrderFormLayoutControl.Controls.Add(this.btnDelete);
			this.pivotTableCalculatedItemSolveOrderFormLayoutControl.Controls.Add(this.btnMoveDown);
			this.pivotTableCalculatedItemSolveOrderFormLayoutControl.Controls.Add(this.btnMoveUp);
			this.pivotTableCalculatedItemSolveOrderFormLayoutControl.Controls.Add(this.lblSolveOrder);
			this.pivotTableCalculatedItemSolveOrderFormLayoutControl.Controls.Add(this.lblDescription);
			this.pivotTableCalculatedItemSolveOrderFormLayoutControl.Controls.Add(this.lbCalculatedItems);
			this.pivotTableCalculatedItemSolveOrderFormLayoutControl.Name = "pivotTableCalculatedItemSolveOrderFormLayoutControl";
			this.pivotTableCalculatedItemSolveOrderFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(2327, 34, 650, 400);
			this.pivotTableCalculatedItemSolveOrderFormLayoutControl.Root = this.Root;
			this.Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new BaseLayoutItem[] {
				this.lblSolveOrderLayoutControlItem,
				this.emptySpaceItem1,
				this.lbCalculatedItemsLayoutControlItem,
				this.lblDescriptionLayoutControlItem,
				this.btnMoveUpLayoutControlItem,
				this.btnMoveDownLayoutControlItem,
				this.btnDeleteLayoutControlItem,
				this.btnCloseLayoutControlItem});
			this.Root.Name = "Root";
			this.Root.Size = new Size(359, 272);
			this.Root.TextVisible = false;
			this.lblSolveOrderLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.lblSolveOrderLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.lblSolveOrderLayoutControlItem.Control = this.lblSolveOrder;
			this.lblSolveOrderLayoutControlItem.Location = new Point(0, 0);
			this.lblSolveOrderLayoutControlItem.Name = "lblSolveOrderLayoutControlItem";
			this.lblSolveOrderLayoutControlItem.Size = new Size(339, 17);
			this.lblSolveOrderLayoutControlItem.TextSize = new Size(0, 0);
			this.lblSolveOrderLayoutControlItem.TextVisible = false;
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new Point(237, 225);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new Size(23, 27);
			this.emptySpaceItem1.TextSize = new Size(0, 0);
			this.lbCalculatedItemsLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.lbCalculatedItemsLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.lbCalculatedItemsLayoutControlItem.Control = this.lbCalculatedItems;
			this.lbCalculatedItemsLayoutControlItem.Location = new Point(0, 17);
			this.lbCalculatedItemsLayoutControlItem.Name = "lbCalculatedItemsLayoutControlItem";
			this.lbCalculatedItemsLayoutControlItem.Size = new Size(339, 178);
			this.lbCalculatedItemsLayoutControlItem.TextSize = new Size(0, 0);
			this.lbCalculatedItemsLayoutControlItem.TextVisible = false;
			this.lblDescriptionLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.lblDescriptionLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.lblDescriptionLayoutControlItem.Control = this.lblDescription;
			this.lblDescriptionLayoutControlItem.Location = new Point(0, 195);
			this.lblDescriptionLayoutControlItem.Name = "lblDescriptionLayoutControlItem";
			this.lblDescriptionLayoutControlItem.Size = new Size(339, 30);
			this.lblDescriptionLayoutControlItem.TextSize = new Size(0, 0);
			this.lblDescriptionLayoutControlItem.TextVisible = false;
			this.btnMoveUpLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.btnMoveUpLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.btnMoveUpLayoutControlItem.Control = this.btnMoveUp;
			this.btnMoveUpLayoutControlItem.Location = new Point(0, 225);
			this.btnMoveUpLayoutControlItem.Name = "btnMoveUpLayoutControlItem";
			this.btnMoveUpLayoutControlItem.Size = new Size(79, 27);
			this.btnMoveUpLayoutControlItem.TextSize = new Size(0, 0);
			this.btnMoveUpLayoutControlItem.TextVisible = false;
			this.btnMoveDownLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.btnMoveDownLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.btnMoveDownLayoutControlItem.Control = this.btnMoveDown;
			this.btnMoveDownLayoutControlItem.Location = new Point(79, 225);
			this.btnMoveDownLayoutControlItem.Name = "btnMoveDownLayoutControlItem";
			this.btnMoveDownLayoutControlItem.Size = new Size(79, 27);
			this.btnMoveDownLayoutControlItem.TextSize = new Size(0, 0);
			this.btnMoveDownLayoutControlItem.TextVisible = false;
			this.btnDeleteLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.btnDeleteLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.btnDeleteLayoutControlItem.Control = this.btnDelete;
			this.btnDeleteLayoutControlItem.Location = new Point(158, 225);
			this.btnDeleteLayoutControlItem.Name = "btnDeleteLayoutControlItem";
			this.btnDeleteLayoutControlItem.Size = new Size(79, 27);
			this.btnDeleteLayoutControlItem.TextSize = new Size(0, 0);
			this.btnDeleteLayoutControlItem.TextVisible = false;
			this.btnCloseLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			this.btnCloseLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.btnCloseLayoutControlItem.Control = this.btnClose;
			this.btnCloseLayoutControlItem.Location = new Point(260, 225);
			this.btnCloseLayoutControlItem.Name = "btnCloseLayoutControlItem";
			this.btnCloseLayoutControlItem.Size = new Size(79, 27);
			this.btnCloseLayoutControlItem.TextSize = new Size(0, 0);
			this.btnCloseLayoutControlItem.TextVisible = false;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.pivotTableCalculatedItemSolveOrderFormLayoutControl);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PivotTableCalculatedItemSolveOrderForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Hide;
			((ISupportInitialize)(this.lbCalculatedItems)).EndInit();
			((ISupportInitialize)(this.pivotTableCalculatedItemSolveOrderFormLayoutControl)).EndInit();
			this.pivotTableCalculatedItemSolveOrderFormLayoutControl.ResumeLayout(false);
			this.pivotTableCalculatedItemSolveOrderFormLayoutControl.PerformLayout();
			((ISupportInitialize)(this.Root)).EndInit();
			((ISupportInitialize)(this.lblSolveOrderLayoutControlItem)).EndInit();
			((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((ISupportInitialize)(this.lbCalculatedItemsLayoutControlItem)).EndInit();
			((ISupportInitialize)(this.lblDescriptionLayoutControlItem)).EndInit();
			((ISupportInitialize)(this.btnMoveUpLayoutControlItem)).EndInit();
			((ISupportInitialize)(this.btnMoveDownLayoutControlItem)).EndInit();
			((ISupportInitialize)(this.btnDeleteLayoutControlItem)).EndInit();
			((ISupportInitialize)(this.btnCloseLayoutControlItem)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
