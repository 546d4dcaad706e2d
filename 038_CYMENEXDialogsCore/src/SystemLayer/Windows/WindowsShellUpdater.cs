/*
 * Watches the shell for changes through a window's message hook and passes each notification to
 * ShellNotificationsController. It also keeps a list of items registered with their system
 * provider. The constructor subscribes to the window's WndProc and Destroyed events. Destruction
 * of the window and Dispose both unsubscribe those events and unregister every tracked item. Each
 * message with the notify id is locked, its two PIDLs and event code are read and dispatched, and
 * then it is unlocked.
 */
using CYMENEX.Dialogs.Core.Base.Helpers;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Notifications;
using CYMENEX.Dialogs.Core.Services;
using CYMENEX.Dialogs.Core.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
	internal sealed class WindowsShellUpdater : ISystemUpdater
	{
		/// <summary>
		/// Only window messages with this id are treated as shell change notifications. All others
		/// return at once.
		/// </summary>
		private const int ShellNotifyMessage = 1224;

		public readonly KernelViewModel kernelViewModel;
		public readonly IWindowPresenterProvider windowPresenterProvider;
		private readonly IWindowNotifier windowNotifier;
		private readonly List<ITrackedItemInfo> trackedItems;
		private readonly ShellNotificationsController updateController;
		
		public WindowsShellUpdater(KernelViewModel kernelViewModel)
		{
			this.kernelViewModel = kernelViewModel;
			this.windowPresenterProvider = kernelViewModel.WindowPresenterProvider;
			this.windowNotifier = windowPresenterProvider.GetWindowNotifier();

			this.trackedItems = new List<ITrackedItemInfo>();
			updateController = new ShellNotificationsController(kernelViewModel, kernelViewModel.RowsManager);
			
			SubscribePlatformEvents();
		}

		void SubscribePlatformEvents()
		{
			windowNotifier.WndProc += WndProc;
			windowNotifier.Destroyed += PlatformShellNotifierOnDestroyed;
		}

		void UnsubscribePlatformEvents()
		{
			windowNotifier.WndProc -= WndProc;
			windowNotifier.Destroyed -= PlatformShellNotifierOnDestroyed;
		}

		void PlatformShellNotifierOnDestroyed(Object sender, EventArgs e)
		{
			ReleaseResources();
		}

		void WndProc(Object sender, WndProcEventArgs args)
		{
			if(args.Message != ShellNotifyMessage)
			{
				return;
			}

			// WParam and LParam are the handles that SHChangeNotification_Lock needs to return the
			// PIDL array and the event code.
			IntPtr hNotifyLock = args.WParam;
			IntPtr hNotifyCode = args.LParam;

			IntPtr pShellNotificationItems;
			long shellNotification;
			IntPtr hChangeNotify = NativeMethods.Shell.
				SHChangeNotification_Lock(hNotifyLock, hNotifyCode, out pShellNotificationItems, out shellNotification);

			// If the lock fails, the message is left unprocessed.
			if(IntPtr.Zero == hChangeNotify)
			{
				return;
			}

			IntPtr pidl1 = IntPtr.Zero;
			IntPtr pidl2 = IntPtr.Zero;

			pidl1 = MarshalHelper.ReadIntPtr(pShellNotificationItems, 0);
			// The second PIDL follows the first at one pointer size, which is 4 bytes in a 32-bit
			// process and 8 in a 64-bit one.
			pidl2 = MarshalHelper.ReadIntPtr(pShellNotificationItems, MarshalHelper.SizeOf(typeof(IntPtr)));

			// Dispatch runs while the lock is held, so handlers may use the PIDLs only until they
			// return.
			HandleEvent(shellNotification, pidl1, pidl2);
		
			// The message is marked handled, with result 1, only when the unlock succeeds.
			if(NativeMethods.Shell.SHChangeNotification_Unlock(hChangeNotify))
			{
				args.Processed = true;
				args.Result = (IntPtr)1;
			}
		}

		public void HandleEvent(long eventNumber, IntPtr pidl1, IntPtr pidl2)
		{
			updateController.HandleEvent(eventNumber, pidl1, pidl2);
		}

		/// <summary>
		/// A null info means no match was found, so the call is a no-op. Otherwise the item leaves
		/// the list before its provider unregisters it.
		/// </summary>
		private void UnregisterTrackedItems(ITrackedItemInfo info)
		{
			if(info == null)
			{
				return;
			}

			trackedItems.Remove(info);
			info.Item.SystemProvider.UnregisterItemFromNotificationSystem(info, this);
		}

		private void UnregisterAllTrackedItems()
		{
			// The loop walks a snapshot because UnregisterTrackedItems removes entries from the
			// list, and changing a List during foreach would throw.
			foreach(ITrackedItemInfo trackedItemInfo in trackedItems.ToArray())
			{
				UnregisterTrackedItems(trackedItemInfo);
			}

			trackedItems.Clear();
		}

		public void UnregisterTrackItem(ShellItem item)
		{
			if(item == null)
			{
				throw new ArgumentNullException("item");
			}

			// Static Equals tolerates null on either side when an item is compared.
			UnregisterTrackedItems(trackedItems.FirstOrDefault(info => Equals(info.Item, item)));
		}

		public void RegisterTrackItem(ShellItem item)
		{
			if(item == null)
			{
				throw new ArgumentNullException("item");
			}

			// An item that is already tracked is not registered again, so each item holds at most
			// one registration.
			bool itemRegistered = trackedItems.Any(x => Equals(x.Item, item));
			if(itemRegistered)
			{
				return;
			}

			RegisterItemCore(item, SystemEventsType.AllEventsExceptActTypes);
		}

		private void RegisterItemCore(ShellItem item, SystemEventsType events)
		{
			// The provider returns the tracking info, which is kept so the registration can be
			// undone later.
			ITrackedItemInfo itemInfo = item.SystemProvider.RegisterItemInNotificationSystem(events, this);
			trackedItems.Add(itemInfo);
		}

		#region IDisposable Members

		private bool disposedValue;

		/// <summary>
		/// Only this path sets disposedValue. A release triggered by window destruction leaves the
		/// flag unset, so a later Dispose runs ReleaseResources again.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if(disposedValue)
				return;

			if(disposing)
			{
				ReleaseResources();
			}

			disposedValue = true;
		}

		private void ReleaseResources()
		{
			UnsubscribePlatformEvents();
			UnregisterAllTrackedItems();
		}

		public void Dispose()
		{
			Dispose(true);
		}

		#endregion
	}
}
