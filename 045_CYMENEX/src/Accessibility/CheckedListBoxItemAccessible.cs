/*
 * Accessibility object for one item of a checked list box, shown as a check button whose default
 * action toggles the item's checked state. Enabled and checked state are read from the owning
 * control by index on each call. Both are false when the owner is not a BaseCheckedListBoxControl.
 * Items drawn with HTML report an extra child and get an HTML accessible child when the child
 * count changes.
 */
using System;
using System.Windows.Forms;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors;
using CYMENEX.Utils.Html;

namespace CYMENEX.Accessibility
{
    public class CheckedListBoxItemAccessible : ListControlItemAccessible
    {
        public CheckedListBoxItemAccessible(CheckedListBoxAccessible accessible, int index) :
            base(accessible, index)
        {
        }
        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.CheckButton;
        }
        protected override string GetDefaultAction()
        {
            if (Enabled)
            {
                // The action text names what the action will do, so an unchecked item offers
                // "check" and a checked one "uncheck".
                if (Checked == false) return GetString(AccStringId.AccActionCheck);
                return GetString(AccStringId.AccActionUncheck);
            }
            return base.GetDefaultAction();
        }
        protected override void DoDefaultAction()
        {
            // A disabled item is not toggled; the default action only selects it in the list.
            if (!Enabled)
            {
                ListBox.SelectedIndex = Index;
                return;
            }

            // Checked is read before the call, so the item flips to the opposite of its current
            // state.
            ListBox.SetItemChecked(Index, !Checked);
        }
        protected override AccessibleStates GetState()
        {
            AccessibleStates states = base.GetState();
            if (Checked) states |= AccessibleStates.Checked;
            // A disabled item keeps its checked flag and is also marked Unavailable.
            if (!Enabled) states |= AccessibleStates.Unavailable;
            return states;
        }
        protected bool Enabled
        {
            get { return ListBox?.GetItemEnabledCore(Index) ?? false; }
        }
        protected bool Checked
        {
            get { return ListBox?.GetItemChecked(Index) ?? false; }
        }
        protected BaseCheckedListBoxControl ListBox
        {
            get { return GetOwnerControl() as BaseCheckedListBoxControl; }
        }
        protected override ChildrenInfo GetChildrenInfo()
        {
            var res = base.GetChildrenInfo();
            var item = ListBox?.ViewInfo.GetItemByIndex(Index);
            // Only HTML-rendered items add the HTML entry, which matches the child added in
            // OnChildrenCountChanged.
            if (item != null && item.UseHtml)
            {
                res["HTML"] = 1;
            }
            return res;
        }
        protected override void OnChildrenCountChanged()
        {
            base.OnChildrenCountChanged();
            var item = ListBox?.ViewInfo.GetItemByIndex(Index);
            if (item != null && item.UseHtml)
            {
                var client = item.TileItemInfo?.Item;
                // No HTML child is added when the item has no tile item to render.
                if (client != null)
                    AddChild(DxHtmlBaseAccessible.CreateDxHtmlAccessible(client));
            }
        }
    }
}
