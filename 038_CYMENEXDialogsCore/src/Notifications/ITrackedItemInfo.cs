/*
 * Registration record that exposes the shell item it tracks.
 */
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.Notifications
{
    public interface ITrackedItemInfo
    {
        ShellItem Item { get; }
    }
}
