/*
 * Handles notifications that need no per-item work: an image update ignores both PIDLs and asks
 * the view model to refresh images.
 */
using System;
using CYMENEX.Dialogs.Core.ViewModel;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
	internal class SimpleNotificationsController
	{
		private readonly KernelViewModel kernelViewModel;

		public SimpleNotificationsController(KernelViewModel kernelViewModel)
		{
			this.kernelViewModel = kernelViewModel;
		}

		public void ProcessObjectImageUpdated(IntPtr absolutePidl1, IntPtr absolutePidl2)
		{
			kernelViewModel.RaiseRefreshImages();
		}
	}
}
