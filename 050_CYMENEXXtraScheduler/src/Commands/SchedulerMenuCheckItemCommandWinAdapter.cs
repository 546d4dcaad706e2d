/*
 * Wraps a scheduler command as a checkable menu item that takes the command's caption, starts
 * unchecked and sends check changes and updates back to the adapter's handlers. Images follow the
 * same order as the plain menu adapter. The difference is that the small image comes from
 * ChangeAppointmentPropertyImageCommand's own Image when the command is of that type.
 */
#region using

using System.Drawing;

using CYMENEX.XtraScheduler;

using CYMENEX.Utils.Accessibility;
using CYMENEX.Utils.Commands;
using CYMENEX.Utils.Menu;

#endregion

namespace CYMENEX.XtraScheduler.Commands {
	public class SchedulerMenuCheckItemCommandWinAdapter : DXMenuCheckItemCommandAdapter<SchedulerMenuItemId> {
		public SchedulerMenuCheckItemCommandWinAdapter(SchedulerCommand command)
			: base(command) {
		}
		public override IDXMenuCheckItem<SchedulerMenuItemId> CreateMenuItem(string groupId) {
			SchedulerMenuCheckItem item = new SchedulerMenuCheckItem(Command.MenuCaption, false, null, new System.EventHandler(OnCheckedChanged), new System.EventHandler(OnUpdate));
			SchedulerCommand command = (SchedulerCommand)Command;
			if (CYMENEX.XtraEditors.WindowsFormsSettings.GetAllowDefaultSvgImages())
				item.ImageOptions.SvgImage = Command.SvgImage;
			// Raster images are used only when no SVG was assigned, either because default SVG
			// images are turned off or because the command has none.
			if (item.ImageOptions.SvgImage == null) {
				Image largeImage = Command.LargeImage;
				if (largeImage != null)
					item.LargeImage = largeImage;
				Image image = GetCommandImage();
				if (image != null)
					item.ImageOptions.Image = image;
			}
			item.Id = command.MenuId;
			return item;
		}
		protected Image GetCommandImage() {
			ChangeAppointmentPropertyImageCommand propertyImgageCommand = Command as ChangeAppointmentPropertyImageCommand;
			if (propertyImgageCommand != null)
				return propertyImgageCommand.Image;
			return Command.Image;
		}
	}
}
