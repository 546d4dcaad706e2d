/*
 * Declares the two button styles: push button and check button.
 */
using System.Windows.Forms;

namespace CYMENEX.XtraBars.Docking2010 {
	#region ButtonStyle
	public enum ButtonStyle {
		PushButton, CheckButton
	}
	#endregion
}
