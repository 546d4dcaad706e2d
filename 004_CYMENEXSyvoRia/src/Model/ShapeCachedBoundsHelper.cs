/*
 * Caches the anchor points a shape actually covers once rendering effects change its bounds. The
 * base class stores the shape's position, size and rotation. GetActualAnchorPoints compares these
 * with the shape's current values, clears the cache on any change, and recomputes it by asking the
 * actual-bounds service about an origin rectangle of the shape's layout size. If the service
 * returns that same rectangle, the model From/To anchors are used; otherwise new anchors are
 * computed from the shifted and resized bounds. The subclasses differ only in the shape type they
 * pass to the service, and only the plain-shape subclass catches ArgumentException.
 */
using System;
using System.Drawing;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Model {
	internal class ShapeCachedBoundsHelper : ShapeCachedBoundsHelperBase<ModelShapeBase> {
		public ShapeCachedBoundsHelper(ModelShapeBase shape)
			: base(shape) {
		}
		protected override Rectangle GetActualBounds(Rectangle bounds) {
			IShapeActualBoundsService firstEffectServerService = GetService();
			Rectangle actualBounds;
			try {
				actualBounds = firstEffectServerService.GetActualBounds(Shape, bounds);
			} catch (ArgumentException) {
				actualBounds = Rectangle.Empty;
			}
			return actualBounds;
		}
	}
	internal class GroupShapeCachedBoundsHelper : ShapeCachedBoundsHelperBase<GroupShape> {
		public GroupShapeCachedBoundsHelper(GroupShape groupShape)
			: base(groupShape) {
		}
		protected override Rectangle GetActualBounds(Rectangle bounds) {
			IShapeActualBoundsService firstEffectServerService = GetService();
			return firstEffectServerService.GetActualBounds(Shape, bounds);
		}
	}
	internal class PictureCachedBoundsHelper : ShapeCachedBoundsHelperBase<Picture> {
		public PictureCachedBoundsHelper(Picture picture)
			: base(picture) {
		}
		protected override Rectangle GetActualBounds(Rectangle bounds) {
			IShapeActualBoundsService actualBounds = GetService();
			return actualBounds.GetActualBounds(Shape, bounds);
		}
	}
	internal abstract class ShapeCachedBoundsHelperBase<T> where T : IDrawingObject {
		readonly T shape;
		float cachedX;
		float cachedY;
		float cachedModelWidth;
		float cachedModelHeight;
		int cachedLayoutWidth;
		int cachedLayoutHeight;
		int cachedRotation;
		AnchorPoint actualFrom;
		AnchorPoint actualTo;
		protected DocumentModel DocumentModel {
			[System.Diagnostics.DebuggerStepThrough]
			get { return shape.DrawingObject.DocumentModel; }
		}
		protected T Shape { [System.Diagnostics.DebuggerStepThrough] get { return shape; } }
		protected ShapeCachedBoundsHelperBase(T shape) {
			this.shape = shape;
			FillCachedValues();
		}
		/// <summary>
		/// With no service, the model anchors are returned directly and nothing is cached.
		/// </summary>
		public AnchorPointPair GetActualAnchorPoints() {
			if (!CanProcess())
				return new AnchorPointPair(shape.From, shape.To);
			if (!IsValid())
				Invalidate();
			// Anchors are null both after Invalidate and on the first call, because the
			// constructor fills the cached values but not the anchors.
			if (actualFrom == null || actualTo == null)
				Initialize();
			return new AnchorPointPair(actualFrom, actualTo);
		}
		void Initialize() {
			FillCachedValues();
			Rectangle bounds = new Rectangle(0, 0, cachedLayoutWidth, cachedLayoutHeight);
			Rectangle actualBounds = GetActualBounds(bounds);
			if (bounds == actualBounds)
				FillModelAnchorPoints();
			else {
				DocumentModelUnitToLayoutUnitConverter converter = DocumentModel.ToDocumentLayoutUnitConverter;
				// The position is the shape's coordinate plus the bounds' shift; an effect that
				// extends to the left gives a negative X and moves the from anchor left.
				float x = shape.CoordinateX + converter.ToModelUnits(actualBounds.X);
				float y = shape.CoordinateY + converter.ToModelUnits(actualBounds.Y);
				float width = converter.ToModelUnits(actualBounds.Width);
				float height = converter.ToModelUnits(actualBounds.Height);
				InternalSheetBase sheet = shape.DrawingObject.Sheet;
				actualFrom = AnchorData.AnchorPointCalculator(sheet, new AnchorPoint(), x, y);
				actualTo = AnchorData.AnchorPointCalculator(sheet, actualFrom, width, height);
			}
		}
		void FillModelAnchorPoints() {
			actualFrom = shape.From;
			actualTo = shape.To;
		}
		void FillCachedValues() {
			cachedX = shape.CoordinateX;
			cachedY = shape.CoordinateY;
			cachedModelWidth = shape.Width;
			cachedModelHeight = shape.Height;
			DocumentModelUnitToLayoutUnitConverter converter = DocumentModel.ToDocumentLayoutUnitConverter;
			cachedLayoutWidth = (int)Math.Round(converter.ToLayoutUnits(shape.Width));
			cachedLayoutHeight = (int)Math.Round(converter.ToLayoutUnits(shape.Height));
			cachedRotation = shape.DrawingObject.Transform2D.Rotation;
		}
		public Size GetCachedInitialSize() {
			return new Size(cachedLayoutWidth, cachedLayoutHeight);
		}
		/// <summary>
		/// The cached layout width and height are not cleared here; Initialize refills them before
		/// they are used.
		/// </summary>
		public void Invalidate() {
			actualFrom = null;
			actualTo = null;
			cachedX = 0;
			cachedY = 0;
			cachedModelWidth = 0;
			cachedModelHeight = 0;
			cachedRotation = 0;
		}
		bool CanProcess() {
			IShapeActualBoundsService service = GetService();
			return service != null;
		}
		protected IShapeActualBoundsService GetService() {
			// The image service is cast to the bounds interface, so the result is null when the
			// registered image service does not implement it.
			return DocumentModel.GetService<CYMENEX.SyvoRia.Services.IShapeImageService>() as IShapeActualBoundsService;
		}
		/// <summary>
		/// Uses exact float equality, so any change to position, size or rotation, however small,
		/// forces a recompute.
		/// </summary>
		bool IsValid() {
			if (cachedX != shape.CoordinateX)
				return false;
			if (cachedY != shape.CoordinateY)
				return false;
			if (cachedModelWidth != shape.Width)
				return false;
			if (cachedModelHeight != shape.Height)
				return false;
			if (cachedRotation != shape.DrawingObject.Transform2D.Rotation)
				return false;
			return true;
		}
		protected abstract Rectangle GetActualBounds(Rectangle bounds);
	}
}
