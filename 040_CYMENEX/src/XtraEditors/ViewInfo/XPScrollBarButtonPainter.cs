/*
 * Draws XP-themed scroll bar arrow buttons by mapping each ScrollButton to a predefined button
 * kind for the XP advanced button painter.
 */
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors.ViewInfo {
	public class XPScrollBarButtonPainter : ScrollBarButtonPainterBase {
		protected override ObjectPainter CreateButtonPainter() {
			return new XPAdvButtonPainter();
		}
		protected override ObjectInfoArgs CreateInfoArgs(ScrollBarButtonInfoArgs e) {
			// The button kind is set at construction; cache, bounds and state are copied from the
			// scroll bar arguments.
			XPAdvButtonInfoArgs xpButtonInfoArgs = new XPAdvButtonInfoArgs(GetButton(e.ScrollButton));
			xpButtonInfoArgs.Cache = e.Cache;
			xpButtonInfoArgs.Bounds = e.Bounds;
			xpButtonInfoArgs.State = e.State;
			return xpButtonInfoArgs;
		}
		/// <summary>
		/// Reports that no separate arrow is needed for these buttons.
		/// </summary>
		protected override bool NeedToDrawArrow { get { return false; } }
		private ButtonPredefines GetButton(ScrollButton scrollButton) {
			switch(scrollButton) {
				case ScrollButton.Up:
					return ButtonPredefines.Up;
				case ScrollButton.Left:
					return ButtonPredefines.Left;
				case ScrollButton.Right:
					return ButtonPredefines.Right;
				// Down, and any value not listed above, maps to the Down button.
				default:
					return ButtonPredefines.Down;
			}
		}
	}
}
