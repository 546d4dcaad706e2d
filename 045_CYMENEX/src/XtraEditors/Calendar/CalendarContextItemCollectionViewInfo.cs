/*
 * Makes context items on a calendar cell take their default text color from that cell's appearance
 * when the owner is a calendar cell.
 */
using CYMENEX.Utils;
using System.Drawing;

namespace CYMENEX.XtraEditors.Calendar
{
    internal class CalendarContextItemCollectionViewInfo : ContextItemCollectionViewInfo
    {
        public CalendarContextItemCollectionViewInfo(ContextItemCollection collection, ContextItemCollectionOptions options, ISupportContextItems owner) : base(collection, options, owner)
        {
        }
        protected override Color GetItemsDefaultForeColor()
        {
            CalendarCellViewInfo cell = Owner as CalendarCellViewInfo;
            if (cell != null)
            {
                return cell.Appearance.ForeColor;
            }

            // Any other owner type, or a null owner, falls back to the base default color.
            return base.GetItemsDefaultForeColor();
        }
    }
}
