/*
 * Gradient mode swatch editor for polygon gradient modes.
 */
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Design {
	[ToolboxItem(false)]
	public class PolygonGradientModeEditor : GradientModeEditorBase<PolygonGradientMode> {
	}
}
