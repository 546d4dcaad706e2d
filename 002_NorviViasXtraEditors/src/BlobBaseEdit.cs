using System;
using System.ComponentModel;
using NorviVias.Utils;
using NorviVias.Utils.Design;
using NorviVias.XtraEditors.Repository;

namespace NorviVias.XtraEditors {
    /// <summary>
    /// Carries the panel's button settings to PopupButtonsCreating handlers; handlers change
    /// ShowButtons or CloseButtonStyle in place, and the raiser reads them back afterwards.
    /// </summary>
    public class PopupButtonsEventArgs : EventArgs {
        public PopupButtonsEventArgs(bool showButtons, NorviVias.XtraEditors.Popup.BlobCloseButtonStyle closeButtonStyle) {
            this.ShowButtons = showButtons;
            this.CloseButtonStyle = closeButtonStyle;
        }
        /// <summary>
        /// Specifies whether or not to display the default OK and Cancel buttons for the current blob image editing menu.
        /// </summary>
        public bool ShowButtons { get; set; }
        /// <summary>
        /// Settable so a handler can restyle the close button instead of hiding both buttons.
        /// </summary>
        public NorviVias.XtraEditors.Popup.BlobCloseButtonStyle CloseButtonStyle { get; set; }
    }

    /// <summary>
    /// Allows you to edit BLOBs using the Blob editor.
    /// </summary>
    [System.ComponentModel.DesignerAttribute("NorviVias.XtraEditors.Design.BlobEditDesigner, NorviVias.XtraEditors.v24.1.Design", "System.ComponentModel.Design.IDesigner, System, Version=4.0.0.0, Culture=neutral")]
    [ToolboxItem(false)]
    public abstract class BlobBaseEdit : PopupBaseEdit {
        /// <summary>
        /// Abstract base: only derived editors are created.
        /// </summary>
        public BlobBaseEdit() {
        }

        /// <summary>
        /// Hidden from the property grid because the name is fixed and identifies the editor type.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public override string EditorTypeName { get { return "BlobBaseEdit"; } }

        /// <summary>
        /// <para>Gets an object containing settings specific to the BLOB editor.
        /// </para>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("Gets an object containing settings specific to the BLOB editor."), DXCategory("Properties")]
        public new RepositoryItemBlobBaseEdit Properties { get { return base.Properties as RepositoryItemBlobBaseEdit; } }

        /// <summary>
        /// Enables you to hide the default OK and Cancel buttons shown in the BLOB editor’s popup.
        /// </summary>
        [Description("Allows you to hide the default OK and Cancel buttons shown in the editor’s popup menus."), DXCategory("Events")]
        public virtual event PopupButtonsEventHandler PopupButtonsCreating { add { Properties.PopupButtonsCreating += value; } remove { Properties.PopupButtonsCreating -= value; } }
    }
}
