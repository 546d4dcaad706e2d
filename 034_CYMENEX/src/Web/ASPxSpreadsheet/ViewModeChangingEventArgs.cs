/*
 * Event data for a view mode change: it carries the requested mode read-only and inherits Cancel
 * from CancelEventArgs, so a handler can set it.
 */
using System.ComponentModel;

namespace CYMENEX.Web.ASPxSpreadsheet
{
    public class ViewModeChangingEventArgs : CancelEventArgs
    {
        SpreadsheetViewMode newMode;

        public ViewModeChangingEventArgs(SpreadsheetViewMode mode)
        {
            this.newMode = mode;
        }

        public SpreadsheetViewMode NewMode
        {
            get
            {
                return newMode;
            }
        }
    }
}
