/*
 * Factory whose CreateController builds a new WinPopupController on every call, exposed only as
 * IPopupServiceControl.
 */
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Skins;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.ListControls.Pickers;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Win;

namespace CYMENEX.XtraEditors.Controls {
	public class PopupController {
		public static IPopupServiceControl CreateController() {
			return new WinPopupController();
		}
	}
}
