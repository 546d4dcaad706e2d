/*
 * Caches a rendered bitmap of a drawing object obtained from the document model's
 * IShapeImageService. The bitmap is reused while the requested width, height, zoom scale and
 * rotation stay the same. If the bounds only move, the cached render bounds are shifted instead of
 * re-rendering. The generic base holds all cache state, and each subclass only forwards GetImage
 * to the service overload for its shape type. The group and canvas helpers can turn caching off
 * through the shape's DoNotCached flag.
 */
using System;
using System.Diagnostics;
using System.Drawing;

using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Services;

namespace CYMENEX.IxriVik.Model {
	internal abstract class ShapeCachedImageHelperBase<T> : IDrawingObjectImageCache where T : IDrawingObject {
		readonly T shape;
		int cachedScaleFactor;
		int cachedRotation;
		Rectangle cachedBounds;
		Rectangle cachedActualBounds;
		OfficeImage cachedImage;
		/// <summary>
		/// When true, ValidateCore always fails, so every GetCachedImage call disposes and rebuilds
		/// the image.
		/// </summary>
		readonly bool doNotCached;
		protected ShapeCachedImageHelperBase(T shape, bool doNotCached) {
			this.shape = shape;
			this.doNotCached = doNotCached;
		}
		protected T Shape { [DebuggerStepThrough] get { return shape; } }
		/// <summary>
		/// Returns null when no service is registered, when the service returns null, or when
		/// creating the image throws. Because cachedImage stays null, the next call tries again.
		/// </summary>
		public OfficeImage GetCachedImage(Rectangle bounds) {
			int scaleFactor = GetZoomScale();
			int rotation = Shape.RotationAngle;
			if (!Validate(bounds, scaleFactor, rotation))
				ClearCachedImage();
			if (cachedImage == null) {
				FillCachedValues(bounds, scaleFactor, rotation);
				CreateCachedImage(bounds, scaleFactor / 100f);
			}
			return cachedImage;
		}
		/// <summary>
		/// Fixed at 100, so the scale passed to the service is 100 / 100f = 1.0 and the offset
		/// scaling in Validate leaves deltas unchanged.
		/// </summary>
		int GetZoomScale() {
			return 100;
		}
		public Rectangle GetRenderBounds() {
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
		/// <summary>
		/// On a move alone, the cached bounds shift by the same delta and the render bounds by
		/// delta times scale/100. For example, moving from (10,20) to (15,20) at scale 100 shifts
		/// cachedActualBounds by (5,0) and keeps the image.
		/// </summary>
		bool Validate(Rectangle bounds, int scaleFactor, int rotation) {
			bool result = ValidateCore(bounds, scaleFactor, rotation);
			if (result && bounds.Location != cachedBounds.Location) {
				int dx = bounds.X - cachedBounds.X;
				int dy = bounds.Y - cachedBounds.Y;
				cachedActualBounds.Offset((int)Math.Round(dx * scaleFactor / 100f), (int)Math.Round(dy * scaleFactor / 100f));
				cachedBounds.Offset(dx, dy);
			}
			return result;
		}
		bool ValidateCore(Rectangle bounds, int scaleFactor, int rotation) {
			// Location is not compared here, because Validate handles moves separately.
			return bounds.Width == cachedBounds.Width && bounds.Height == cachedBounds.Height && scaleFactor == cachedScaleFactor && rotation == cachedRotation && !doNotCached;
		}
		void FillCachedValues(Rectangle bounds, int scaleFactor, int rotation) {
			cachedBounds = bounds;
			cachedScaleFactor = scaleFactor;
			cachedRotation = rotation;
		}
		void CreateCachedImage(Rectangle bounds, float scaleFactor) {
			// The service is looked up through the shape's container and piece table each time the
			// image is rebuilt.
			IShapeImageService service = Shape.Container.PieceTableObject.PieceTable.DocumentModel.GetService<IShapeImageService>();
			if (service == null)
				return;
			ImageResult imageResult = GetImage(service, bounds, scaleFactor);
			if (imageResult == null)
				return;
			// Any exception while wrapping the service's image data leaves cachedImage null and
			// cachedActualBounds unchanged.
			try {
				this.cachedImage = OfficeImage.CreateImage(new MemoryStreamBasedImage(imageResult.Image));
				this.cachedActualBounds = imageResult.ActualBounds;
			}
			catch {
				this.cachedImage = null;
			}
		}
		protected abstract ImageResult GetImage(IShapeImageService service, Rectangle bounds, float scaleFactor);
	}
	internal class ShapeCachedImageHelper : ShapeCachedImageHelperBase<ModelShapeBase> {
		public ShapeCachedImageHelper(ModelShapeBase shape) : base(shape, false) { }
		protected override ImageResult GetImage(IShapeImageService service, Rectangle bounds, float scaleFactor) {
			return service.GetImage(Shape, bounds, scaleFactor);
		}
	}
	internal class WatermarkCachedImageHelper : ShapeCachedImageHelperBase<ModelWatermark> {
		public WatermarkCachedImageHelper(ModelWatermark watermark) : base(watermark, false) { }
		protected override ImageResult GetImage(IShapeImageService service, Rectangle bounds, float scaleFactor) {
			return service.GetImage(Shape, bounds, scaleFactor);
		}
	}
	internal class PictureCachedImageHelper : ShapeCachedImageHelperBase<ModelPicture> {
		public PictureCachedImageHelper(ModelPicture shape) : base(shape, false) { }
		protected override ImageResult GetImage(IShapeImageService service, Rectangle bounds, float scaleFactor) {
			return service.GetImage(Shape, bounds, scaleFactor);
		}
	}
	internal class GroupShapeCachedImageHelper : ShapeCachedImageHelperBase<ModelGroupBase> {
		/// <summary>
		/// DoNotCached is read once, at construction, so a later change to the shape's flag is not
		/// seen by an existing helper.
		/// </summary>
		public GroupShapeCachedImageHelper(ModelGroupBase shape) : base(shape, shape.DoNotCached) { }
		protected override ImageResult GetImage(IShapeImageService service, Rectangle bounds, float scaleFactor) {
			return service.GetImage(Shape, bounds, scaleFactor);
		}
	}
	internal class CanvasCachedImageHelper : ShapeCachedImageHelperBase<ModelCanvas> {
		public CanvasCachedImageHelper(ModelCanvas shape) : base(shape, shape.DoNotCached) { }
		protected override ImageResult GetImage(IShapeImageService service, Rectangle bounds, float scaleFactor) {
			return service.GetImage(Shape, bounds, scaleFactor);
		}
	}
}
