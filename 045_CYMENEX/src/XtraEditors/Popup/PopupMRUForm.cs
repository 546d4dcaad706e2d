/*
 * Shows a combo editor's list, filtered by the owner's auto-search text each time the popup is
 * about to show. A counter suppresses the owner refresh that visible-row-count changes would
 * otherwise trigger during that filtering.
 */
using System.Windows.Forms;
using System.ComponentModel;

using CYMENEX.Skins;
using CYMENEX.Data;
using CYMENEX.Data.Filtering;
using CYMENEX.Utils;

using CYMENEX.XtraEditors.Helper;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.Popup
{
    [ToolboxItem(false)]
    public class PopupMRUForm : PopupListBoxForm
    {
        int lockChanges;
        public PopupMRUForm(ComboBoxEdit ownerEdit) : base(ownerEdit) { }

        protected internal override void OnBeforeShowPopup()
        {
            base.OnBeforeShowPopup();
            // The finally block keeps the counter balanced if filtering throws, so later row-count
            // changes still refresh the owner.
            lockChanges++;
            try
            {
                SetMruFilter(OwnerEdit.GetAutoSearchTextFilter());
            }
            finally
            {
                lockChanges--;
            }
        }

        public virtual void SetMruFilter(string text)
        {
            // Filtering only runs for the standard editable text style. The list is filtered by
            // the given text.
            if (OwnerEdit == null || Properties.TextEditStyle != TextEditStyles.Standard) return;
            // Clears the selection before the list contents change.
            SelectedItemIndex = -1;
            ListBox.SetFilter(text);
        }

        protected override void SetupListBoxOnShow()
        {
            ListBox.HotTrackItems = false;
        }

        protected internal override void OnVisibleRowCountChanged()
        {
            // Only changes made outside OnBeforeShowPopup's filtering refresh the owner popup.
            if (lockChanges != 0) return;
            OwnerEdit.RefreshPopup();
        }
    }
}
