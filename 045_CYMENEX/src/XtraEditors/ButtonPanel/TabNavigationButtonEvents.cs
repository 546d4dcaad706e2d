/*
 * Event argument types that carry a worksheet name. ActiveButtonChangedEventArgs adds a flag for
 * whether a right mouse button click caused the change, and that flag can only be set through the
 * constructor.
 */
using System;

namespace CYMENEX.XtraEditors.ButtonPanel
{
    public class WorksheetEventArgs : EventArgs
    {
        public WorksheetEventArgs(string name)
        {
            this.WorksheetName = name;
        }

        public string WorksheetName { set; get; }
    }

    public class ActiveButtonChangedEventArgs : WorksheetEventArgs
    {
        public ActiveButtonChangedEventArgs(string worksheetName, bool isRightMouseButtonClick)
            : base(worksheetName)
        {
            this.IsRightMouseButtonClick = isRightMouseButtonClick;
        }

        public bool IsRightMouseButtonClick { get; private set; }
    }
}
