/*
 * Routes shell change notifications by event code. The code is looked up in a table built once in
 * the constructor. Folder, item and drive events go to the rows update controller, and image
 * updates go to the simple controller. The code must equal one registered constant exactly. Any
 * other value is dropped.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Dialogs.Core.ViewModel;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
	internal class ShellNotificationsController
	{
		/// <summary>
		/// Receives the two absolute PIDLs that came with the notification.
		/// </summary>
		private delegate void ShellEventHandler(IntPtr absolutePidl1, IntPtr absolutePidl2);

		/// <summary>
		/// Single-bit SHCNE event codes from the Windows shell. Each of the eleven constants has
		/// exactly one handler in InitEventsMap.
		/// </summary>
		private const long ShcneRenameitem = 0x1;
		private const long ShcneCreate = 0x2;
		private const long ShcneDelete = 0x4;
		private const long ShcneMkdir = 0x8;
		private const long ShcneRmdir = 0x10;
		private const long ShcneDriveRemoved = 0x80;
		private const long ShcneDriveAdd = 0x100;
		private const long ShcneUpdatedir = 0x1000;
		private const long ShcneUpdateitem = 0x2000;
		private const long ShcneUpdateimage = 0x8000;
		private const long ShcneRenamefolder = 0x20000;

		private readonly SimpleNotificationsController simpleNotificationsController;
		private readonly ShellNotificationsRowsUpdateController rowsUpdateController;
		private readonly Dictionary<Int64, ShellEventHandler> handlers;

		public ShellNotificationsController(KernelViewModel kernelViewModel, KernelRowsManager rowsManager)
		{
			handlers = new Dictionary<Int64, ShellEventHandler>();
			simpleNotificationsController = new SimpleNotificationsController(kernelViewModel);
			rowsUpdateController = new ShellNotificationsRowsUpdateController(rowsManager, kernelViewModel);

			// This must run after both controllers exist, because the method-group delegates bind
			// to those instances.
			InitEventsMap();
		}

		public void HandleEvent(Int64 eventNumber, IntPtr absolutePidl1, IntPtr absolutePidl2)
		{
			ShellEventHandler handler;
			// Unknown or combined codes find no entry, so they are ignored without error.
			if (handlers.TryGetValue(eventNumber, out handler))
			{
				handler(absolutePidl1, absolutePidl2);
			}
		}

		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so each event code may be mapped only once.
		/// </summary>
		private void InitEventsMap()
		{
			handlers.Add(ShcneMkdir, rowsUpdateController.ProcessFolderCreated);
			handlers.Add(ShcneDriveAdd, rowsUpdateController.OnDriveAdded);
			handlers.Add(ShcneRmdir, rowsUpdateController.ProcessFolderRemoved);
			handlers.Add(ShcneDriveRemoved, rowsUpdateController.OnDriveRemoved);
			handlers.Add(ShcneUpdatedir, rowsUpdateController.ProcessFolderUpdated);
			handlers.Add(ShcneRenamefolder, rowsUpdateController.ProcessFolderRenamed);
			handlers.Add(ShcneUpdateitem, rowsUpdateController.ProcessItemUpdated);
			handlers.Add(ShcneRenameitem, rowsUpdateController.ProcessItemRenamed);
			handlers.Add(ShcneCreate, rowsUpdateController.ProcessItemCreated);
			handlers.Add(ShcneDelete, rowsUpdateController.ProcessItemRemoved);
			handlers.Add(ShcneUpdateimage, simpleNotificationsController.ProcessObjectImageUpdated);
		}
	}
}
