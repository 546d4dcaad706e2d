/*
 * Lets the user edit a ChartShortcutKeyCollection as a list of key combinations. The constructor
 * copies each key value into a KeyListBoxItem in the list box. Add, Remove and key presses change
 * only those items. The collection is written only when Close is clicked, by clearing it and
 * adding the list's keys in list order. PreviewKeyDown marks every key as an input key so it
 * reaches KeyDown, which stores the pressed combination on the selected item.
 */
namespace CYMENEX.XtraCharts.Design {
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using CYMENEX.Portable.Input;
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraLayout;

    public class ChartShortcutKeyCollectionEditorForm : XtraForm {
        private readonly ChartShortcutKeyCollection collection;
        private System.ComponentModel.IContainer components;
        protected SimpleButton btnClose;
        protected SimpleButton btnRemove;
        protected SimpleButton btnAdd;
        protected ListBoxControl fListBox;
        private LabelControl lblKeysTips;

        public ChartShortcutKeyCollectionEditorForm(ChartShortcutKeyCollection collection) {
            InitializeComponent();
            this.collection = collection;
            if (collection != null) {
                foreach (PortableKeys keys in collection) {
                    fListBox.Items.Add(new KeyListBoxItem(keys));
                }
            }
            UpdateButtons();
        }

        private ChartShortcutKeyCollectionEditorForm() : this(null){
        }

        /// <summary>
        /// Remove is enabled only when the list has items and one is selected; run after
        /// construction, Add and Remove.
        /// </summary>
        private void UpdateButtons() {
            btnRemove.Enabled = (fListBox.ItemCount > 0) && (fListBox.SelectedIndex >= 0);
        }

        /// <summary>
        /// Refresh is needed because the item changes in place, so the list box must redraw the new
        /// ToString text.
        /// </summary>
        private void UpdateSelectedItem(PortableKeys keys) {
            ((KeyListBoxItem)fListBox.SelectedItem).Keys = keys;
            fListBox.Refresh();
        }
        #region event handlers
        /// <summary>
        /// The new item starts as PortableKeys.None and is focused and selected, so the next key
        /// press is stored in it.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e) {
            fListBox.Items.Add(new KeyListBoxItem());
            fListBox.Select();
            fListBox.SelectedIndex = fListBox.ItemCount - 1;
            UpdateButtons();
        }

        /// <summary>
        /// Relies on the button being enabled only when an item is selected.
        /// </summary>
        private void btnRemove_Click(object sender, System.EventArgs e) {
            fListBox.Items.RemoveAt(fListBox.SelectedIndex);
            UpdateButtons();
        }

        /// <summary>
        /// Clearing and then adding keeps the list's order and drops removed items; duplicate key
        /// items are added as they stand.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e) {
            this.collection.Clear();
            foreach (KeyListBoxItem item in fListBox.Items) {
                this.collection.Add(item.Keys);
            }
            this.Close();
        }

        /// <summary>
        /// KeyData holds the key together with its modifiers, so Ctrl+S is stored as one value;
        /// Handled stops the list box from also acting on the key.
        /// </summary>
        private void fListBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (fListBox.SelectedIndex < 0)
                return;
            UpdateSelectedItem((PortableKeys)e.KeyData);
            e.Handled = true;
        }

        /// <summary>
        /// Without this, keys such as arrows and Tab would be used for navigation and never reach
        /// KeyDown.
        /// </summary>
        private void fListBox_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e) {
            e.IsInputKey = true;
        }
        #endregion
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(ChartShortcutKeyCollectionEditorForm));
            this.btnClose = new CYMENEX.XtraEditors.SimpleButton();
            this.btnRemove = new CYMENEX.XtraEditors.SimpleButton();
            this.btnAdd = new CYMENEX.XtraEditors.SimpleButton();
            this.fListBox = new CYMENEX.XtraEditors.ListBoxControl();
            this.lblKeysTips = new CYMENEX.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.fListBox)).BeginInit();
            this.SuspendLayout();
            #region btnClose
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            #endregion

            #region btnRemove
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            #endregion

            #region btnAdd
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            #endregion

            #region fListBox
            resources.ApplyResources(this.fListBox, "fListBox");
            this.fListBox.Name = "fListBox";
            this.fListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fListBox_KeyDown);
            this.fListBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.fListBox_PreviewKeyDown);
            #endregion

            #region lblKeysTips
            resources.ApplyResources(this.lblKeysTips, "lblKeysTips");
            this.lblKeysTips.Appearance.ForeColor = CYMENEX.LookAndFeel.DXSkinColors.ForeColors.DisabledText;
            this.lblKeysTips.Appearance.Options.UseForeColor = true;
            this.lblKeysTips.Appearance.Options.UseTextOptions = true;
            this.lblKeysTips.Appearance.TextOptions.Trimming = CYMENEX.Utils.Trimming.EllipsisCharacter;
            this.lblKeysTips.Appearance.TextOptions.WordWrap = CYMENEX.Utils.WordWrap.Wrap;
            this.lblKeysTips.AutoEllipsis = true;
            this.lblKeysTips.Name = "lblKeysTips";
            #endregion

            #region this
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.lblKeysTips);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.fListBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChartShortcutKeyCollectionEditorForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            ((System.ComponentModel.ISupportInitialize)(this.fListBox)).EndInit();
            this.ResumeLayout(false);
            #endregion
        }
        #endregion
        #region nested classes
        /// <summary>
        /// Holds one key value for the list box and shows it as text through PortableKeysConverter.
        /// </summary>
        public class KeyListBoxItem {
            public PortableKeys Keys { get; set; }

            private readonly PortableKeysConverter converter = new PortableKeysConverter();
            public KeyListBoxItem() {
                Keys = PortableKeys.None;
            }

            public KeyListBoxItem(PortableKeys keys) {
                Keys = keys;
            }

            public override string ToString() {
                return converter.ConvertToString(Keys);
            }
        }
        #endregion
    }
}
