/*
 * Declares inline extents, effect extent, actual size and a flag disabling history.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Model {
	public interface IDrawingObjectInlineProperties {
		bool DisableHistory { get; set; }
		int ExtentWidth { get; set; }
		int ExtentHeight { get; set; }
		DrawingObjectEffectExtent EffectExtent { get; set; }
		int ActualWidth { get; }
		int ActualHeight { get; }
	}
}
