/*
 * Builds rich-edit context menus for a Windows Forms control, supplying the base builder's hit
 * test from where the mouse cursor currently is.
 */
using CYMENEX.Utils.Menu;
using CYMENEX.XtraBars;
using CYMENEX.Office;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.IxriVik.Menu {
	#region WinFormsRichEditContentMenuBuilder
	public class WinFormsRichEditContentMenuBuilder : RichEditContentMenuBuilder {
		public WinFormsRichEditContentMenuBuilder(IRichEditControl control, IMenuBuilderUIFactory<RichEditCommand, RichEditCommandId> uiFactory)
			: base(control, uiFactory) {
		}
		protected internal override RichEditHitTestResultCore CalculateCursorHitTestResult() {
			// The cast throws InvalidCastException unless Control is a RichEditControl.
			RichEditControl control = (RichEditControl)Control;
			// Cursor.Position is in screen coordinates, so it is made client-relative and then
			// passed through GetPhysicalPoint before the active view's character-level hit test.
			Point controlPoint = control.PointToClient(Cursor.Position);
			Point physicalPoint = control.GetPhysicalPoint(controlPoint);
			return Control.InnerControl.ActiveView.CalculateHitTest(physicalPoint, DocumentLayoutDetailsLevel.Character);
		}
	}
	#endregion
}
