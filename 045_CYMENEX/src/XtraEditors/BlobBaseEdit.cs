/*
 * Defines event arguments for whether a popup shows its buttons and which close-button style it
 * uses, plus an abstract popup editor that adds no state of its own. Its PopupButtonsCreating
 * event and its Properties accessor both go through the base editor's settings object, read as
 * RepositoryItemBlobBaseEdit.
 */
using System;
using System.ComponentModel;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors {

    /// <summary>
    /// Both values have public setters, so a handler given these arguments can change them.
    /// </summary>
    public class PopupButtonsEventArgs : EventArgs {
        public PopupButtonsEventArgs(bool showButtons, CYMENEX.XtraEditors.Popup.BlobCloseButtonStyle closeButtonStyle) {
            this.ShowButtons = showButtons;
            this.CloseButtonStyle = closeButtonStyle;
        }
        public bool ShowButtons { get; set; }
        public CYMENEX.XtraEditors.Popup.BlobCloseButtonStyle CloseButtonStyle { get; set; }
    }

    [ToolboxItem(false), Designer("CYMENEX.XtraEditors.Design.BlobEditDesigner, CYMENEX.XtraEditors.Design")]
    public abstract class BlobBaseEdit : PopupBaseEdit {
        public BlobBaseEdit() {
        }

        [Browsable(false)]
        public override string EditorTypeName { get { return "BlobBaseEdit"; } }

        [Description("Allows you to hide the default OK and Cancel buttons shown in the editor’s popup menus."), DXCategory("Events")]
        public virtual event PopupButtonsEventHandler PopupButtonsCreating {
            // Subscriptions are stored on the settings object rather than on the editor.
            add { Properties.PopupButtonsCreating += value; }
            remove { Properties.PopupButtonsCreating -= value; }
        }

        /// <summary>
        /// The "as" cast gives null when the base settings are not a RepositoryItemBlobBaseEdit.
        /// </summary>
        [Description("Gets an object containing settings specific to the BLOB editor."), 
        DXCategory("Properties"), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemBlobBaseEdit Properties { get { return base.Properties as RepositoryItemBlobBaseEdit; } }

    }
}
