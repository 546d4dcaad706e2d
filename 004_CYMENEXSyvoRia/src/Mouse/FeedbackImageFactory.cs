/*
 * Renders a drawing box into an image used as drag feedback. CreateImage calls box.Visit(this),
 * which dispatches to the matching Visit overload. Each overload stores its image in the shared
 * result field. Pictures, shapes and group shapes also store the service's ActualBounds. Pictures,
 * shapes and groups come from the document's shape image service, and charts are drawn by their
 * controller. Simple drawings and unsupported kinds are drawn with GDI+. CreateImage resets
 * neither field, so a Visit that returns early leaves the values from an earlier call.
 */
using System.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Mouse {
	#region FeedbackImageFactory
	public class FeedbackImageFactory : IDrawingBoxVisitor {
		/// <summary>
		/// Only the ChartBox visit clears this before working; the other visits leave it unchanged
		/// when they return early.
		/// </summary>
		OfficeImage result;
		/// <summary>
		/// Written only by the picture, shape and group visits; charts, simple drawings and
		/// placeholders leave it unchanged.
		/// </summary>
		Rectangle actualBounds = Rectangle.Empty;
		public OfficeImage CreateImage(DrawingBox box) {
			box.Visit(this);
			return result;
		}
		public Rectangle ActualBounds { get { return actualBounds; } }
		public void Visit(PictureBox value) {
			Picture picture = value.Picture;
			// Without the service, or when it yields no image, the visit returns without touching
			// result or actualBounds.
			Services.IShapeImageService shapeImageService = picture.DocumentModel.GetService<Services.IShapeImageService>();
			if (shapeImageService == null)
				return;
			Services.ImageResult imageResult = shapeImageService.GetImage(picture, value.Bounds);
			if (imageResult == null)
				return;
			result = Office.Utils.OfficeImage.CreateImage(imageResult.Image);
			actualBounds = imageResult.ActualBounds;
		}
		public void Visit(ChartBox value) {
			// Cleared first, so a chart without a factory or controller produces null rather than
			// an earlier image.
			result = null;
			IChartBase chart = value.Chart;
			Services.IChartControllerFactoryService factoryService = chart.DocumentModel.GetService<Services.IChartControllerFactoryService>();
			CYMENEX.Charts.Model.ModelControllerFactoryBase factory = factoryService != null ? factoryService.CreateFactory(chart) : null;
			if (factory == null || chart.Controller == null)
				return;
			Rectangle bound = value.Bounds;
			// The bitmap matches the box size and the chart is rendered into ModelRect(0, 0,
			// width, height), so a 300x200 box gives a 300x200 image drawn from its origin.
			CYMENEX.Drawing.DXImage image = new CYMENEX.Drawing.DXBitmap(bound.Width, bound.Height);
			using (CYMENEX.Drawing.Internal.IDXGraphics dxGraphics = image.CreateGraphics()) {
				CYMENEX.Charts.Model.ModelRect rect = new CYMENEX.Charts.Model.ModelRect(0, 0, bound.Width, bound.Height);
				chart.Controller.RenderChart(factory.CreateRenderContext(rect, dxGraphics));
			}
			if (chart.Is3DChart)
				image.FlipVertical();
			result = OfficeImage.CreateImage(image);
		}
		public void Visit(ShapeBox value) {
			ModelShapeBase shape = value.Shape;
			Services.IShapeImageService shapeImageService = shape.DocumentModel.GetService<Services.IShapeImageService>();
			if (shapeImageService == null)
				return;
			// The service's RenderUnsupportedItems setting follows the view's ShowPlaceholders
			// only for this call. The finally block restores it even when GetImage throws or
			// yields null.
			bool oldRenderUnsupportedItems = shapeImageService.RenderUnsupportedItems;
			try {
				shapeImageService.RenderUnsupportedItems = shape.DocumentModel.ViewOptions.ShowPlaceholders;
				Services.ImageResult imageResult = shapeImageService.GetImage(shape, value.Bounds);
				if (imageResult == null)
					return;
				result = OfficeImage.CreateImage(imageResult.Image);
				actualBounds = imageResult.ActualBounds;
			} finally {
				shapeImageService.RenderUnsupportedItems = oldRenderUnsupportedItems;
			}
		}
		public void Visit(GroupShapeBox value) {
			GroupShape groupShape = value.GroupShape;
			Services.IShapeImageService shapeImageService = groupShape.DocumentModel.GetService<Services.IShapeImageService>();
			if (shapeImageService == null)
				return;
			// The same save-and-restore of RenderUnsupportedItems as in the ShapeBox visit.
			bool oldRenderUnsupportedItems = shapeImageService.RenderUnsupportedItems;
			try {
				shapeImageService.RenderUnsupportedItems = groupShape.DocumentModel.ViewOptions.ShowPlaceholders;
				Services.ImageResult imageResult = shapeImageService.GetImage(groupShape, value.Bounds);
				if (imageResult == null)
					return;
				result = OfficeImage.CreateImage(imageResult.Image);
				actualBounds = imageResult.ActualBounds;
			} finally {
				shapeImageService.RenderUnsupportedItems = oldRenderUnsupportedItems;
			}
		}
		public void Visit(SimpleDrawingBox value) {
			// A new GDI+ bitmap of the box size is drawn at its origin and then wrapped as an
			// OfficeImage.
			Image image = new Bitmap(value.Bounds.Width, value.Bounds.Height);
			using (Graphics graphics = Graphics.FromImage(image)) {
				DrawingObjectSimpleRenderer.Render(value.Drawing, graphics, new Rectangle(0, 0, value.Bounds.Width, value.Bounds.Height));
			}
			result = Office.Utils.OfficeImage.CreateImage(Drawing.GdiPlus.Internal.GdiPlusImage.Wrap(image));
		}
		/// <summary>
		/// Unsupported charts, slicers, timelines and SmartArt all receive the placeholder image
		/// from VisitUnsupportedBox.
		/// </summary>
		public void Visit(UnsupportedChartBox value) {
			VisitUnsupportedBox(value);
		}
		public void Visit(SlicerBox value) {
			VisitUnsupportedBox(value);
		}
		public void Visit(TimelineBox value){
			VisitUnsupportedBox(value);
		}
		#region Visit(FormControlBox)
		public void Visit(FormControlBox value) {
			FormControlBase control = value.FormControl;
			Services.IFormControlImageService imageService = control.DocumentModel.GetService<Services.IFormControlImageService>();
			if (imageService == null)
				return;
			// A missing service returns early, but a null image from the service falls back to the
			// placeholder.
			Drawing.DXImage image = imageService.GetImage(control, value.Bounds);
			if (image != null)
				this.result = Office.Utils.OfficeImage.CreateImage(image);
			else
				VisitUnsupportedBox(value);
		}
		#endregion
		public void Visit(SmartArtGraphicBox value) {
			VisitUnsupportedBox(value);
		}
		void VisitUnsupportedBox(DrawingBox value) {
			// Draws the placeholder for the box's DrawingType into a bitmap of the box size, then
			// wraps it like the simple-drawing visit.
			Image image = new Bitmap(value.Bounds.Width, value.Bounds.Height);
			using(Graphics graphics = Graphics.FromImage(image)) {
				UnsupportedDrawingRender.Render(graphics, new Rectangle(0, 0, value.Bounds.Width, value.Bounds.Height), value.DrawingType, 1);
			}
			result = Office.Utils.OfficeImage.CreateImage(Drawing.GdiPlus.Internal.GdiPlusImage.Wrap(image));
		}
	}
	#endregion
}
