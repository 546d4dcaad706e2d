/*
 * Renders shapes, groups, canvases, pictures and watermarks into images paired with their layout
 * bounds, returning null when there is nothing to draw. Each Calculate builds a uniform scale
 * matrix from scaleFactor and creates a disposable layout info. It then checks the layout's
 * bounds, converts them from layout units to a pixel size, and asks the shared platform render
 * service for an image. The shape, picture and watermark paths also pass the image through
 * ResizeMetafile; the group and canvas paths do not. The returned bounds stay in layout units.
 */
using System;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Services;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Painters {
	static class ShapeViewInfoCalculator {
		/// <summary>
		/// Fetched once, when the class is first used, and shared by every call.
		/// </summary>
		static readonly IPlatformShapeRenderService shapeRender = PlatformShapeRenderDependencies.Instance.ShapeRender;
		public static ImageBasedViewInfo Calculate(ModelShapeBase shape, Rectangle bounds, float scaleFactor, DrawingPathInfo textPathInfo) {
			// Only bounds empty in both dimensions are rejected here. The later check on the
			// computed layout bounds rejects a zero in either dimension.
			if (bounds.Width == 0 && bounds.Height == 0)
				return null;
			// Uniform scale with no rotation, skew or offset.
			DXMatrix matrix = new DXMatrix(scaleFactor, 0, 0, scaleFactor, 0, 0);
			using (ShapeLayoutInfo shapeLayoutInfo = RichEditShapesPainter.CreateLayout(shape, bounds, matrix, textPathInfo)) {
				Rectangle shapeBounds = shapeLayoutInfo.GetBounds();
				if (shapeBounds.Width == 0 || shapeBounds.Height == 0)
					return null;
				// With exactly one path, the shape is dropped if that path is marked to skip
				// drawing, or if it has no filling fill and no stroke with a pen. Example: an
				// unfilled path with Stroke true but a null PenInfo returns null. Shapes with
				// several paths skip this test.
				if (shapeLayoutInfo.Paths.Count == 1) {
					PathInfoBase pathInfo = shapeLayoutInfo.Paths[0];
					IPlatformFill fill = pathInfo.Fill;
					if (pathInfo.SkipDrawing || ((fill == null || !fill.Filled) && (!pathInfo.Stroke || shapeLayoutInfo.PenInfo == null)))
						return null;
				}
				DocumentLayoutUnitConverter unitConverter = shape.PieceTable.DocumentModel.LayoutUnitConverter;
				// Only the render size is converted to pixels; shapeBounds is returned
				// unconverted.
				Size size = new Size(unitConverter.LayoutUnitsToPixels(shapeBounds.Width), unitConverter.LayoutUnitsToPixels(shapeBounds.Height));
				DXImage shapeImage = shapeRender.DrawShapePaths(shapeLayoutInfo, size, unitConverter, false);
				shapeImage = ResizeMetafile(shapeImage, shapeLayoutInfo, unitConverter);
				return new ImageBasedViewInfo(shapeImage, shapeBounds);
			}
		}
		/// <summary>
		/// Images that are not metafiles come back unchanged. A metafile has its resolution
		/// patched. If that changes its size, the shape is redrawn, with the last argument true, at
		/// a size shrunk by the factor the patch grew it. Example: width 200 patched to 400 gives
		/// factor 2 and a redraw width of 200 / 2 = 100.
		/// </summary>
		static DXImage ResizeMetafile(DXImage image, ShapeLayoutInfo shapeLayoutInfo, DocumentLayoutUnitConverter layoutUnitConverter) {
			DXMetafile metafile = image as DXMetafile;
			if (metafile == null)
				return image;
			DXImage metafileImage = DXImageHelper.PatchMetafileResolution(metafile, 96, false);
			if (metafile.Size != metafileImage.Size) {
				// The int cast truncates, so a factor that does not divide evenly rounds toward
				// zero.
				int width = (int)(metafile.Width / ((float)metafileImage.Size.Width / (float)metafile.Width));
				int height = (int)(metafile.Height / ((float)metafileImage.Size.Height / (float)metafile.Height));
				return shapeRender.DrawShapePaths(shapeLayoutInfo, new Size(width, height), layoutUnitConverter, true);
			}
			// When the size is unchanged, the original metafile is returned, not the patched copy.
			return metafile;
		}
		/// <summary>
		/// Groups are drawn with DrawGroupShape, with no single-path visibility test and no
		/// metafile resize.
		/// </summary>
		public static ImageBasedViewInfo Calculate(ModelGroupBase group, Rectangle bounds, float scaleFactor) {
			if (bounds.Width == 0 && bounds.Height == 0)
				return null;
			DXMatrix matrix = new DXMatrix(scaleFactor, 0, 0, scaleFactor, 0, 0);
			using (GroupShapeLayoutInfo shapeLayoutInfo = RichEditGroupShapesPainter.CreateLayout(group, bounds, matrix, false)) {
				Rectangle shapeBounds = shapeLayoutInfo.GetBounds();
				if (shapeBounds.Width == 0 || shapeBounds.Height == 0)
					return null;
				DocumentLayoutUnitConverter unitConverter = group.PieceTable.DocumentModel.LayoutUnitConverter;
				Size size = new Size(unitConverter.LayoutUnitsToPixels(shapeBounds.Width), unitConverter.LayoutUnitsToPixels(shapeBounds.Height));
				DXImage shapeImage = shapeRender.DrawGroupShape(shapeLayoutInfo, size, unitConverter);
				return new ImageBasedViewInfo(shapeImage, shapeBounds);
			}
		}
		/// <summary>
		/// Follows the group path; only the source of the layout differs.
		/// </summary>
		public static ImageBasedViewInfo Calculate(ModelCanvas modelCanvas, Rectangle bounds, float scaleFactor) {
			if (bounds.Width == 0 && bounds.Height == 0)
				return null;
			DXMatrix matrix = new DXMatrix(scaleFactor, 0, 0, scaleFactor, 0, 0);
			using (GroupShapeLayoutInfo shapeLayoutInfo = RichEditGroupShapesPainter.CreateLayout(modelCanvas, bounds, matrix, false)) {
				Rectangle shapeBounds = shapeLayoutInfo.GetBounds();
				if (shapeBounds.Width == 0 || shapeBounds.Height == 0)
					return null;
				DocumentLayoutUnitConverter unitConverter = modelCanvas.PieceTable.DocumentModel.LayoutUnitConverter;
				Size size = new Size(unitConverter.LayoutUnitsToPixels(shapeBounds.Width), unitConverter.LayoutUnitsToPixels(shapeBounds.Height));
				DXImage shapeImage = shapeRender.DrawGroupShape(shapeLayoutInfo, size, unitConverter);
				return new ImageBasedViewInfo(shapeImage, shapeBounds);
			}
		}
		public static ImageBasedViewInfo Calculate(ModelPicture picture, Rectangle bounds, float scaleFactor) {
			if (bounds.Width == 0 && bounds.Height == 0)
				return null;
			DXMatrix matrix = new DXMatrix(scaleFactor, 0, 0, scaleFactor, 0, 0);
			// Pictures pass scaleFactor to the layout as well as through the matrix.
			using (ShapeLayoutInfo shapeLayoutInfo = RichEditShapesPainter.CreateLayout(picture, bounds, matrix, scaleFactor)) {
				Rectangle shapeBounds = shapeLayoutInfo.GetBounds();
				if (shapeBounds.Width == 0 || shapeBounds.Height == 0)
					return null;
				DocumentLayoutUnitConverter unitConverter = picture.PieceTable.DocumentModel.LayoutUnitConverter;
				Size size = new Size(unitConverter.LayoutUnitsToPixels(shapeBounds.Width), unitConverter.LayoutUnitsToPixels(shapeBounds.Height));
				DXImage shapeImage = shapeRender.DrawShapePaths(shapeLayoutInfo, size, unitConverter, false);
				shapeImage = ResizeMetafile(shapeImage, shapeLayoutInfo, unitConverter);
				return new ImageBasedViewInfo(shapeImage, shapeBounds);
			}
		}
		public static ImageBasedViewInfo Calculate(ModelWatermark watermark, Rectangle bounds, float scaleFactor) {
			// && binds tighter than ||, so watermark text that is null, empty or whitespace
			// returns null even when the bounds are not empty.
			if (bounds.Width == 0 && bounds.Height == 0 || String.IsNullOrWhiteSpace(watermark.TextProperties.Text))
				return null;
			DXMatrix matrix = new DXMatrix(scaleFactor, 0, 0, scaleFactor, 0, 0);
			using (ShapeLayoutInfo shapeLayoutInfo = RichEditShapesPainter.CreateLayout(watermark, bounds, matrix)) {
				Rectangle shapeBounds = shapeLayoutInfo.GetBounds();
				if (shapeBounds.Width == 0 || shapeBounds.Height == 0)
					return null;
				DocumentLayoutUnitConverter unitConverter = watermark.PieceTable.DocumentModel.LayoutUnitConverter;
				Size size = new Size(unitConverter.LayoutUnitsToPixels(shapeBounds.Width), unitConverter.LayoutUnitsToPixels(shapeBounds.Height));
				DXImage shapeImage = shapeRender.DrawShapePaths(shapeLayoutInfo, size, unitConverter, false);
				shapeImage = ResizeMetafile(shapeImage, shapeLayoutInfo, unitConverter);
				return new ImageBasedViewInfo(shapeImage, shapeBounds);
			}
		}
	}
}
