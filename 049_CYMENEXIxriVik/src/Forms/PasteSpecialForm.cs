/*
 * Runs a modal dialog that lists the paste command types offered by a controller and lets the user
 * pick one. The constructor keeps the editor control, builds the layout, creates the controller,
 * fills the list with one item per available type and selects the first item, then attaches the
 * list handlers. Each selection change copies the chosen type into the controller. OK, or a
 * double-click on an item, commits the type, calls ApplyChanges and closes with DialogResult.OK,
 * while Cancel closes through the button's own DialogResult without calling ApplyChanges.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Menu;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraLayout;
using CYMENEX.XtraLayout.Utils;

namespace CYMENEX.IxriVik.Forms {
    public class PasteSpecialForm : XtraForm, IDXMenuManagerProvider {
        readonly PasteSpecialFormController controller;
        readonly IRichEditControl control;
        private IContainer components;
        protected CYMENEX.XtraEditors.SimpleButton btnCancel;
        protected CYMENEX.XtraEditors.LabelControl lblPasteAs;
        protected CYMENEX.XtraEditors.ListBoxControl lbCommandType;
        protected CYMENEX.XtraEditors.SimpleButton btnOk;
        private LayoutControl pasteSpecialFormLayoutControl;
        private LayoutControlGroup Root;
        private LayoutControlItem lblPasteAsLayoutControlItem;
        private LayoutControlItem lbCommandTypeLayoutControlItem;
        private LayoutControlGroup buttonsLayoutControlGroup;
        private LayoutControlItem btnOkLayoutControlItem;
        private LayoutControlItem btnCancelLayoutControlItem;
        private EmptySpaceItem emptySpaceItem1;

        /// <summary>
        /// Only builds the layout: no controller or control is set and the list is never filled.
        /// </summary>
        public PasteSpecialForm() {
            InitializeComponent();
        }
        public PasteSpecialForm(PasteSpecialFormControllerParameters controllerParameters) {
            Guard.ArgumentNotNull(controllerParameters, "controllerParameters");
            this.control = controllerParameters.Control;
            InitializeComponent();
            // The controller must exist before InitializeForm, which reads its
            // AvailableCommandTypes. The control is stored earlier because each list item is built
            // with it.
            this.controller = CreateController(controllerParameters);
            InitializeForm();
            // Handlers are attached only after InitializeForm selects index 0, so that first
            // selection does not reach the controller through the handler. UpdateForm then
            // detaches and reattaches them, leaving one subscription.
            SubscribeControlsEvents();
            UpdateForm();
        }
        protected internal PasteSpecialFormController Controller { get { return controller; } }
        public IRichEditControl Control { get { return control; } }
        #region Init
        protected internal virtual PasteSpecialFormController CreateController(PasteSpecialFormControllerParameters controllerParameters) {
            return new PasteSpecialFormController(controllerParameters);
        }
        void InitializeForm()
        {
            CYMENEX.XtraEditors.Controls.ListBoxItemCollection items = this.lbCommandType.Items;
            // EndUpdate sits in finally so the list leaves update mode even if building an item
            // throws.
            items.BeginUpdate();
            try {
                items.Clear();
                System.Collections.Generic.IList<Type> availableCommandTypes = Controller.AvailableCommandTypes;
                for (int i = 0, count = availableCommandTypes.Count; i < count; i++) {
                    PasteSpecialListBoxItem item = new PasteSpecialListBoxItem(control, availableCommandTypes[i]);
                    items.Add(item);
                }
            }
            finally {
                items.EndUpdate();
            }
            // An empty list keeps no selection, so later commits leave the controller's type
            // unchanged.
            if (this.lbCommandType.ItemCount > 0)
                this.lbCommandType.SelectedIndex = 0;
        }
        /// <summary>
        /// Handlers are detached while UpdateFormCore runs so list changes made by overrides do not
        /// commit values. The finally reattaches them even on an exception.
        /// </summary>
        protected internal virtual void UpdateForm() {
            UnsubscribeControlsEvents();
            try {
                UpdateFormCore();
            }
            finally {
                SubscribeControlsEvents();
            }
        }
        protected internal virtual void UpdateFormCore() { }
        #endregion
        #region Events
        protected internal virtual void SubscribeControlsEvents() {
            this.lbCommandType.DoubleClick += OnLbDocumentFormatDoubleClick;
            this.lbCommandType.SelectedIndexChanged += OnLbDocumentFormatSelectedIndexChanged;
        }
        protected internal virtual void UnsubscribeControlsEvents() {
            this.lbCommandType.DoubleClick -= OnLbDocumentFormatDoubleClick;
            this.lbCommandType.SelectedIndexChanged -= OnLbDocumentFormatSelectedIndexChanged;
        }
        void OnLbDocumentFormatSelectedIndexChanged(object sender, EventArgs e) {
            CommitValuesToController();
        }
        void OnLbDocumentFormatDoubleClick(object sender, EventArgs e) {
            // The double-click counts only when the cursor is over an item. A negative index,
            // meaning blank space, is ignored.
            if (this.lbCommandType.IndexFromPoint(this.lbCommandType.PointToClient(Cursor.Position)) >= 0)
                OnBtnOkClick(sender, e);
        }
        #endregion
        #region Controller Value
        protected internal virtual void CommitValuesToController()
        {
            // The as-cast gives null when nothing is selected, and the controller then keeps its
            // previous type.
            PasteSpecialListBoxItem item = this.lbCommandType.SelectedItem as PasteSpecialListBoxItem;
            if(item != null)
                Controller.PasteCommandType = item.CommandType;
        }
        #endregion
        /// <summary>
        /// Commits again before ApplyChanges so the current selection is applied even if no
        /// selection event fired.
        /// </summary>
        protected internal virtual void OnBtnOkClick(object sender, EventArgs e) {
            CommitValuesToController();
            Controller.ApplyChanges();
            DialogResult = DialogResult.OK;
        }
        #region IDXMenuManagerProvider Members
        /// <summary>
        /// Only a concrete RichEditControl supplies a menu manager. Other IRichEditControl
        /// implementations get null.
        /// </summary>
        IDXMenuManager IDXMenuManagerProvider.MenuManager {
            get {
                RichEditControl richControl = control as RichEditControl;
                if (richControl != null)
                    return richControl.MenuManager;
                return null;
            }
        }
        #endregion
        protected override void Dispose(bool disposing) {

            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays out a two-column, three-row table: label, list, then a button row where an empty
        /// space item pushes OK and Cancel to the right. Enter maps to OK and Esc to Cancel.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(PasteSpecialForm));
            LayoutControlGroup layoutControlGroup1;
            ColumnDefinition columnDefinition1 = new ColumnDefinition();
            ColumnDefinition columnDefinition2 = new ColumnDefinition();
            RowDefinition rowDefinition1 = new RowDefinition();
            RowDefinition rowDefinition2 = new RowDefinition();
            RowDefinition rowDefinition3 = new RowDefinition();
            btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            lbCommandType = new CYMENEX.XtraEditors.ListBoxControl();
            lblPasteAs = new CYMENEX.XtraEditors.LabelControl();
            btnOk = new CYMENEX.XtraEditors.SimpleButton();
            pasteSpecialFormLayoutControl = new LayoutControl();
            Root = new LayoutControlGroup();
            lbCommandTypeLayoutControlItem = new LayoutControlItem();
            lblPasteAsLayoutControlItem = new LayoutControlItem();
            btnOkLayoutControlItem = new LayoutControlItem();
            buttonsLayoutControlGroup = new LayoutControlGroup();
            emptySpaceItem1 = new EmptySpaceItem();
            btnCancelLayoutControlItem = new LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(lbCommandType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pasteSpecialFormLayoutControl)).BeginInit();
            this.pasteSpecialFormLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblPasteAsLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lbCommandTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnOkLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(buttonsLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnCancelLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.pasteSpecialFormLayoutControl;
            // 
            // lbCommandType
            // 
            resources.ApplyResources(this.lbCommandType, "lbCommandType");
            this.lbCommandType.Name = "lbCommandType";
            this.lbCommandType.StyleController = this.pasteSpecialFormLayoutControl;
            // 
            // lblPasteAs
            // 
            this.lblPasteAs.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            resources.ApplyResources(this.lblPasteAs, "lblPasteAs");
            this.lblPasteAs.Name = "lblPasteAs";
            this.lblPasteAs.StyleController = this.pasteSpecialFormLayoutControl;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.pasteSpecialFormLayoutControl;
            this.btnOk.Click += new EventHandler(OnBtnOkClick);
            // 
            // pasteSpecialFormLayoutControl
            // 
            this.pasteSpecialFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.pasteSpecialFormLayoutControl, "pasteSpecialFormLayoutControl");
            this.pasteSpecialFormLayoutControl.Controls.Add(this.btnCancel);
            this.pasteSpecialFormLayoutControl.Controls.Add(this.btnOk);
            this.pasteSpecialFormLayoutControl.Controls.Add(this.lbCommandType);
            this.pasteSpecialFormLayoutControl.Controls.Add(this.lblPasteAs);
            this.pasteSpecialFormLayoutControl.Name = "pasteSpecialFormLayoutControl";
            this.pasteSpecialFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(501, 138, 650, 400);
            this.pasteSpecialFormLayoutControl.Root = Root;
            // 
            // Root
            // 
            layoutControlGroup1 = this.Root;
            layoutControlGroup1.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.lblPasteAsLayoutControlItem,
            this.lbCommandTypeLayoutControlItem,
            this.buttonsLayoutControlGroup});
            layoutControlGroup1.LayoutMode = LayoutMode.Table;
            layoutControlGroup1.Name = "Root";
            columnDefinition1.SizeType = SizeType.AutoSize;
            columnDefinition1.Width = 206D;
            columnDefinition2.SizeType = SizeType.AutoSize;
            columnDefinition2.Width = 206D;
            layoutControlGroup1.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2});
            rowDefinition1.Height = 17D;
            rowDefinition1.SizeType = SizeType.AutoSize;
            rowDefinition2.Height = 184D;
            rowDefinition2.SizeType = SizeType.AutoSize;
            rowDefinition3.Height = 27D;
            rowDefinition3.SizeType = SizeType.AutoSize;
            layoutControlGroup1.OptionsTableLayoutGroup.RowDefinitions.AddRange(new RowDefinition[] {
            rowDefinition1,
            rowDefinition2,
            rowDefinition3});
            layoutControlGroup1.Size = new System.Drawing.Size(432, 248);
            layoutControlGroup1.TextVisible = false;
            // 
            // lbCommandTypeLayoutControlItem
            // 
            this.lbCommandTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lbCommandTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lbCommandTypeLayoutControlItem.Control = this.lbCommandType;
            this.lbCommandTypeLayoutControlItem.Location = new System.Drawing.Point(0, 17);
            this.lbCommandTypeLayoutControlItem.Name = "lbCommandTypeLayoutControlItem";
            this.lbCommandTypeLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.lbCommandTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.lbCommandTypeLayoutControlItem.Size = new System.Drawing.Size(412, 184);
            this.lbCommandTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lbCommandTypeLayoutControlItem.TextVisible = false;
            // 
            // lblPasteAsLayoutControlItem
            // 
            this.lblPasteAsLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblPasteAsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblPasteAsLayoutControlItem.Control = this.lblPasteAs;
            this.lblPasteAsLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblPasteAsLayoutControlItem.Name = "lblPasteAsLayoutControlItem";
            this.lblPasteAsLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.lblPasteAsLayoutControlItem.Size = new System.Drawing.Size(412, 17);
            this.lblPasteAsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblPasteAsLayoutControlItem.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(254, 0);
            this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
            this.btnOkLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.btnOkLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnOkLayoutControlItem.TextVisible = false;
            // 
            // buttonsLayoutControlGroup
            // 
            this.buttonsLayoutControlGroup.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.False;
            this.buttonsLayoutControlGroup.GroupBordersVisible = false;
            this.buttonsLayoutControlGroup.Items.AddRange(new BaseLayoutItem[] {
            btnOkLayoutControlItem,
            btnCancelLayoutControlItem,
            emptySpaceItem1});
            this.buttonsLayoutControlGroup.Location = new System.Drawing.Point(0, 201);
            this.buttonsLayoutControlGroup.Name = "buttonsLayoutControlGroup";
            this.buttonsLayoutControlGroup.OptionsTableLayoutItem.ColumnSpan = 2;
            this.buttonsLayoutControlGroup.OptionsTableLayoutItem.RowIndex = 2;
            this.buttonsLayoutControlGroup.Size = new System.Drawing.Size(412, 27);
            this.buttonsLayoutControlGroup.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.OptionsTableLayoutItem.ColumnIndex = 1;
            this.emptySpaceItem1.OptionsTableLayoutItem.RowIndex = 2;
            this.emptySpaceItem1.Size = new System.Drawing.Size(254, 27);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // btnCancelLayoutControlItem
            // 
            this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnCancelLayoutControlItem.Control = this.btnCancel;
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(333, 0);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // PasteSpecialForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.pasteSpecialFormLayoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasteSpecialForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(lbCommandType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pasteSpecialFormLayoutControl)).EndInit();
            this.pasteSpecialFormLayoutControl.ResumeLayout(false);
            this.pasteSpecialFormLayoutControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblPasteAsLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lbCommandTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnOkLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(buttonsLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnCancelLayoutControlItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
