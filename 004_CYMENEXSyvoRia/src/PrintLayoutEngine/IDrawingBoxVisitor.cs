/*
 * Declares a visitor contract with a separate Visit overload for each of nine print-layout
 * drawing-box types, chosen by overload resolution on the box's static type.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public interface IDrawingBoxVisitor {
		void Visit(PictureBox value);
		void Visit(ChartBox value);
		void Visit(ShapeBox value);
		void Visit(GroupShapeBox value);
		void Visit(UnsupportedChartBox value);
		void Visit(SlicerBox value);
		void Visit(TimelineBox value);
		void Visit(FormControlBox value);
		void Visit(SmartArtGraphicBox value);
	}
}
