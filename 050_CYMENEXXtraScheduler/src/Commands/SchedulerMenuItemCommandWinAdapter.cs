/*
 * Builds a plain scheduler menu item for a command, wiring clicks and updates to the adapter, and
 * tags it with the command's menu id and the requested priority.
 */
#region using

using System;
using System.Drawing;

using CYMENEX.XtraScheduler;

using CYMENEX.Utils.Accessibility;
using CYMENEX.Utils.Commands;
using CYMENEX.Utils.Menu;

#endregion

namespace CYMENEX.XtraScheduler.Commands {
	#region SchedulerMenuItemCommandWinAdapter
	public class SchedulerMenuItemCommandWinAdapter : DXMenuItemCommandAdapter<SchedulerMenuItemId> {
		public SchedulerMenuItemCommandWinAdapter(SchedulerCommand command)
			: base(command) {
		}
		public override IDXMenuItem<SchedulerMenuItemId> CreateMenuItem(DXMenuItemPriority priority) {
			SchedulerMenuItem item = new SchedulerMenuItem(Command.MenuCaption, new System.EventHandler(OnClick), null, new System.EventHandler(OnUpdate));
			if (CYMENEX.XtraEditors.WindowsFormsSettings.GetAllowDefaultSvgImages())
				item.ImageOptions.SvgImage = Command.SvgImage;
			// The SVG image wins when default SVG images are allowed and the command supplies one.
			// Otherwise the large and small raster images are copied, each only if it is not null.
			if (item.ImageOptions.SvgImage == null) {
				Image largeImage = Command.LargeImage;
				if (largeImage != null)
					item.LargeImage = largeImage;
				Image image = Command.Image;
				if (image != null)
					item.ImageOptions.Image = image;
			}
			SchedulerCommand command = (SchedulerCommand)Command;
			item.Id = command.MenuId;
			item.Priority = priority;
			return item;
		}
	}
	#endregion
}
