/*
 * Builds the accessibility tree for combo box editors. The editor-level node adds one list node,
 * the list node adds one item node per entry in the editor's item collection, and each item node
 * reads role, state, name and bounds from the live editor. While the popup is open, item and list
 * nodes report the popup's list box as their owner control and take bounds from it; otherwise they
 * fall back to the editor. Child nodes are created in the OnChildrenCountChanged hooks, and
 * GetChildrenInfo reports counts per child type. A checked variant repeats the editor, list and
 * item chain, and a breadcrumb variant adds one node per visible breadcrumb node.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraEditors;

namespace CYMENEX.Accessibility {
    /// <summary>
    /// Windows Forms object exposed for one item node. It reaches the editor through the owning
    /// node, so DXOwner must be a ComboBoxItemAccessible or the casts throw.
    /// </summary>
    public class ComboBoxItemAccessibleObject : BaseAccessibleObject {
        public ComboBoxItemAccessibleObject(IDXAccessible owner) : base(owner) { }
        private ComboBoxEditAccessible ComboBoxAccessible {
            get { return ((ComboBoxItemAccessible)DXOwner).ComboBoxAccessible; }
        }
        private System.Object Item {
            get { return ((ComboBoxItemAccessible)DXOwner).Item; }
        }
        /// <summary>
        /// Every flag value, including take-focus or extend-selection, leads to the same assignment
        /// of this item to the editor's SelectedItem.
        /// </summary>
        public override void Select(AccessibleSelection flags) {
            ComboBoxAccessible.ComboBox.SelectedItem = Item;
        }
    }
    /// <summary>
    /// Node for one combo box entry. GetOwner returns the item object itself, and GetItemAccessible
    /// on the list node finds these nodes by reference equality on that object.
    /// </summary>
    public class ComboBoxItemAccessible : BaseAccessible {
        private object item;
        private ComboBoxEditAccessible comboBoxAcc;
        public ComboBoxItemAccessible(ComboBoxEditAccessible comboBox, object item) {
            this.item = item;
            this.comboBoxAcc = comboBox;
        }
        public override object GetOwner() {
            return Item;
        }
        public override Control GetOwnerControl() {
            // While the popup is open, the dropdown list box is the owner control, so coordinates
            // and focus go to it. Each link is null-checked, so a closed or not-yet-created popup
            // falls back to the combo box, or to null without an editor node.
            if(ComboBoxAccessible != null && ComboBoxAccessible.ComboBox != null && ComboBoxAccessible.ComboBox.PopupForm != null && ComboBoxAccessible.ComboBox.PopupForm.ListBox != null && ComboBoxAccessible.ComboBox.IsPopupOpen) 
                return ComboBoxAccessible.ComboBox.PopupForm.ListBox;
            return ComboBoxAccessible == null ? null : ComboBoxAccessible.ComboBox;
        }
        public override Rectangle ClientBounds {
            get {
                if(ComboBoxAccessible != null && ComboBoxAccessible.ComboBox != null && ComboBoxAccessible.ComboBox.PopupForm != null && ComboBoxAccessible.ComboBox.PopupForm.ListBox != null &&
                    ComboBoxAccessible.ComboBox.PopupForm.ListBox.ViewInfo != null && ComboBoxAccessible.ComboBox.PopupForm.ListBox.ViewInfo.VisibleItemsInternal != null && ComboBoxAccessible.ComboBox.IsPopupOpen) {
                    // Bounds come from the list box's visible item infos, matched by reference. An
                    // item that is scrolled out of view, or any item while the popup is closed,
                    // gets base.ClientBounds instead.
                    foreach(XtraEditors.ViewInfo.BaseListBoxViewInfo.ItemInfo info in ComboBoxAccessible.ComboBox.PopupForm.ListBox.ViewInfo.VisibleItemsInternal) {
                        if(info.Item == Item) return info.Bounds;
                    }
                }
                return base.ClientBounds;
            }
        }
        /// <summary>
        /// The accessible object is created on the first request and cached, so repeated queries
        /// return the same instance.
        /// </summary>
        ComboBoxItemAccessibleObject itemAccessibleObject;
        public override System.Windows.Forms.AccessibleObject Accessible {
            get {
                if(itemAccessibleObject == null) itemAccessibleObject = new ComboBoxItemAccessibleObject(this);
                return itemAccessibleObject;
            }
        }
        public object Item {
            get { return item; }
        }
        public ComboBoxEditAccessible ComboBoxAccessible {
            get { return comboBoxAcc; }
        }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.ListItem;
        }
        /// <summary>
        /// Example: popup open, popup SelectedItemIndex 2, and the item at index 2 of
        /// Properties.Items gives Focusable, Selectable, Selected and Focused. With the popup
        /// closed, Offscreen is added, Selected is set only when SelectedItem is this exact object,
        /// and Focused is never set. A null item yields only Invisible.
        /// </summary>
        protected override AccessibleStates GetState() {
            if(Item == null) return AccessibleStates.Invisible;
            AccessibleStates state = AccessibleStates.Focusable | AccessibleStates.Selectable;
            XtraEditors.ComboBoxEdit cbe = ComboBoxAccessible.ComboBox;
            if(cbe.IsPopupOpen) {
                // While the popup is open, selection is decided by comparing positions in the item
                // list with the popup's index, not by comparing objects.
                if(cbe.PopupForm.SelectedItemIndex == cbe.Properties.Items.IndexOf(Item)) state |= AccessibleStates.Selected | AccessibleStates.Focused;
            } else {
                state |=  AccessibleStates.Offscreen;
                if(cbe.SelectedItem == Item) state |=  AccessibleStates.Selected;
            }
            return state;
        }
        protected override string GetName() {
            XtraEditors.Controls.ImageComboBoxItem imageItem = Item as XtraEditors.Controls.ImageComboBoxItem;
            if(imageItem != null) {
                // Image items are named by their Description. An empty or whitespace-only
                // description gives the literal "Empty item", so the name is not blank. Other
                // items use ToString.
                return imageItem.Description.Trim().Length > 0 ? imageItem.Description : "Empty item";
            }
            return Item == null ? null : Item.ToString();
        }
    }
    /// <summary>
    /// Node for one entry of a checked combo box, reported as a check button. It has an empty
    /// default action, and invoking that action does nothing.
    /// </summary>
    public class CheckedComboBoxItemAccessible : BaseAccessible {
        public CheckedComboBoxItemAccessible(CheckedComboBoxEditItemsListAccessible owner, object item) {
            OwnerList = owner;
            Item = item;
        }
        public override object GetOwner() {
            return Item;
        }
        public object Item { get; private set; }
        public CheckedComboBoxEditItemsListAccessible OwnerList { get; private set; }
        public CheckedComboBoxEditAccessible ComboBox {
            get { return OwnerList.ComboBoxAccessible; }
        }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.CheckButton;
        }
        protected override string GetDefaultAction() {
            return string.Empty;
        }
        protected override void DoDefaultAction() {
        }

        protected override AccessibleStates GetState() {
            return base.GetState();
        }
    }
    /// <summary>
    /// List node of a checked combo box. Its child count is read live from the editor's
    /// Properties.Items.
    /// </summary>
    public class CheckedComboBoxEditItemsListAccessible : BaseAccessible {
        public CheckedComboBoxEditItemsListAccessible(CheckedComboBoxEditAccessible comboBoxAccessible) {
            ComboBoxAccessible = comboBoxAccessible;
        }
        public CheckedComboBoxEditAccessible ComboBoxAccessible { get; private set; }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.List;
        }
        public override int GetChildCount() {
            return ComboBoxAccessible.ComboBoxItem.Items.Count;
        }
        protected override ChildrenInfo GetChildrenInfo() {
            ChildrenInfo res = base.GetChildrenInfo();
            if(res == null) res = new ChildrenInfo();
            // The Text child count equals the item count, which is the number of nodes
            // OnChildrenCountChanged appends.
            res[ChildType.Text] = ComboBoxAccessible.ComboBoxItem.Items.Count;
            return res;
        }
        public override AccessibleObject GetChild(int index) {
            return base.GetChild(index);
        }
        /// <summary>
        /// Runs the base handling, then appends one item node per current entry in the editor's
        /// items.
        /// </summary>
        protected override void OnChildrenCountChanged() {
            base.OnChildrenCountChanged();
            foreach(var item in ComboBoxAccessible.ComboBoxItem.Items) {
                AddChild(new CheckedComboBoxItemAccessible(this, item));
            }
        }
    }
    /// <summary>
    /// List node that sits between the combo box node and its item nodes. It borrows its name from
    /// the editor node.
    /// </summary>
    public class ComboBoxEditItemsListAccessible : BaseAccessible {
        ComboBoxEditAccessible comboBoxAccessible;
        public ComboBoxEditItemsListAccessible(ComboBoxEditAccessible comboBoxAccessible) {
            this.comboBoxAccessible = comboBoxAccessible;
        }
        public ComboBoxEditAccessible ComboBoxAccessible {
            get { return comboBoxAccessible; }
        }

        protected override string GetName() {
            return ComboBoxAccessible == null ? null : ComboBoxAccessible.AccessibleName;
        }

        protected override AccessibleRole GetRole() {
            return AccessibleRole.List;
        }
        public override int GetChildCount() {
            return ComboBoxAccessible.ComboBoxItem.Items.Count;
        }
        protected override ChildrenInfo GetChildrenInfo() {
            ChildrenInfo res = base.GetChildrenInfo();
            if(res == null) res = new ChildrenInfo();
            res[ChildType.Text] = ComboBoxAccessible.ComboBoxItem.Items.Count;
            return res;
        }
        protected override void OnChildrenCountChanged() {
            base.OnChildrenCountChanged();
            foreach(var item in ComboBoxAccessible.ComboBoxItem.Items) {
                AddChild(new ComboBoxItemAccessible(ComboBoxAccessible, item));
            }
        }
        /// <summary>
        /// Same popup switch as the item nodes: the open popup's list box if it exists, otherwise
        /// the editor.
        /// </summary>
        public override Control GetOwnerControl() {
            if(ComboBoxAccessible == null || ComboBoxAccessible.ComboBox == null) return null;
            if(ComboBoxAccessible.ComboBox.IsPopupOpen) {
                if(ComboBoxAccessible.ComboBox.PopupForm != null && ComboBoxAccessible.ComboBox.PopupForm.ListBox != null) return ComboBoxAccessible.ComboBox.PopupForm.ListBox;
            }
            return ComboBoxAccessible.ComboBox;
        }
        /// <summary>
        /// While the popup is closed, the rectangle is moved down by the editor's height. For
        /// example, screen Y 100 with a height of 20 becomes 120, just below the editor's top edge
        /// by its height.
        /// </summary>
        protected override Rectangle RectangleToScreen(Rectangle bounds) {
            Rectangle res = base.RectangleToScreen(bounds);
            if(!ComboBoxAccessible.ComboBox.IsPopupOpen) res.Y += ComboBoxAccessible.ComboBox.Height;
            return res;
        }
        /// <summary>
        /// Offscreen is added whenever an editor exists and its popup is closed.
        /// </summary>
        protected override AccessibleStates GetState() {
            AccessibleStates res = base.GetState();
            if(ComboBoxAccessible != null && ComboBoxAccessible.ComboBox != null && !ComboBoxAccessible.ComboBox.IsPopupOpen)
                res |= AccessibleStates.Offscreen;
            return res;
        }
        /// <summary>
        /// Finds the child item node whose Item is the same object reference as the argument.
        /// </summary>
        public ComboBoxItemAccessible GetItemAccessible(object item) {
            return (ComboBoxItemAccessible)this.FindAccessible(acc => acc is ComboBoxItemAccessible && ((ComboBoxItemAccessible)acc).Item == item);
        }
    }
    /// <summary>
    /// Checked combo box node. It reports one List child and adds the checked list node after the
    /// base children are built.
    /// </summary>
    public class CheckedComboBoxEditAccessible : PopupEditAccessible {
        public CheckedComboBoxEditAccessible(CYMENEX.XtraEditors.Repository.RepositoryItem item) : base(item) {
        }
        protected override ChildrenInfo GetChildrenInfo() {
            ChildrenInfo res = base.GetChildrenInfo();
            res["List"] = 1;
            return res;
        }
        /// <summary>
        /// A direct cast, so an owner edit of another type throws InvalidCastException.
        /// </summary>
        public CheckedComboBoxEdit ComboBox {
            get { return (CheckedComboBoxEdit)Edit; }
        }
        public CYMENEX.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit ComboBoxItem {
            get { return ComboBox.Properties; }
        }
        protected override void OnChildrenCountChangedCore() {
            base.OnChildrenCountChangedCore();
            AddChild(new CheckedComboBoxEditItemsListAccessible(this));
        }
    }
    /// <summary>
    /// Combo box editor node. Its popup child is a list node created through the virtual
    /// CreateListAccessible, which lets subclasses supply a different list node.
    /// </summary>
    public class ComboBoxEditAccessible : PopupEditAccessible {
        public ComboBoxEditAccessible(CYMENEX.XtraEditors.Repository.RepositoryItem item) : base(item) { }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.ComboBox;
        }
        public ComboBoxEdit ComboBox {
            get { return (ComboBoxEdit)Edit; }
        }
        public CYMENEX.XtraEditors.Repository.RepositoryItemComboBox ComboBoxItem {
            get { return ComboBox.Properties; }
        }
        /// <summary>
        /// Reports zero Popup children and one List child, because AddPopupAccessible adds the list
        /// node in place of a popup node.
        /// </summary>
        protected override ChildrenInfo GetChildrenInfo() {
            ChildrenInfo res = base.GetChildrenInfo();
            res["Popup"] = 0;
            res["List"] = 1;
            return res;
        }
        /// <summary>
        /// Scans Children linearly and returns the first list node, or null if children are not
        /// built or none matches.
        /// </summary>
        internal ComboBoxEditItemsListAccessible GetItemListAccessibleObject() {
            if(Children == null) return null;
            foreach(BaseAccessible child in this.Children) {
                if(child is ComboBoxEditItemsListAccessible)
                    return (ComboBoxEditItemsListAccessible)child;
            }
            return null;
        }
        protected override void AddPopupAccessible() {
            AddChild(CreateListAccessible());
        }
        protected virtual ComboBoxEditItemsListAccessible CreateListAccessible() {
            return new ComboBoxEditItemsListAccessible(this);
        }
    }
    /// <summary>
    /// Breadcrumb editor node. It extends the combo box node with one child per visible breadcrumb
    /// node and uses the editor's Path as its name.
    /// </summary>
    public class BreadCrumbEditAccessible : ComboBoxEditAccessible {
        public BreadCrumbEditAccessible(CYMENEX.XtraEditors.Repository.RepositoryItem item) : base(item) { }
        public BreadCrumbEdit BreadCrumbEdit {
            get { return (BreadCrumbEdit)Edit; }
        }
        protected override ChildrenInfo GetChildrenInfo() {
            ChildrenInfo res = base.GetChildrenInfo();
            if(BreadCrumbEdit != null) {
                // Nodes count is the current number of visible nodes, which matches the loop
                // below.
                res["Nodes"] = BreadCrumbEdit.ViewInfo.GetVisibleNodes().Count;
            }
            return res;
        }
        protected override void OnChildrenCountChangedCore() {
            base.OnChildrenCountChangedCore();
            if(BreadCrumbEdit != null) {
                ReadOnlyCollection<BreadCrumbNode> rNodes = BreadCrumbEdit.ViewInfo.GetVisibleNodes();
                // Each child receives its position in the visible-node list, not the node object
                // itself.
                for(int i = 0; i < rNodes.Count; i++)
                    AddChild(new BreadCrumbEditNodeAccessible(BreadCrumbEdit, i));
            }
        }
        protected override string GetName() {
            return BreadCrumbEdit == null ? null : BreadCrumbEdit.Path;
        }
        /// <summary>
        /// Focused is cleared while the view info has a hot node with a non-null Node. Otherwise
        /// the base state is kept unchanged.
        /// </summary>
        protected override AccessibleStates GetState() {
            AccessibleStates res = base.GetState();
            if(BreadCrumbEdit != null && BreadCrumbEdit.ViewInfo != null && BreadCrumbEdit.ViewInfo.HotNode != null && BreadCrumbEdit.ViewInfo.HotNode.Node != null) {
                res &= ~AccessibleStates.Focused;
            }
            return res;
        }
    }
}
