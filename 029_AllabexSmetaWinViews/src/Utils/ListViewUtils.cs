/*
 * Sets an UltraListView to Details view, with zero-size item images, a single column, and
 * selection kept visible when the control loses focus. ActivateItem makes one item both the only
 * selected item and the active item; a null item changes nothing.
 */
using Infragistics.Win.UltraWinListView;
using System.Drawing;

namespace Allabex.Smeta.WinViews.Utils
{
    public static class ListViewUtils
    {

        public static void Configure(this UltraListView listView)
        {
            listView.ItemSettings.HideSelection = false;
            listView.View = UltraListViewStyle.Details;
            listView.ViewSettingsList.ImageSize = new Size(0, 0);
            listView.ViewSettingsList.MultiColumn = false;
        }

        public static void ActivateItem(this UltraListView listView, UltraListViewItem item)
        {
            if (item != null)
            {
                listView.SelectedItems.Clear();
                listView.SelectedItems.Add(item);
                listView.ActiveItem = item;
            }
        }

    }
}
