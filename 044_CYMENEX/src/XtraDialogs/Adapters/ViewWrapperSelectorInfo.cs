/*
 * Bundles the requested view mode with the candidate wrappers so that DefaultViewWrapperSelector
 * can choose one of them.
 */
using System.Collections.Generic;
using CYMENEX.Dialogs.Core.View;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.WinExplorer;

namespace CYMENEX.XtraDialogs.Adapters
{

    /// <summary>
    /// A default instance leaves AvailableWrappers null, and the selector's LINQ calls reject a
    /// null source, so create instances through the constructor.
    /// </summary>
    public struct ViewWrapperSelectorInfo
    {

        #region Constructors

        public ViewWrapperSelectorInfo(ViewMode mode, IEnumerable<BaseViewWrapper> availableControllers)
        {
            Mode = mode;
            AvailableWrappers = availableControllers;
        }

        #endregion

        #region Public Properties

        public ViewMode Mode { get; private set; }

        public IEnumerable<BaseViewWrapper> AvailableWrappers { get; private set; }

        #endregion
    }
}
