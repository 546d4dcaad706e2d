/*
 * Shows an XtraForm as a modal dialog after giving its controls the caller's menu manager and
 * parenting its look-and-feel to the caller's, then returns the dialog's result.
 */
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Internal;
using CYMENEX.Utils.Menu;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Native;
namespace CYMENEX.SyvoRia.Internal {
	public static class SpreadsheetFormHelper {
		internal static DialogResult ShowModalForm(XtraForm form, IWin32Window owner, UserLookAndFeel lookAndFeel, IDXMenuManager menuManager) {
			MenuManagerUtils.SetMenuManager(form.Controls, menuManager);
			form.LookAndFeel.ParentLookAndFeel = lookAndFeel;
			return FormTouchUIAdapter.ShowDialog(form, owner);
		}
	}
}
