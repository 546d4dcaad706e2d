/*
 * Caches one rendered image per shape and reuses it while the requested size, zoom, rotation and
 * DPI scale stay the same. GetCachedImage compares these with the values stored at the last
 * render; a mismatch disposes the old image, and a missing image triggers a new render through the
 * document's shape image service. If only the requested location changes, the image is kept and
 * the stored bounds and render bounds are shifted instead. Subclasses only choose the service
 * overload, and the picture version does not pass the DPI scale.
 */
using System.Drawing;
using ImageService = CYMENEX.SyvoRia.Services.IShapeImageService;
using CYMENEX.SyvoRia.Services;
using CYMENEX.Office;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Model {
	internal class ShapeCachedImageHelper : ShapeCachedImageHelperBase<ModelShapeBase> {
		public ShapeCachedImageHelper(ModelShapeBase shape)
			: base(shape) {
		}
		protected override ImageResult GetImage(IShapeCachedImageService service, Rectangle bounds, float scaleFactor, float dpiScale) {
			return service.GetImage(Shape, bounds, scaleFactor, dpiScale);
		}
	}
	internal class PictureCachedImageHelper : ShapeCachedImageHelperBase<Picture> {
		public PictureCachedImageHelper(Picture picture)
			: base(picture) {
		}
		protected override ImageResult GetImage(IShapeCachedImageService service, Rectangle bounds, float scaleFactor, float dpiScale) {
			return service.GetImage(Shape, bounds, scaleFactor);
		}
	}
	internal class GroupShapeCachedImageHelper : ShapeCachedImageHelperBase<GroupShape> {
		public GroupShapeCachedImageHelper(GroupShape shape)
			: base(shape) {
		}
		protected override ImageResult GetImage(IShapeCachedImageService service, Rectangle bounds, float scaleFactor, float dpiScale) {
			return service.GetImage(Shape, bounds, scaleFactor, dpiScale);
		}
	}
	internal abstract class ShapeCachedImageHelperBase<T> where T : IDrawingObject {
		readonly T shape;
		int cachedScaleFactor;
		int cachedRotation;
		Rectangle cachedBounds;
		RectangleF cachedActualBounds;
		OfficeImage cachedImage;
		float cachedDpiScale;
		protected abstract ImageResult GetImage(IShapeCachedImageService service, Rectangle bounds, float scaleFactor, float dpiScale);
		protected ShapeCachedImageHelperBase(T shape) {
			this.shape = shape;
		}
		protected T Shape { [System.Diagnostics.DebuggerStepThrough] get { return shape; } }
		public OfficeImage GetCachedImage(Rectangle bounds, float dpiScale = 1) {
			// Zoom is a percentage, and 100 is used when the shape has no worksheet.
			int currentScaleFactor = GetZoomScale();
			int currentRotation = Shape.DrawingObject.Transform2D.Rotation;
			if (!Validate(bounds, currentScaleFactor, currentRotation, dpiScale))
				ClearCachedImage();
			if (cachedImage == null) {
				// Values are stored before rendering, so if no service exists or the result is
				// null, the next call with the same inputs finds no image and tries to render
				// again.
				FillCachedValues(bounds, currentScaleFactor, currentRotation, dpiScale);
				// The percentage becomes a factor: 150 becomes 1.5.
				CreateCachedImage(bounds, currentScaleFactor / 100f, dpiScale);
			}
			return cachedImage;
		}
		int GetZoomScale() {
			Worksheet worksheet = Shape.Worksheet;
			if (worksheet == null)
				return 100;
			else
				return worksheet.ActiveView.GetNormalViewZoom();
		}
		public RectangleF GetRenderBounds() {
			return cachedActualBounds;
		}
		public void ClearCachedImage() {
			if (cachedImage != null) {
				cachedImage.Dispose();
				cachedImage = null;
			}
			// The render bounds are reset even when no image was cached.
			cachedActualBounds = Rectangle.Empty;
		}
		bool Validate(Rectangle bounds, int scaleFactor, int rotation, float dpiScale) {
			bool isValid = ValidateCore(bounds, scaleFactor, rotation, dpiScale);
			if (isValid && bounds.Location != cachedBounds.Location) {
				int dx = bounds.X - cachedBounds.X;
				int dy = bounds.Y - cachedBounds.Y;
				// The render bounds move by the location change scaled by zoom: a 10-unit move at
				// 150% shifts them by 15.
				cachedActualBounds.Offset(dx * scaleFactor / 100f, dy * scaleFactor / 100f);
				cachedBounds.Offset(dx, dy);
			}
			return isValid;
		}
		bool ValidateCore(Rectangle bounds, int scaleFactor, int rotation, float dpiScale) {
			return bounds.Width == cachedBounds.Width
				&& bounds.Height == cachedBounds.Height
				&& scaleFactor == cachedScaleFactor
				&& rotation == cachedRotation
				&& dpiScale == cachedDpiScale;
		}
		void FillCachedValues(Rectangle bounds, int scaleFactor, int rotation, float dpiScale) {
			cachedBounds = bounds;
			cachedScaleFactor = scaleFactor;
			cachedRotation = rotation;
			cachedDpiScale = dpiScale;
		}
		void CreateCachedImage(Rectangle bounds, float scaleFactor, float dpiScale) {
			ImageService service = shape.DrawingObject.DocumentModel.GetService<ImageService>();
			IShapeCachedImageService shapeService = service as IShapeCachedImageService;
			if (shapeService == null)
				return;
			// RenderUnsupportedItems is set from ShowPlaceholders only for this render; the
			// finally block restores the previous value on the service.
			bool renderUnsupportedItems = service.RenderUnsupportedItems;
			try {
				service.RenderUnsupportedItems = shape.DrawingObject.DocumentModel.ViewOptions.ShowPlaceholders;
				ImageResult result = GetImage(shapeService, bounds, scaleFactor, dpiScale);
				if (result != null) {
					cachedImage = OfficeImage.CreateImage(result.Image);
					cachedActualBounds = result.ActualBounds;
				}
			} finally {
				service.RenderUnsupportedItems = renderUnsupportedItems;
			}
		}
	}
}
