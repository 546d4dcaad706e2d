/*
 * Carries a grid view that handlers can read but not replace, because View's setter is private.
 */
using System;
using CYMENEX.XtraGrid.Views.Base;

namespace CYMENEX.XtraDialogs.FileExplorerExtensions
{
    public class ViewEventArgs : EventArgs
    {
        public ViewEventArgs(BaseView view)
        {
            View = view;
        }

        public BaseView View { get; private set; }
    }
}
