/*
 * Pairs a shell item with the change-notification id returned at registration, so deregistration
 * can find it later; id 0 means not tracked.
 */
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Notifications;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
    internal class TrackedItemInfo : ITrackedItemInfo
    {
        public TrackedItemInfo(ShellItem item, uint notifyId)
        {
            this.Item = item;
            this.NotifyId = notifyId;
        }
        public ShellItem Item { get; private set; }
        public uint NotifyId { get; private set; }
    }
}
