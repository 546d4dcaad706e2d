/*
 * Walks a drawing-object tree and turns the laid-out text of each shape into an image attached to
 * that shape's text box as its view info. RenderText stores the layout collection and starts the
 * visit. Canvases and groups recurse into their items with the same collection, shapes are
 * rendered, and every other object kind is ignored. Images come from an optional cache keyed by
 * shape id when present, otherwise they are drawn through the platform text-render service if it
 * offers the rich-edit interface, or else by a local graphics export.
 */
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Office.Services;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Model.ShapeLayoutPropsCalculations;
using CYMENEX.IxriVik.Painters;

namespace CYMENEX.IxriVik.API.Layout {
	internal class DrawShapeTextVisitor : IDrawingObjectVisitor {
		/// <summary>
		/// Set by RenderText before Accept and read by the Visit methods, so callers must go
		/// through RenderText rather than calling Accept directly.
		/// </summary>
		TextBoxLayoutCollection contentLayouts;
		/// <summary>
		/// Null when the parameterless constructor is used, in which case nothing is looked up or
		/// stored.
		/// </summary>
		readonly Dictionary<Guid, DXImage> shapeTextObjectCache;
		public DrawShapeTextVisitor() {
		}
		internal DrawShapeTextVisitor(Dictionary<Guid, DXImage> shapeTextObjectCache) {
			this.shapeTextObjectCache = shapeTextObjectCache;
		}
		public void RenderText(IDrawingObject drawingObject, TextBoxLayoutCollection contentLayouts) {
			this.contentLayouts = contentLayouts;
			drawingObject.Accept(this);
		}
		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			if (shape.TextBox != null) {
				IShapeBoxTextContentLayout contentLayout;
				// Shapes without an entry in the layout collection keep their current view info.
				if (contentLayouts.TryGetValue(shape, out contentLayout)) {
					DXImage textImage = null;
					Guid shapeId = shape.ShapeId;
					// Shapes with an empty id are never looked up or stored, so their text is
					// redrawn on every visit.
					if (shapeTextObjectCache != null && shapeId != Guid.Empty && shapeTextObjectCache.ContainsKey(shapeId))
						textImage = shapeTextObjectCache[shapeId];
					else {
						// May be null when the content bounds have no area, and that null is still
						// cached and wrapped in the view info.
						textImage = CreateTextImage(shape, contentLayout);
						if (shapeId != Guid.Empty && shapeTextObjectCache != null)
							shapeTextObjectCache.Add(shapeId, textImage);
					}
					shape.TextBox.ViewInfo = new ImageBasedViewInfo(textImage, contentLayout.ContentBounds);
				}
			}
		}
		void IDrawingObjectVisitor.Visit(ModelConnector connector) {
		}
		void IDrawingObjectVisitor.Visit(ModelCanvas canvas) {
			// Each child is visited with the same layout collection, so nested shapes must have
			// their layouts in the one collection.
			foreach (IDrawingObject drawingObject in canvas.Items) {
				this.RenderText(drawingObject, this.contentLayouts);
			}
		}
		void IDrawingObjectVisitor.Visit(ModelGraphicFrame frame) {
		}
		void IDrawingObjectVisitor.Visit(ModelGroup group) {
			foreach (IDrawingObject drawingObject in group.Items) {
				this.RenderText(drawingObject, this.contentLayouts);
			}
		}
		void IDrawingObjectVisitor.Visit(ModelLockedCanvas lockedCanvas) {
		}
		void IDrawingObjectVisitor.Visit(ModelPicture picture) {
		}
		void IDrawingObjectVisitor.Visit(EmbeddedObject embeddedObject) {
		}
		void IDrawingObjectVisitor.Visit(ModelWatermark watermark) {
		}
		void IDrawingObjectVisitor.Visit(ModelChart chart) {
		}
		static DXImage CreateTextImage(ModelShape shape, IShapeBoxTextContentLayout contentLayout) {
			Size imageSize = contentLayout.ContentBounds.Size;
			// For bounds of 0 by 100 the assert fires in debug builds, and null is returned in
			// every build.
			if (imageSize.Height <= 0 || imageSize.Width <= 0) {
				Debug.Assert(imageSize.Height > 0 && imageSize.Width > 0, $"Negative or zero value: imageSize.Height={imageSize.Height};imageSize.Width={imageSize.Width};");
				return null;
			}
			DocumentLayoutUnitConverter unitConverter = shape.PieceTable.DocumentModel.LayoutUnitConverter;
			// Bounds are in layout units while the image needs pixels, so both sides are converted
			// at the document model's Dpi.
			int imageWidth = unitConverter.LayoutUnitsToPixels(imageSize.Width, DocumentModelBase<DocumentFormat>.Dpi);
			int imageHeight = unitConverter.LayoutUnitsToPixels(imageSize.Height, DocumentModelBase<DocumentFormat>.Dpi);
			var richEditDependencies = PlatformShapeRenderDependencies.Instance.TextRender as IRichEditSpecificRenderService;
			if (richEditDependencies != null)
				return richEditDependencies.DrawShapeText(shape, contentLayout, new Size(imageWidth, imageHeight));
			else
				return DrawShapeText(shape, contentLayout, new Size(imageWidth, imageHeight));
		}
		static DXImage DrawShapeText(ModelShape shape, IShapeBoxTextContentLayout contentLayout, Size imageSize) {
			DocumentModel documentModel = shape.PieceTable.DocumentModel;
			DocumentLayoutUnitConverter unitConverter = documentModel.LayoutUnitConverter;
			DXImage captionImage = PlatformShapeRenderDependencies.Instance.ImageFactory.CreateImage(imageSize.Width, imageSize.Height, true);
			try {
				// Graphics get the converter's page unit and scale, so the exporter can keep
				// drawing in layout units.
				using (IDXGraphics gr = captionImage.PrepareGraphicsFromImage(unitConverter.GraphicsPageUnit, unitConverter.GraphicsPageScale)) {
					gr.PixelOffsetMode = DXPixelOffsetMode.Half;
					GraphicsDocumentLayoutExporter exporter = new GraphicsDocumentLayoutExporter(documentModel, new DXGraphicsPainter(gr), new WinFormsGraphicsDocumentLayoutExporterAdapter(1f), contentLayout.ContentBounds, TextColors.Defaults);
					exporter.DrawInactivePieceTableWithDifferentColor = false;
					exporter.PieceTable = shape.TextBox.Content.PieceTable;
					exporter.ShowWhitespace = documentModel.FormattingMarkVisibilityOptions.ShowHiddenText;
					Point location = contentLayout.ContentBounds.Location;
					// Prepending makes the shift apply before the page scale, in layout units, so
					// a content origin at (120, 40) lands at the image's top-left corner.
					gr.TranslateTransform(-location.X, -location.Y, DXMatrixOrder.Prepend);
					exporter.ExportFloatingObjectTextBox(null, shape, contentLayout.DocumentLayout, contentLayout.ContentBounds);
				}
				// The graphics object is disposed by the using block before the image is returned.
				return captionImage;
			}
			catch {
				//Return what has been rendered so far. Most probably the exception is due to reaching GDI limit on GDI objects (http://technet.microsoft.com/en-us/library/ff602204.aspx)
				return captionImage;
			}
		}
	}
}
