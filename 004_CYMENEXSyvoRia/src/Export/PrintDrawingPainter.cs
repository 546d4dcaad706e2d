/*
 * Draws each drawing box onto an export graphics surface for print output by double dispatch: Draw
 * hands the box to its Visit method, which calls back the overload for the box's concrete type.
 * Pictures, charts, shapes, group shapes and form controls are drawn as ready-made images
 * stretched to the box bounds. Unsupported charts, slicers, timelines, ActiveX controls and
 * SmartArt get a white framed placeholder with a message instead.
 */
using CYMENEX.Drawing;
using CYMENEX.Drawing.Drawing2D;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout.Print;
using System.Drawing;

namespace CYMENEX.SyvoRia.Export {
    public class PrintDrawingPainter : DrawingPainterBase, IDrawingBoxVisitor {
        private readonly IExportGraphics graphics;
        public PrintDrawingPainter(DocumentModel documentModel, IExportGraphics graphics) : base(documentModel) {
            this.graphics = graphics;
        }
        public override void Draw(DrawingBox box) {
            box.Visit(this);
        }
        /// <summary>
        /// The image stream is preferred over the image, and with neither set nothing is drawn for
        /// the box.
        /// </summary>
        void IDrawingBoxVisitor.Visit(PictureBox box) {
            if (box.ImageStream != null)
                graphics.DrawImage(box.ImageStream, box.Bounds);
            else if (box.Image != null)
                graphics.DrawImage(box.Image, box.Bounds);
        }
        void IDrawingBoxVisitor.Visit(ChartBox box) {
            graphics.DrawImage(box.Image, box.Bounds);
        }
        void IDrawingBoxVisitor.Visit(ShapeBox box) {
            graphics.DrawImage(box.Image, box.Bounds);
        }
        void IDrawingBoxVisitor.Visit(GroupShapeBox box) {
            graphics.DrawImage(box.Image, box.Bounds);
        }
        void IDrawingBoxVisitor.Visit(FormControlBox box) {
            graphics.DrawImage(box.Image, box.Bounds);
        }
        void IDrawingBoxVisitor.Visit(UnsupportedChartBox box) {
            DrawUnsupportedDrawing(box);
        }
        void IDrawingBoxVisitor.Visit(SlicerBox box) {
            DrawUnsupportedDrawing(box);
        }
        void IDrawingBoxVisitor.Visit(TimelineBox box) {
            DrawUnsupportedDrawing(box);
        }
        void IDrawingBoxVisitor.Visit(ActiveXFormControlBox box) {
            DrawUnsupportedDrawing(box);
        }
        void IDrawingBoxVisitor.Visit(SmartArtGraphicBox box) {
            DrawUnsupportedDrawing(box);
        }
        /// <summary>
        /// Order matters: the white fill covers the area first, then the frame and the message are
        /// drawn on top of it.
        /// </summary>
        protected override void DrawUnsupportedDrawing(DrawingBox box) {
            string message = UnsupportedDrawingRender.GetMessage(box.DrawingType);
            graphics.FillRectangle(DXBrushes.White, box.Bounds);
            graphics.DrawRectangle(UnsupportedPen, box.Bounds);
            // Shrinks the bounds by 150 units on every side, so the text area is 300 units
            // narrower and shorter; a 1000x600 box at (0,0) gives a 700x300 text area at
            // (150,150).
            Rectangle r = Rectangle.Inflate(box.Bounds, -50 * 3, -50 * 3);
            graphics.DrawString(message, UnsupportedFontInfo, DXColor.Black, r, DXStringFormat.Create(Drawing.Internal.DXStringFormatPrototypeKind.Default));
        }
    }
}
