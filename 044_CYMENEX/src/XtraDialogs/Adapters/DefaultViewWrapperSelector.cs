/*
 * Picks the view wrapper that will show a dialog's items. Details mode looks for a grid view and
 * every other mode looks for an explorer-style view; if nothing matches, the first available
 * wrapper is used.
 */
using System.Linq;
using CYMENEX.Dialogs.Core.View;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.WinExplorer;

namespace CYMENEX.XtraDialogs.Adapters
{
    internal sealed class DefaultViewWrapperSelector : IViewWrapperSelector
    {

        #region Implemetns IViewWrapperSelector

        public BaseViewWrapper GetViewWrapper(ViewWrapperSelectorInfo info)
        {
            BaseViewWrapper controller;

            if (info.Mode != ViewMode.Details)
            {
                // LastOrDefault means that when several wrappers match, the last one in the
                // sequence wins.
                controller = info.AvailableWrappers.LastOrDefault(c => c.View is WinExplorerView);
            }
            else
            {
                controller = info.AvailableWrappers.LastOrDefault(c => c.View is GridView);
            }
            
            if (controller == null)
            {
                // The result is null only when AvailableWrappers is empty.
                controller = info.AvailableWrappers.FirstOrDefault();
            }

            return controller;
        }

        #endregion
    }
}
