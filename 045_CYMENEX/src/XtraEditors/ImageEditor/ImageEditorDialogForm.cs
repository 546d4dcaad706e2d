/*
 * Hosts an ImageEditorControl in a dialog and turns the editing session into a DialogResult. Init
 * hands the control its commands and image. The control's Save event closes the form with
 * forceSave set, and OnClosing decides the result, asking the user only when they close with
 * unsaved changes. The window's bounds are restored from a PropertyStore on construction and
 * written back on close. The two Customize events are re-raised with the dialog as sender, and the
 * menu manager comes from the owner control set through SetOwner.
 */
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Menu;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraEditors.ImageEditor {
    public class ImageEditorDialogForm : XtraForm, IDXMenuManagerProvider {
        internal const string RegistryKey = "Software\\Developer Express\\ImageEditorForm";
        private ImageEditorControl editor;
        private bool forceSave;
        private System.ComponentModel.IContainer components;

        Control OwnerControl { get; set; }

        public event CustomizeCommandsEventHandler CustomizeCommands;
        public event CustomizeCropOptionsEventHandler CustomizeCropOptions;

        public ImageEditorDialogForm() {
            InitializeComponent();
            Name = "ImageEditorForm";
            StartPosition = FormStartPosition.CenterScreen;
            ShowIcon = false;
            ShowInTaskbar = false;
            MinimizeBox = false;
            this.Size = new Size(800, 600);
            this.MinimumSize = new Size(512, 256);
            this.Text = ImageEditorLocalizer.GetString(ImageEditorLocalizerStringId.DialogCaption);
            // Restore runs after the editor is added, so the stored form bounds override the
            // 800x600 default set above.
            store = new PropertyStore(RegistryKey);
            editor = CreateImageEditorControl();
            editor.Dock = DockStyle.Fill;
            editor.Save += Editor_Save;
            editor.CustomizeCommands += Editor_CustomizeCommands;
            editor.CustomizeCropOptions += Editor_CustomizeCropOptions;
            this.Controls.Add(editor);
            if(Store != null) {
                Store.Restore();
                Store.RestoreForm(this);
            }
        }

        protected virtual ImageEditorControl CreateImageEditorControl() {
            return new ImageEditorControl();
        }

        void Editor_CustomizeCropOptions(object sender, CustomizeCropOptionsEventArgs e) {
            // Re-raised with this as sender, so subscribers see the dialog rather than the inner
            // control.
            if(CustomizeCropOptions != null)
                CustomizeCropOptions(this, e);
        }

        void Editor_CustomizeCommands(object sender, CustomizeCommandsEventArgs e) {
            if(CustomizeCommands != null)
                CustomizeCommands(this, e);
        }

        PropertyStore store;
        public PropertyStore Store {
            get {
                return store;
            }
        }
        protected override void OnClosed(EventArgs e) {
            if(Store != null) {
                // AddForm records the form's current state before Store writes it out, so the next
                // dialog reopens with the same bounds.
                Store.AddForm(this);
                Store.Store();
            }
            base.OnClosed(e);
        }
       /// <summary>
       /// Commands are loaded before the image, and forceSave is reset so a reused form starts with
       /// no pending save.
       /// </summary>
       public void Init(Image editImage, List<IGraphicCommand> commands) {
            editor.InitToolMenuCommands(commands);
            editor.Init(editImage);
            forceSave = false;
        }
        public Image GetResultImage() {
            return editor.GetResultImage();
        }
        /// <summary>
        /// forceSave is set before Close so OnClosing skips the prompt.
        /// </summary>
        void Editor_Save(object sender, EventArgs e) {
            forceSave = true;
            Close();
        }
        protected override void OnClosing(CancelEventArgs e) {
            base.OnClosing(e);
            // Cancel is the default; OK results only when the image changed and the user either
            // saved or answered Yes. For example, Save with no changes gives Cancel, answering No
            // closes with Cancel, and answering Cancel sets e.Cancel and keeps the form open.
            DialogResult = DialogResult.Cancel;
            if(forceSave) {
                if(editor.IsChanged)
                    DialogResult = DialogResult.OK;
            } else if(editor.IsChanged) {
                DialogResult dialogResult = XtraMessageBox.Show(this,
                    ImageEditorLocalizer.GetString(ImageEditorLocalizerStringId.SaveChangesMessageBoxText),
                    ImageEditorLocalizer.GetString(ImageEditorLocalizerStringId.SaveChangesMessageBoxCaption),
                    MessageBoxButtons.YesNoCancel);
                if(dialogResult == DialogResult.Cancel)
                    e.Cancel = true;
                if(dialogResult == DialogResult.Yes)
                    DialogResult = DialogResult.OK;
            }
        }
        internal virtual void SetOwner(Control owner) {
            OwnerControl = owner;
        }
        IDXMenuManager IDXMenuManagerProvider.MenuManager {
            get { return GetMenuManagerCore(); }
        }

        /// <summary>
        /// With no owner set this returns null, so no menu manager is offered.
        /// </summary>
        protected virtual IDXMenuManager GetMenuManagerCore() {
            if(OwnerControl != null) {
                return MenuManagerHelper.GetMenuManager(LookAndFeel, OwnerControl);
            }
            return null;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
           
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "ImageEditorDialogForm";
        }
    }
}
