/*
 * Carries a grid view in a settable View property, so handlers can replace it.
 */
using System;
using CYMENEX.XtraGrid.Views.Base;

namespace CYMENEX.XtraDialogs.FileExplorerExtensions
{
    public class QueryViewEventArgs : EventArgs
    {
        public QueryViewEventArgs(BaseView view)
        {
            View = view;
        }

        public BaseView View { get; set; }
    }
}
