/*
 * View contract: context menu, optional view mode and icon size, state saving and Destroy.
 */
using CYMENEX.Dialogs.Core.ContextMenu;

namespace CYMENEX.Dialogs.Core.View
{
    public interface IView
    {
        void Destroy();

        IContextMenu QueryContextMenu();

        ViewMode? ViewMode { get; set; }

        int? IconSize { get; set; }

        void SaveState();
    }
}
