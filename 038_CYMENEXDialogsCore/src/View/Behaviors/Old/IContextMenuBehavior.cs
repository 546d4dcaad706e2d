/*
 * Handles one context menu command, with a flag choosing whether events are raised.
 */
using CYMENEX.Dialogs.Core.ContextMenu.Old;
using CYMENEX.Dialogs.Core.Items.Old;

namespace CYMENEX.Dialogs.Core.View.Behaviors.Old
{
    internal interface IContextMenuBehavior
    {
        bool ProcessCommand(ContextMenuCommandEventArgs args, bool raiseEvents);
    }
}
