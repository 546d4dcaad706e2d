/*
 * Tracks shell items for change notifications: register each item, unregister it when done, and
 * dispose the updater.
 */
using System;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.Notifications
{
    public interface ISystemUpdater : IDisposable
    {
        void RegisterTrackItem(ShellItem item);

        void UnregisterTrackItem(ShellItem item);
    }
}
