/*
 * A dialog lets the user pick one of two notes areas and passes the choice to a controller built
 * from the caller's parameters. The constructor stores the rich edit control and creates the
 * controller through an overridable factory. It then copies the controller's current value into
 * the radio group. Each radio change writes straight to the controller. OK calls ApplyChanges and
 * closes with OK, while Cancel closes through the button's DialogResult without calling it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Menu;
using CYMENEX.XtraLayout;
namespace CYMENEX.IxriVik.Forms {
	#region ShowNotesForm
	public class ShowNotesForm : XtraForm, IDXMenuManagerProvider {
        readonly IRichEditControl control;
        readonly ShowNotesFormController controller;
        IContainer components = null;
        LabelControl lblShowNotesArea;
        SimpleButton btnOk;
        SimpleButton btnCancel;
        protected RadioGroup rgNotesArea;
        LayoutControl showNotesFormLayoutControl;
        LayoutControlGroup Root;
        LayoutControlGroup showNotesLayoutControlGroup;
        LayoutControlItem lblShowNotesAreaLayoutControlItem;
        LayoutControlItem rgNotesAreaLayoutControlItem;
        LayoutControlItem btnOkLayoutControlItem;
        LayoutControlGroup layoutControlGroup1;
        LayoutControlItem btnCancelLayoutControlItem;
        EmptySpaceItem emptySpaceItem1;
        /// <summary>
        /// Builds only the layout, so control and controller stay null and UpdateForm is not run.
        /// </summary>
        public ShowNotesForm() {
            InitializeComponent();
        }
        public ShowNotesForm(ShowNotesFormControllerParameters controllerParameters) {
            Guard.ArgumentNotNull(controllerParameters, "controllerParameters");
            InitializeComponent();
            this.control = controllerParameters.Control;
            // UpdateForm reads Controller, so it must run after the controller exists.
            this.controller = CreateController(controllerParameters);
            UpdateForm();
        }
        protected internal ShowNotesFormController Controller { get { return controller; } }
        #region DXMenu
        CYMENEX.Utils.Menu.IDXMenuManager IDXMenuManagerProvider.MenuManager {
            get {
                // Only a RichEditControl exposes a menu manager, so any other IRichEditControl
                // yields null.
                RichEditControl wordPane = this.control as RichEditControl;
                if (wordPane != null) return wordPane.MenuManager;
                return null;
            }
        }
        #endregion
        protected internal virtual ShowNotesFormController CreateController(ShowNotesFormControllerParameters controllerParameters) {
            return new ShowNotesFormController(controllerParameters);
        }
        protected internal virtual void UpdateForm() {
            // The handler is detached while the form is filled so that setting SelectedIndex does
            // not write back to the controller. The finally block reattaches it even if
            // UpdateFormCore throws.
            this.UnsubscribeControlsEvents();
            try {
                UpdateFormCore();
            }
            finally {
                this.SubscribeControlsEvents();
            }
        }
        protected internal virtual void UnsubscribeControlsEvents() {
            this.rgNotesArea.SelectedIndexChanged -= new EventHandler(OnNotesAreaChanged);
        }
        protected internal virtual void SubscribeControlsEvents() {
            this.rgNotesArea.SelectedIndexChanged += new EventHandler(OnNotesAreaChanged);
        }
        protected internal virtual void UpdateFormCore() {
            // For example, ShowFootnotesArea false selects index 1.
            this.rgNotesArea.SelectedIndex = this.Controller.ShowFootnotesArea ? 0 : 1;
        }
        void OnNotesAreaChanged(object sender, EventArgs e) {
            // Any index other than 1 counts as footnotes, so -1 (no selection) sets true.
            this.Controller.ShowFootnotesArea = rgNotesArea.SelectedIndex != 1;
        }
        void OnOkClick(object sender, EventArgs e) {
            // If ApplyChanges throws, DialogResult is never set and the dialog stays open.
            Controller.ApplyChanges();
            this.DialogResult = DialogResult.OK;
        }
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		#region InitializeComponent
		/// <summary>
		/// The layout is a table with three absolute rows of 17, 60 and 27 pixels, holding the
		/// label, the radio group, and a row with a spacer, OK and Cancel.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(ShowNotesForm));
			XtraLayout.ColumnDefinition columnDefinition1 = new XtraLayout.ColumnDefinition();
			XtraLayout.RowDefinition rowDefinition1 = new XtraLayout.RowDefinition();
			XtraLayout.RowDefinition rowDefinition2 = new XtraLayout.RowDefinition();
			XtraLayout.RowDefinition rowDefinition3 = new XtraLayout.RowDefinition();
			this.lblShowNotesArea = new XtraEditors.LabelControl();
			this.showNotesFormLayoutControl = new XtraLayout.LayoutControl();
			this.btnCancel = new XtraEditors.SimpleButton();
			this.btnOk = new XtraEditors.SimpleButton();
			this.rgNotesArea = new XtraEditors.RadioGroup();
			this.Root = new XtraLayout.LayoutControlGroup();
			this.showNotesLayoutControlGroup = new XtraLayout.LayoutControlGroup();
			this.lblShowNotesAreaLayoutControlItem = new XtraLayout.LayoutControlItem();
			this.rgNotesAreaLayoutControlItem = new XtraLayout.LayoutControlItem();
			this.btnOkLayoutControlItem = new XtraLayout.LayoutControlItem();
			this.layoutControlGroup1 = new XtraLayout.LayoutControlGroup();
			this.btnCancelLayoutControlItem = new XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.showNotesFormLayoutControl)).BeginInit();
			this.showNotesFormLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rgNotesArea.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.showNotesLayoutControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblShowNotesAreaLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgNotesAreaLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// lblShowNotesArea
			// 
			this.lblShowNotesArea.AutoEllipsis = true;
			resources.ApplyResources(this.lblShowNotesArea, "lblShowNotesArea");
			this.lblShowNotesArea.Name = "lblShowNotesArea";
			this.lblShowNotesArea.StyleController = this.showNotesFormLayoutControl;
			// 
			// showNotesFormLayoutControl
			// 
			this.showNotesFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.showNotesFormLayoutControl, "showNotesFormLayoutControl");
			this.showNotesFormLayoutControl.Controls.Add(this.btnCancel);
			this.showNotesFormLayoutControl.Controls.Add(this.btnOk);
			this.showNotesFormLayoutControl.Controls.Add(this.rgNotesArea);
			this.showNotesFormLayoutControl.Controls.Add(this.lblShowNotesArea);
			this.showNotesFormLayoutControl.Name = "showNotesFormLayoutControl";
			this.showNotesFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(385, 57, 650, 400);
			this.showNotesFormLayoutControl.Root = this.Root;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.showNotesFormLayoutControl;
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.AutoWidthInLayoutControl = true;
			this.btnOk.Name = "btnOk";
			this.btnOk.StyleController = this.showNotesFormLayoutControl;
			this.btnOk.Click += new System.EventHandler(this.OnOkClick);
			// 
			// rgNotesArea
			// 
			this.rgNotesArea.AutoSizeInLayoutControl = true;
			resources.ApplyResources(this.rgNotesArea, "rgNotesArea");
			this.rgNotesArea.Name = "rgNotesArea";
			this.rgNotesArea.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgNotesArea.Properties.Appearance.Options.UseBackColor = true;
			this.rgNotesArea.Properties.BorderStyle = XtraEditors.Controls.BorderStyles.NoBorder;
			this.rgNotesArea.Properties.Columns = 1;
			this.rgNotesArea.Properties.Items.AddRange(new CYMENEX.XtraEditors.Controls.RadioGroupItem[] {
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgNotesArea.Properties.Items"), resources.GetString("rgNotesArea.Properties.Items1")),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgNotesArea.Properties.Items2"), resources.GetString("rgNotesArea.Properties.Items3"))});
			this.rgNotesArea.StyleController = this.showNotesFormLayoutControl;
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.showNotesLayoutControlGroup});
			this.Root.Name = "Root";
			this.Root.Padding = new CYMENEX.XtraLayout.Utils.Padding(10, 10, 0, 10);
			this.Root.Size = new System.Drawing.Size(192, 118);
			this.Root.TextVisible = false;
			// 
			// showNotesLayoutControlGroup
			// 
			this.showNotesLayoutControlGroup.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.showNotesLayoutControlGroup.GroupBordersVisible = false;
			this.showNotesLayoutControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblShowNotesAreaLayoutControlItem,
            this.rgNotesAreaLayoutControlItem,
            this.layoutControlGroup1});
			this.showNotesLayoutControlGroup.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
			this.showNotesLayoutControlGroup.Location = new System.Drawing.Point(0, 0);
			this.showNotesLayoutControlGroup.Name = "showNotesLayoutControlGroup";
			columnDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
			columnDefinition1.Width = 168D;
			this.showNotesLayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            columnDefinition1});
			rowDefinition1.Height = 17D;
			rowDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition2.Height = 60D;
			rowDefinition2.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition3.Height = 27D;
			rowDefinition3.SizeType = System.Windows.Forms.SizeType.Absolute;
			this.showNotesLayoutControlGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            rowDefinition1,
            rowDefinition2,
            rowDefinition3});
			this.showNotesLayoutControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.showNotesLayoutControlGroup.Size = new System.Drawing.Size(172, 108);
			this.showNotesLayoutControlGroup.TextVisible = false;
			// 
			// lblShowNotesAreaLayoutControlItem
			// 
			this.lblShowNotesAreaLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblShowNotesAreaLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblShowNotesAreaLayoutControlItem.Control = this.lblShowNotesArea;
			this.lblShowNotesAreaLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.lblShowNotesAreaLayoutControlItem.Name = "lblShowNotesAreaLayoutControlItem";
			this.lblShowNotesAreaLayoutControlItem.Size = new System.Drawing.Size(168, 17);
			this.lblShowNotesAreaLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblShowNotesAreaLayoutControlItem.TextVisible = false;
			// 
			// rgNotesAreaLayoutControlItem
			// 
			this.rgNotesAreaLayoutControlItem.Control = this.rgNotesArea;
			this.rgNotesAreaLayoutControlItem.Location = new System.Drawing.Point(0, 17);
			this.rgNotesAreaLayoutControlItem.Name = "rgNotesAreaLayoutControlItem";
			this.rgNotesAreaLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
			this.rgNotesAreaLayoutControlItem.Size = new System.Drawing.Size(168, 60);
			this.rgNotesAreaLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.rgNotesAreaLayoutControlItem.TextVisible = false;
			// 
			// btnOkLayoutControlItem
			// 
			this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnOkLayoutControlItem.Control = this.btnOk;
			this.btnOkLayoutControlItem.Location = new System.Drawing.Point(10, 0);
			this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
			this.btnOkLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
			this.btnOkLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnOkLayoutControlItem.TextVisible = false;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.False;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 77);
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.OptionsTableLayoutItem.RowIndex = 2;
			this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(168, 27);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// btnCancelLayoutControlItem
			// 
			this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnCancelLayoutControlItem.Control = this.btnCancel;
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(89, 0);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(10, 27);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// ShowNotesForm
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.showNotesFormLayoutControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowNotesForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.showNotesFormLayoutControl)).EndInit();
			this.showNotesFormLayoutControl.ResumeLayout(false);
			this.showNotesFormLayoutControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.rgNotesArea.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.showNotesLayoutControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblShowNotesAreaLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgNotesAreaLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
	#endregion
}
