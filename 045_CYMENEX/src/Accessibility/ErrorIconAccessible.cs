/*
 * Exposes a text editor's error icon as a static-text node. Bounds, visibility and text are all
 * read from the editor's view info, reached through the repository item's OwnerEdit, so the node
 * stores none of them.
 */
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.ViewInfo;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Accessibility {
    public class ErrorIconAccessible : BaseAccessible {
        public ErrorIconAccessible(TextEditAccessible owner, CYMENEX.XtraEditors.Repository.RepositoryItem item) {
            Item = item;
            Owner = owner;
        }
        TextEditAccessible Owner { get; set; }
        public CYMENEX.XtraEditors.Repository.RepositoryItem Item { get; private set; }
        protected CYMENEX.XtraEditors.BaseEdit Edit { get { return Item == null ? null : Item.OwnerEdit; } }
        public override Control GetOwnerControl() {
            return Edit;
        }
        protected CYMENEX.XtraEditors.ViewInfo.BaseEditViewInfo ViewInfo {
            get { return Edit == null ? null : Edit.ViewInfo; }
        }
        public override Rectangle ClientBounds {
            get {
                if(ViewInfo != null) return ViewInfo.ErrorIconBounds;
                return Rectangle.Empty;
            }
        }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.StaticText;
        }
        protected override AccessibleStates GetState() {
            // Invisible whenever there is no editor or view info, or the icon is hidden.
            if(ViewInfo != null && ViewInfo.ShowErrorIcon) return AccessibleStates.Default;
            return AccessibleStates.Invisible;
        }
        public override string Value {
            // The setter writes into the view info. With no editor, the value is dropped and the
            // getter returns an empty string.
            get { return ViewInfo == null ? string.Empty : ViewInfo.ErrorIconText; }
            set {
                if(ViewInfo != null) ViewInfo.ErrorIconText = value;
            }
        }
        protected override string GetName() {
            string owner = Owner != null ? Owner.AccessibleName : null;
            // Example: an owner named "Amount" gives "Amount Error Text". A null or empty owner
            // name gives "Error Text" with no leading space.
            return owner + (string.IsNullOrEmpty(owner) ? "" : " ") + "Error Text";
        }
    }
}
