/*
 * Declares a visitor with a Visit overload for each of ten tile print drawing-box types, one of
 * which is an ActiveX form control box.
 */
namespace CYMENEX.SyvoRia.TileLayout.Print {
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
		void Visit(ActiveXFormControlBox value);
	}
}
