/*
 * Keeps a stack of table background colors, where a transparent or empty push inherits the current
 * color. ActualColor is therefore the most recent real color pushed, or empty when the stack is
 * empty.
 */
using CYMENEX.Utils;
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.IxriVik.Model {
	class TableBackColors {
		readonly Stack<Color> tableBackgroundColorStack = new Stack<Color>();
		public Color ActualColor { get { return tableBackgroundColorStack.Count > 0 ? tableBackgroundColorStack.Peek() : DXColor.Empty; } }
		public void PushColor(Color color) {
			if (DXColor.IsTransparentOrEmpty(color))
				color = ActualColor;
			tableBackgroundColorStack.Push(color);
		}
		public void PopColor() {
			tableBackgroundColorStack.Pop();
		}
	}
}
