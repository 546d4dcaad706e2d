/*
 * Exports the drawing objects in a printed pane into a container brick by visiting each drawing
 * box. Pictures, charts, shapes, shape groups and form controls become image bricks that stretch
 * their prerendered image to the box. Unsupported charts, slicers, timelines, SmartArt and ActiveX
 * controls become white text bricks with a red border showing a message for the drawing type.
 * Every box is shifted by the negated pane offset so its bounds are relative to the container.
 */
using System.Drawing;
using CYMENEX.Office.Printing;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.TileLayout.Print;
namespace CYMENEX.SyvoRia.Printing {
	public class DrawingExporter : IDrawingBoxVisitor {
		readonly SheetExporter baseExporter;
		readonly TransformationBrick drawingContainer;
		Point paneOffset;
		readonly float scaleFactor;
		public DrawingExporter(TransformationBrick drawingContainer, Point paneOffset, float scaleFactor, SheetExporter baseExporter) {
			this.drawingContainer = drawingContainer;
			this.paneOffset = paneOffset;
			this.scaleFactor = scaleFactor;
			this.baseExporter = baseExporter;
		}
		/// <summary>
		/// The box calls back into the matching Visit overload, which picks the image path or the
		/// unsupported-object path.
		/// </summary>
		public void ExportDrawingBox(DrawingBox box) {
			box.Visit(this);
		}
		void IDrawingBoxVisitor.Visit(PictureBox box) {
			ExportDrawingBrick(box.Bounds, box.Image, true);
		}
		void IDrawingBoxVisitor.Visit(ChartBox box) {
			ExportDrawingBrick(box.Bounds, box.Image, true);
		}
		void IDrawingBoxVisitor.Visit(ShapeBox box) {
			ExportDrawingBrick(box.Bounds, box.Image, true); 
		}
		void IDrawingBoxVisitor.Visit(GroupShapeBox box) {
			ExportDrawingBrick(box.Bounds, box.Image, true);
		}
		void IDrawingBoxVisitor.Visit(FormControlBox box) {
			ExportDrawingBrick(box.Bounds, box.Image, true);
		}
		void IDrawingBoxVisitor.Visit(UnsupportedChartBox box) {
			ExportUnsupportedDrawingBrick(box.Bounds, box.DrawingType);
		}
		void IDrawingBoxVisitor.Visit(SlicerBox box) {
			ExportUnsupportedDrawingBrick(box.Bounds, box.DrawingType);
		}
		void IDrawingBoxVisitor.Visit(TimelineBox box) {
			ExportUnsupportedDrawingBrick(box.Bounds, box.DrawingType);
		}
		void IDrawingBoxVisitor.Visit(SmartArtGraphicBox box) {
			ExportUnsupportedDrawingBrick(box.Bounds, box.DrawingType);
		}
		void IDrawingBoxVisitor.Visit(ActiveXFormControlBox box) {
			ExportUnsupportedDrawingBrick(box.Bounds, box.DrawingType);
		}
		/// <summary>
		/// The box grows by 1 on each side, so (10,10,100,50) becomes (9,9,102,52). The font is
		/// scaled by the exporter's scale factor.
		/// </summary>
		void ExportUnsupportedDrawingBrick(Rectangle boxBounds, DrawingObjectType type) {
			boxBounds.Offset(-paneOffset.X, -paneOffset.Y);
			boxBounds.Inflate(1, 1);
			SpreadsheetTextBrick brick = baseExporter.CreateSpreadsheetTextBrick(boxBounds);
			brick.BackColor = Color.White;
			brick.BorderColor = Color.Red;
			brick.BorderWidth = 1f;
			brick.Padding = new PaddingInfo(10, 10, 10, 10);
			brick.Text = UnsupportedDrawingRender.GetMessage(type);
			brick.Font = UnsupportedDrawingRender.GetDXFont(scaleFactor);
			drawingContainer.Bricks.Add(brick);
		}
		/// <summary>
		/// Boxes without an image add no brick. Every visitor call passes disposeImage true, so the
		/// brick gets DisposeImage true and the image source gets false as its second argument.
		/// </summary>
		void ExportDrawingBrick(Rectangle boxBounds, DXImage image, bool disposeImage) {
			if (image == null)
				return;
			boxBounds.Offset(-paneOffset.X, -paneOffset.Y);
			OfficeImageBrick brick = baseExporter.CreateOfficeImageBrick(boxBounds);
			if (image != null) {
				brick.ImageSource = new ImageSource(image, !disposeImage);
				brick.DisposeImage = disposeImage;
			}
			brick.BackColor = DXColor.Transparent;
			brick.SizeMode = ImageSizeMode.StretchImage;
			drawingContainer.Bricks.Add(brick);
		}
	}
}
