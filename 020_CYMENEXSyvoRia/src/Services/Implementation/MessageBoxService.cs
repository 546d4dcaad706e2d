/*
 * Shows skinned message boxes through XtraMessageBox, each owned by the stored control and drawn
 * with the stored look and feel. The methods differ only in the buttons, icon and title they pass,
 * and in how the pressed button comes back: as a portable result via ToPortable, or as a bool.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Spreadsheet;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.SyvoRia.Native;
using CYMENEX.SyvoRia.Office.Core.Services;
using System.Windows.Forms;

namespace CYMENEX.SyvoRia.Services.Implementation {
	public class MessageBoxService : IMessageBoxService {
		readonly Control control;
		readonly UserLookAndFeel lookAndFeel;
		public MessageBoxService(Control control, UserLookAndFeel lookAndFeel) {
			Guard.ArgumentNotNull(control, "control");
			Guard.ArgumentNotNull(lookAndFeel, "lookAndFeel");
			this.control = control;
			this.lookAndFeel = lookAndFeel;
		}
		public Portable.PortableDialogResult ShowMessage(string message, string title, Portable.PortableMessageBoxIcon icon) {
			return XtraMessageBox.Show(lookAndFeel, (IWin32Window)control, message, title, MessageBoxButtons.OK, icon).ToPortable();
		}
		/// <summary>
		/// Picks buttons and icon from the validation error style: Stop gives Retry/Cancel with an
		/// error icon, and Warning gives Yes/No/Cancel with a warning icon.
		/// </summary>
		public Portable.PortableDialogResult ShowDataValidationDialog(string message, string title, DataValidationErrorStyle errorStyle) {
			MessageBoxButtons buttons;
			MessageBoxIcon icon;
			if (errorStyle == DataValidationErrorStyle.Stop) {
				buttons = MessageBoxButtons.RetryCancel;
				icon = MessageBoxIcon.Error;
			} else if (errorStyle == DataValidationErrorStyle.Warning) {
				buttons = MessageBoxButtons.YesNoCancel;
				icon = MessageBoxIcon.Warning;
			} else {
				buttons = MessageBoxButtons.OKCancel;
				icon = MessageBoxIcon.Information;
			}
			return XtraMessageBox.Show(lookAndFeel, (IWin32Window)control, message, title, buttons, icon).ToPortable();
		}
		/// <summary>
		/// Returns true only when OK is pressed, so Cancel yields false. The title is the
		/// application's product name, as in the other fixed-button methods below.
		/// </summary>
		public bool ShowOkCancelMessage(string message) {
			return DialogResult.OK == XtraMessageBox.Show(lookAndFeel, (IWin32Window)control, message, Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
		}
		public bool ShowYesNoMessage(string message) {
			return DialogResult.Yes == XtraMessageBox.Show(lookAndFeel, (IWin32Window)control, message, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
		}
		public Portable.PortableDialogResult ShowYesNoCancelMessage(string message) {
			return XtraMessageBox.Show(lookAndFeel, (IWin32Window)control, message, Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information).ToPortable();
		}
	}
}
