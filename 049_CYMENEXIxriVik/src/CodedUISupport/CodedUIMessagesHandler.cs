/*
 * Answers the Coded UI identify-control request by writing an identifier for the sending control
 * into the message result, so a test tool can tell the rich edit control and the two rulers apart.
 */
using System.Security;
using System.Windows.Forms;
using CYMENEX.Utils.CodedUISupport;
using CYMENEX.IxriVik.Ruler;

namespace CYMENEX.IxriVik.CodedUISupport {
	using CYMENEX.IxriVik;
	class CodedUIMessagesHandler {
		[SecuritySafeCritical]
		public static void ProcessCodedUIMessage(ref Message message, object sender) {
			if (CodedUIUtils.IsIdentifyControlMessage(ref message, sender)) {
				// A sender of any other type gets None, stored in the result like the others.
				DXControlsSupported controlID = DXControlsSupported.None;
				if (sender is RichEditControl)
					controlID = DXControlsSupported.RichEditControl_ID;
				else if (sender is HorizontalRulerControl)
					controlID = DXControlsSupported.HorizontalRulerControl_ID;
				else if (sender is VerticalRulerControl)
					controlID = DXControlsSupported.VerticalRulerControl_ID;
				message.Result = new System.IntPtr((int)controlID);
			}
		}
	}
}
