/*
 * Makes the calendar pick container build time-span panels instead of the base ones, passing each
 * panel its items provider and index.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors.Popups;

namespace CYMENEX.XtraEditors.Popup
{
    public class TimeSpanCalendarPickItemsContainer : CalendarPickItemsContainer
    {
        protected override PickItemsPanel CreatePanel(IItemsProvider itemsProvider, int index)
        {
            return new TimeSpanCalendarPickItemsPanel(this, itemsProvider, index);
        }
    }
}
