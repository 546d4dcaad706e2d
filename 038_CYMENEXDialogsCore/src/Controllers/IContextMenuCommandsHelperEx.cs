/*
 * Lets a commands helper be given its command provider after it is created.
 */
using CYMENEX.Dialogs.Core.ContextMenu;

namespace CYMENEX.Dialogs.Core.Controllers
{
    internal interface IContextMenuCommandsHelperEx : IContextMenuCommandsHelper
    {
        void SetContextMenuCommandsProvider(IContextMenuCommandsProvider provider);
    }
}
