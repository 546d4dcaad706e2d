/*
 * Gradient mode swatch editor for rectangle gradient modes.
 */
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Design {
	[ToolboxItem(false)]
	public class RectangleGradientModeEditor : GradientModeEditorBase<RectangleGradientMode> {
	}
}
