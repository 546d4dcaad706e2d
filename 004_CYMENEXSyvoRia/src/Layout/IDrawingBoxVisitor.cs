/*
 * A visitor with one Visit overload for each of the ten drawing-box kinds; adding a box kind needs
 * a new overload here and in every implementer.
 */
namespace CYMENEX.SyvoRia.Layout {
    public interface IDrawingBoxVisitor {
        void Visit(PictureBox value);
        void Visit(ChartBox value);
        void Visit(ShapeBox value);
        void Visit(GroupShapeBox value);
        void Visit(SimpleDrawingBox value);
        void Visit(UnsupportedChartBox value);
        void Visit(SlicerBox value);
        void Visit(TimelineBox value);
        void Visit(FormControlBox value);
        void Visit(SmartArtGraphicBox value);
    }
}
