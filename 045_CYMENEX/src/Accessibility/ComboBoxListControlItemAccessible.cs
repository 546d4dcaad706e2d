/*
 * Accessibility object for one item of a combo box's popup list. Its default action selects the
 * item in the owning ComboBoxEdit by index and closes the popup. It falls back to the base list
 * behavior when the list is not a PopupListBox or has no owner edit. Items drawn with HTML report
 * an extra child and add an HTML accessible child in the same way as checked list box items.
 */
using System;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Popup;
using CYMENEX.Utils.Html;

namespace CYMENEX.Accessibility
{
    public class ComboBoxListControlItemAccessible : ListControlItemAccessible
    {

        public ComboBoxListControlItemAccessible(ComboBoxListBoxAccessible accessible, int index) :
            base(accessible, index) { }

        object Item => ListAccessible?.GetItem(Index);

        protected ComboBoxListBoxAccessible ListAccessible => base.ListAccessible as ComboBoxListBoxAccessible;

        /// <summary>
        /// This is null when the list control is not a PopupListBox or its owner edit is null.
        /// </summary>
        ComboBoxEdit OwnerEdit => (ListAccessible?.ListControl as PopupListBox)?.OwnerEdit;

        protected override void DoDefaultAction()
        {
            var owner = OwnerEdit;
            if (owner != null)
            {
                // The selection is set on the edit first, and then the popup is closed in Normal
                // mode.
                owner.SelectedIndex = Index;
                owner.ClosePopup(PopupCloseMode.Normal);
            }
            else
                base.DoDefaultAction();
        }

        protected override ChildrenInfo GetChildrenInfo()
        {
            var res = base.GetChildrenInfo();
            // The view info is reached through the popup list itself, so a list that is not a
            // PopupListBox reports no HTML entry.
            var item = (ListAccessible?.ListControl as PopupListBox)?.ViewInfo.GetItemByIndex(Index);
            if (item != null && item.UseHtml)
            {
                res["HTML"] = 1;
            }
            return res;
        }

        protected override void OnChildrenCountChanged()
        {
            base.OnChildrenCountChanged();
            var item = (ListAccessible.ListControl as PopupListBox)?.ViewInfo.GetItemByIndex(Index);
            if (item != null && item.UseHtml)
            {
                var client = item.TileItemInfo?.Item;
                if (client != null)
                    AddChild(DxHtmlBaseAccessible.CreateDxHtmlAccessible(client));
            }
        }

    }
}
