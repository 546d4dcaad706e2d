/*
 * Enumerations of an alert button's visual states and whether it behaves as a plain or check
 * button.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
namespace CYMENEX.XtraBars.Alerter {
	#region enums
	public enum AlertButtonState { Normal, Hot, Pressed, NormalChecked, HotChecked, PressedChecked }
	public enum AlertButtonStyle { Button, CheckButton }
	#endregion
}
