/*
 * A dialog that offers three radio choices for converting a document's notes and passes the chosen
 * index to NotesFormController.ConvertNotes when OK is clicked. Which choices are enabled depends
 * on the footnote and endnote counts in the document model, and the first enabled choice is
 * preselected. Only the controller constructor sets control and controller and runs
 * InitializeForm.
 */
namespace CYMENEX.IxriVik.Forms {
	#region using
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using CYMENEX.IxriVik.Utils;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Localization;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Menu;
	#endregion
	public class ConvertNotesForm : CYMENEX.XtraEditors.XtraForm, IDXMenuManagerProvider {
		readonly IRichEditControl control;
		readonly NotesFormController controller;

		IContainer components;
		protected CYMENEX.XtraEditors.RadioGroup rgConvertType;
		CYMENEX.XtraLayout.LayoutControl convertNotesFormLayoutControl;
		CYMENEX.XtraLayout.LayoutControlGroup Root;
		CYMENEX.XtraLayout.LayoutControlItem rgConvertTypeLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
		protected CYMENEX.XtraEditors.SimpleButton btnOk;
		protected CYMENEX.XtraEditors.SimpleButton btnCancel;

		public ConvertNotesForm() {
			InitializeComponent();
		}
		public ConvertNotesForm(NotesFormController controller) {
			this.control = controller.Control;
			this.controller = controller;
			InitializeComponent();
			InitializeForm();
		}
		/// <summary>
		/// Item 0 depends on footnotes, item 1 on endnotes, and item 2 on both items being enabled.
		/// This code only enables items, so others keep their resource-loaded state. For example, 2
		/// footnotes and 0 endnotes enables item 0 and selects index 0.
		/// </summary>
		void InitializeForm() {
			CYMENEX.XtraEditors.Controls.RadioGroupItemCollection radioGroupItems = rgConvertType.Properties.Items;
			DocumentModel documentModel = control.InnerControl.DocumentModel;
			if(documentModel.Footnotes.Count > 0)
				radioGroupItems[0].Enabled = true;
			if(documentModel.Endnotes.Count > 0)
				radioGroupItems[1].Enabled = true;
			if (radioGroupItems[0].Enabled && radioGroupItems[1].Enabled)
				radioGroupItems[2].Enabled = true;
			// If no item is enabled, SelectedIndex keeps its resource-loaded value.
			for (int i = 0; i < 3; i++) {
				if (radioGroupItems[i].Enabled) {
					rgConvertType.SelectedIndex = i;
					break;
				}
			}
		}
		#region IDXMenuManagerProvider Members
		IDXMenuManager IDXMenuManagerProvider.MenuManager {
			get {
				// Returns null when the control is not a RichEditControl.
				RichEditControl richEditControl = control as RichEditControl;
				return richEditControl != null ? richEditControl.MenuManager : null;
			}
		}
		#endregion
		#region OnBtnOkClick
		void OnBtnOkClick(object sender, EventArgs e) {
			// The radio index is cast to NotesConvertType, so the item order must match that
			// enum's order.
			controller.ConvertNotes((NotesConvertType)rgConvertType.SelectedIndex);
			DialogResult = DialogResult.OK;
		}
		#endregion
		#region Dispose
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region InitializeComponent
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = global::CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(ConvertNotesForm));
			this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
			this.convertNotesFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
			this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
			this.rgConvertType = new CYMENEX.XtraEditors.RadioGroup();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.rgConvertTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.convertNotesFormLayoutControl)).BeginInit();
			this.convertNotesFormLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rgConvertType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgConvertTypeLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.AutoWidthInLayoutControl = true;
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.btnOk.StyleController = this.convertNotesFormLayoutControl;
			this.btnOk.Click += new System.EventHandler(this.OnBtnOkClick);
			// 
			// convertNotesFormLayoutControl
			// 
			this.convertNotesFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.convertNotesFormLayoutControl, "convertNotesFormLayoutControl");
			this.convertNotesFormLayoutControl.Controls.Add(this.btnCancel);
			this.convertNotesFormLayoutControl.Controls.Add(this.rgConvertType);
			this.convertNotesFormLayoutControl.Controls.Add(this.btnOk);
			this.convertNotesFormLayoutControl.Name = "convertNotesFormLayoutControl";
			this.convertNotesFormLayoutControl.Root = this.Root;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.convertNotesFormLayoutControl;
			// 
			// rgConvertType
			// 
			resources.ApplyResources(this.rgConvertType, "rgConvertType");
			this.rgConvertType.AutoSizeInLayoutControl = true;
			this.rgConvertType.Name = "rgConvertType";
			this.rgConvertType.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgConvertType.Properties.Appearance.Options.UseBackColor = true;
			this.rgConvertType.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rgConvertType.Properties.Columns = 1;
			this.rgConvertType.Properties.Items.AddRange(new CYMENEX.XtraEditors.Controls.RadioGroupItem[] {
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgConvertType.Properties.Items"), resources.GetString("rgConvertType.Properties.Items1"), ((bool)(resources.GetObject("rgConvertType.Properties.Items2")))),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgConvertType.Properties.Items3"), resources.GetString("rgConvertType.Properties.Items4"), ((bool)(resources.GetObject("rgConvertType.Properties.Items5")))),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgConvertType.Properties.Items6"), resources.GetString("rgConvertType.Properties.Items7"), ((bool)(resources.GetObject("rgConvertType.Properties.Items8"))))});
			this.rgConvertType.StyleController = this.convertNotesFormLayoutControl;
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.rgConvertTypeLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
			this.Root.Name = "Root";
			this.Root.Padding = new CYMENEX.XtraLayout.Utils.Padding(10, 10, 0, 10);
			this.Root.Size = new System.Drawing.Size(251, 137);
			this.Root.TextVisible = false;
			// 
			// rgConvertTypeLayoutControlItem
			// 
			this.rgConvertTypeLayoutControlItem.Control = this.rgConvertType;
			this.rgConvertTypeLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.rgConvertTypeLayoutControlItem.Name = "rgConvertTypeLayoutControlItem";
			this.rgConvertTypeLayoutControlItem.Size = new System.Drawing.Size(231, 100);
			this.rgConvertTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.rgConvertTypeLayoutControlItem.TextVisible = false;
			// 
			// btnOkLayoutControlItem
			// 
			this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
			this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnOkLayoutControlItem.Control = this.btnOk;
			this.btnOkLayoutControlItem.Location = new System.Drawing.Point(73, 100);
			this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
			this.btnOkLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnOkLayoutControlItem.TextVisible = false;
			// 
			// btnCancelLayoutControlItem
			// 
			this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
			this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnCancelLayoutControlItem.Control = this.btnCancel;
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(152, 100);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 100);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(73, 27);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// ConvertNotesForm
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.convertNotesFormLayoutControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConvertNotesForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.convertNotesFormLayoutControl)).EndInit();
			this.convertNotesFormLayoutControl.ResumeLayout(false);
			this.convertNotesFormLayoutControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.rgConvertType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgConvertTypeLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
