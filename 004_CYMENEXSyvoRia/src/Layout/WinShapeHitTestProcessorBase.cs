/*
 * Hit-tests a shape or picture on a worksheet in logical coordinates. The constructor builds the
 * object's layout once, widens its hit-test pen to 6 pixels and applies the selection margin. It
 * then caches the layout bounds and the bounding rectangle of the margin-inflated initial bounds
 * after the shape transform. HitTest rejects points outside those cached rectangles, tries the
 * selection frame when the object is selected, and otherwise asks the layout; it reads the layout
 * that Dispose releases, so it cannot run after disposal.
 */
using System;
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout {

	public abstract class WinShapeHitTestProcessorBase<T> : IShapeHitTestProcessor, IDisposable where T : IDrawingObject {
		/// <summary>
		/// The 6-pixel pen is converted to layout units through the document's converter, which
		/// widens the area that counts as a hit on thin outlines.
		/// </summary>
		const int ExtendedPenWidthInPixels = 6;
		Rectangle actualBounds;
		RectangleF possibleSelectionBounds;
		protected IShapeLayoutInfo ShapeLayoutInfo { get; private set; }
		protected T Shape { get; private set; }
		protected WinShapeHitTestProcessorBase(T shape, Rectangle bounds) {
			// The constructor calls virtual members (CreateLayout and SelectionMargin), so
			// overrides run before derived constructors and must not depend on derived fields.
			Initialize(shape, bounds);
		}
		void Initialize(T shape, Rectangle bounds) {
			Shape = shape;
			ShapeLayoutInfo = CreateLayout(shape, bounds);
			ShapeLayoutInfo.SetupHitTestPen(CalculateExtendedPenWidth(shape));
			int selectionMargin = CalculateSelectionMargin(shape);
			ShapeLayoutInfo.SetSelectionMargin(selectionMargin);

			actualBounds = ShapeLayoutInfo.GetBounds();

			Rectangle initialBounds = ShapeLayoutInfo.InitialBounds;
			// The margin is added before the transform is applied, so the cached rectangle covers
			// the margin whatever the rotation or scale.
			initialBounds.Inflate(selectionMargin, selectionMargin);
			possibleSelectionBounds = RectangleUtils.BoundingRectangle(initialBounds, ShapeLayoutInfo.ShapeTransform);
		}
		protected abstract IShapeLayoutInfo CreateLayout(T shape, Rectangle bounds);
		public bool HitTest(Point logicalPoint) {
			bool isSelected = IsSelected();
			// The cheap rectangle test runs first. A point that lies only inside the wider
			// selection rectangle counts only while the object is selected.
			if (!CheckHitTestBounds(logicalPoint, isSelected))
				return false;
			if (isSelected && SelectionHitTest(logicalPoint))
				return true;
			return ShapeLayoutInfo.HitTest(logicalPoint);
		}
		bool CheckHitTestBounds(Point logicalPoint, bool isSelected) {
			if (actualBounds.Contains(logicalPoint))
				return true;
			return isSelected && possibleSelectionBounds.Contains(logicalPoint);
		}
		protected virtual bool SelectionHitTest(Point logicalPoint) {
			return ShapeLayoutInfo.SelectionHitTest(logicalPoint);
		}
		public void Dispose() {
			if (ShapeLayoutInfo != null) {
				ShapeLayoutInfo.Dispose();
				ShapeLayoutInfo = null;
			}
		}
		/// <summary>
		/// Defaults to 0 pixels; a subclass can enlarge it, and the constructor converts it to
		/// layout units.
		/// </summary>
		protected virtual int SelectionMargin { get { return 0; } }
		float CalculateExtendedPenWidth(T shape) {
			DocumentLayoutUnitConverter converter = shape.DrawingObject.DocumentModel.LayoutUnitConverter;
			return converter.PixelsToLayoutUnitsF(ExtendedPenWidthInPixels);
		}
		int CalculateSelectionMargin(T shape) {
			DocumentLayoutUnitConverter converter = shape.DrawingObject.DocumentModel.LayoutUnitConverter;
			return converter.PixelsToLayoutUnits(SelectionMargin);
		}
		protected virtual bool IsSelected() {
			SheetViewSelectionBase selection = Shape.DrawingObject.Sheet.Selection;
			// The object counts as selected when any selected drawing index in the current
			// container resolves to this same instance by reference.
			return selection.SelectedDrawingIndexes.Exists(index => ReferenceEquals(selection.CurrentContainer.GetDrawingObject(index), Shape));
		}
	}
	public class WinShapeHitTestProcessor : WinShapeHitTestProcessorBase<ModelShapeBase> {
		public WinShapeHitTestProcessor(ModelShapeBase shape, Rectangle bounds)
			: base(shape, bounds) {
		}
		protected override IShapeLayoutInfo CreateLayout(ModelShapeBase shape, Rectangle bounds) {
			return SpreadsheetShapesPainter.CreateLayout(shape, bounds, null, false, true);
		}
	}
	public class WinPictureHitTestProcessor : WinShapeHitTestProcessorBase<Picture> {
		public WinPictureHitTestProcessor(Picture picture, Rectangle bounds)
			: base(picture, bounds) {
		}
		protected override IShapeLayoutInfo CreateLayout(Picture picture, Rectangle bounds) {
			return SpreadsheetShapesPainter.CreateLayout(picture, bounds, null, false, true);
		}
	}
}
