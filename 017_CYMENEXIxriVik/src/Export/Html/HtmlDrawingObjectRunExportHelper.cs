/*
 * Turns one drawing-object run into HTML controls for the content exporter. Export stores the run
 * and lets the drawing object dispatch to the matching Visit overload. A floating text box becomes
 * a styled div, and its own piece table is exported inside it. A horizontal-rule shape becomes an
 * hr element. Other shapes, pictures, charts, connectors, canvases and groups are rendered to an
 * image and added as an img control, either inline or floated. The current run is set by Export
 * and read by the Visit methods and most helpers, so Export must run first; Dispose releases the
 * formatter.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Drawing.Text;

using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Drawing.Platform;
using CYMENEX.Office.Services;
using CYMENEX.Office.Utils;
using CYMENEX.Office.DrawingML.Import.Utils;
using CYMENEX.Office.Export.Html;
using CYMENEX.Utils;
using CYMENEX.XtraPrinting.Export.Web;
using CYMENEX.XtraPrinting.HtmlExport.Controls;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.IxriVik.Export.Utils;
using CYMENEX.IxriVik.Import.Html;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Painters;
using CYMENEX.IxriVik.Services;
using CYMENEX.Drawing.Text;
using CYMENEX.XtraPrinting.HtmlExport;
using CYMENEX.Drawing.Drawing2D;
using System.Globalization;

#endregion

namespace CYMENEX.IxriVik.Export.Html {
	#region HtmlDrawingObjectRunExportHelper
	class HtmlDrawingObjectRunExportHelper : IDrawingObjectVisitor, IDisposable {
		readonly HtmlContentExporter exporter;
		/// <summary>
		/// Reassigned on each Export call, so one helper instance can export many runs one after
		/// another.
		/// </summary>
		DrawingObjectRun drawingObjectRun;
		/// <summary>
		/// Lays out text-box content before an image is rendered; it is released and set to null in
		/// Dispose.
		/// </summary>
		SimpleDrawingObjectFormatter formatter;
		readonly DrawShapeTextVisitor shapeTextVisitor;

		public HtmlDrawingObjectRunExportHelper(HtmlContentExporter exporter) {
			this.exporter = exporter;
			this.formatter = new SimpleDrawingObjectFormatter(exporter.DocumentModel);
			this.shapeTextVisitor = new DrawShapeTextVisitor();
		}
		public void Export(DrawingObjectRun run) {
			drawingObjectRun = run;
			run.DrawingObject.Accept(this);
		}
		#region IDrawingObjectVisitor Members
		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			bool inline = drawingObjectRun.Inline;
			// The text box goes out as HTML only when it exists, the shape properties mark it as a
			// text box, and the run is floating. Inline text boxes fall through to image
			// rendering, which draws their text into the picture.
			if (shape.TextBox != null && shape.DrawingShapeProperties.TextBox && !inline)
				ExportTextBox(shape);
			else {
				if (drawingObjectRun.ContainerProperties.HorizontalRule) {
					HorizontalLineObjectHelper helper = new HorizontalLineObjectHelper();
					DXHtmlGenericControl control = new DXHtmlGenericControl(DXHtmlTextWriterTag.Hr);
					DocumentModelUnitConverter unitConverter = shape.ShapeProperties.DocumentModel.UnitConverter;
					DrawingObjectContainerProperties drawingProperties = drawingObjectRun.ContainerProperties;
					// The hr size attribute is the run's DxHeight converted to pixels.
					control.Attributes.Add("size", helper.GetSizeValueToPx(unitConverter, drawingProperties.DxHeight));
					// A non-zero relative width gives a percentage width; otherwise the absolute
					// DxWidth is written in pixels.
					if (drawingProperties.HRRelativeHorizontalSize.Width != 0)
						control.Attributes.Add("width", helper.GetRelativeHorizontalSizeToPct(drawingProperties.HRRelativeHorizontalSize.Width));
					else
						control.Attributes.Add("width", helper.GetSizeValueToPx(unitConverter, drawingProperties.DxWidth));
					control.Attributes.Add("align", helper.GetHorizontalPositionAlignmentToHtml(drawingProperties.HRHorizontalPositionAlignment));
					control.Style.Add(DXHtmlTextWriterStyle.Color, HtmlConvert.ToHtml(shape.FillColor));
					exporter.AddControlToChild(exporter.CurrentParent, control);
				}
				else
					AddDrawingObjectImage(bounds => {
						// AddDrawingObjectImage calls this with layout-unit bounds at the origin.
						// The text path info carries the text box's pre-rendered image, so the
						// shape text ends up in the shape picture.
						RichEditTextRectanglePathInfo textPathInfo = shape.TextBox != null ? CreateTextPathInfo(shape, bounds, shape.TextBox.ViewInfo) : null;
						// If the exporter has no ShapeImageService, this returns null and nothing
						// is exported for the shape.
						return exporter.ShapeImageService?.GetImage(shape, bounds, 1.0f, textPathInfo);
					}, inline);
			}
		}
		void IDrawingObjectVisitor.Visit(ModelPicture picture) {
			// An image that is not loaded is exported as stored, at the object's model size, with
			// no rendering step.
			if (picture.Image != null && !picture.Image.IsLoaded) {
				AddDrawingObjectImage(picture.Image, GetDrawingObjectSize(), inline: true);
				return;
			}
			AddDrawingObjectImage(bounds => {
				DocumentModelUnitConverter unitConverter = picture.PieceTable.DocumentModel.UnitConverter;
				// A picture-only object whose rotation is a whole number of turns (0°, 360°, 720°
				// all give 0 here) uses its own image. Anything else is rendered by the service so
				// that rotation and shape effects apply.
				if (picture.DrawPictureOnly && unitConverter.ModelUnitsToDegree(picture.RotationAngle) % 360 == 0)
					return new ImageResult(picture.Image, bounds);
				return exporter.ShapeImageService?.GetImage(picture, bounds, 1.0f);
			}, inline: true);
		}
		void IDrawingObjectVisitor.Visit(EmbeddedObject embeddedObject) {
		}
		void IDrawingObjectVisitor.Visit(ModelChart chart) {
			if (chart.Image != null && !chart.Image.IsLoaded) {
				AddDrawingObjectImage(chart.Image, GetDrawingObjectSize(), inline: true);
				return;
			}
			AddDrawingObjectImage(bounds => {
				DocumentModelUnitConverter unitConverter = chart.PieceTable.DocumentModel.UnitConverter;
				if (chart.DrawPictureOnly && unitConverter.ModelUnitsToDegree(chart.RotationAngle) % 360 == 0) {
					// The chart is rendered again. A null result falls back to the chart's stored
					// image.
					OfficeImage image = ModelChart.RenderChartImage(chart, true);
					if (image == null)
						image = chart.Image;

					return new ImageResult(image.DXImage, bounds);
				}
				return exporter.ShapeImageService?.GetImage(chart, bounds, 1.0f);
			}, inline: true);
		}
		void IDrawingObjectVisitor.Visit(ModelConnector connector) {
			AddDrawingObjectImage(bounds => {
				return exporter.ShapeImageService?.GetImage(connector, bounds, 1.0f);
			}, drawingObjectRun.Inline);
		}
		void IDrawingObjectVisitor.Visit(ModelCanvas canvas) {
			AddDrawingObjectImage(bounds => {
				return exporter.ShapeImageService?.GetImage(canvas, bounds, 1.0f);
			}, drawingObjectRun.Inline);
		}
		void IDrawingObjectVisitor.Visit(ModelGraphicFrame frame) {
		}
		void IDrawingObjectVisitor.Visit(ModelGroup group) {
			AddDrawingObjectImage(bounds => {
				return exporter.ShapeImageService?.GetImage(group, bounds, 1.0f);
			}, drawingObjectRun.Inline);
		}
		void IDrawingObjectVisitor.Visit(ModelLockedCanvas lockedCanvas) {
			AddDrawingObjectImage(bounds => {
				return exporter.ShapeImageService?.GetImage(lockedCanvas, bounds, 1.0f);
			}, drawingObjectRun.Inline);
		}
		void IDrawingObjectVisitor.Visit(ModelWatermark watermark) {
		}
		#endregion
		/// <summary>
		/// Builds the text overlay for a shape image. The text bounds come from the text box view
		/// info and the transform from the shape's Transform2D.
		/// </summary>
		RichEditTextRectanglePathInfo CreateTextPathInfo(ModelShape shape, Rectangle bounds, ImageBasedViewInfo viewInfo) {
			Point location = viewInfo.Bounds.Location;
			if (shape.ShapeProperties.Transform2D.FlipH)
				location.X = 2 * bounds.X + bounds.Width - viewInfo.Bounds.Width - viewInfo.Bounds.X;
			Rectangle textBounds = new Rectangle(location, viewInfo.Bounds.Size);
			DXImage image = viewInfo.Image?.Clone();
			IPlatformPath rectanglePath = PlatformShapeRenderDependencies.Instance.Path.CreatePath(CrossPlatformFillMode.Alternate);
			RichEditTextRectanglePathInfo textPathInfo = new RichEditTextRectanglePathInfo(rectanglePath, () => image, textBounds);

			ShapeProperties props = shape.ShapeProperties;
			textPathInfo.TextTransform = RichEditShapesPainter.CreateTransform(bounds, props.Transform2D);
			return textPathInfo;
		}
		void ExportTextBox(ModelShape shape) {
			DrawingTextInset inset = shape.BodyProperties.Inset;
			int outlineHalfWidth = shape.ShapeProperties.Outline.Width;
			// Width subtracts the outline width twice plus the left and right insets: extent 1000,
			// outline 10, insets 50+50 gives 1000-(20+100)=880. Height subtracts the outline width
			// once plus the top and bottom insets.
			int textBoxWidth = drawingObjectRun.ContainerProperties.ExtentWidth - (2 * outlineHalfWidth + (int)(inset.Left + inset.Right));
			int textBoxHeight = drawingObjectRun.ContainerProperties.ExtentHeight - (outlineHalfWidth + (int)(inset.Top + inset.Bottom));
			Color controlFillColor = shape.FillColor;
			DXHtmlGenericControl drawingObjectFrameControl = CreateDrawingObjectFrameControl(textBoxWidth, textBoxHeight, shape.ShapeProperties.Outline, controlFillColor);
			// The insets become CSS padding, so the content sits inside the reduced box.
			AddPadding(inset, drawingObjectFrameControl.Style);
			// The exporter writes the frame and, through the callback, exports the text box's own
			// piece table as the frame's content.
			exporter.ExportDrawingObjectWithFrame(drawingObjectFrameControl, controlFillColor, () => exporter.PerformExportPieceTable(shape.TextBox.Content.PieceTable, exporter.ExportPieceTable));
		}
		/// <summary>
		/// Formats and renders the run's text layout before the image is built, so shape text is
		/// ready for createFunc. It then renders in layout units and converts the result back to
		/// model units for the control size. A null result exports nothing.
		/// </summary>
		void AddDrawingObjectImage(Func<Rectangle, ImageResult> createFunc, bool inline) {
			Size modelSize = GetDrawingObjectSize();
			TextBoxLayoutCollection layoutCollection = new TextBoxLayoutCollection();
			formatter.Format(drawingObjectRun, new Rectangle(new Point(), modelSize), layoutCollection);
			shapeTextVisitor.RenderText(drawingObjectRun.DrawingObject, layoutCollection);

			Size layoutSize = drawingObjectRun.DocumentModel.ToDocumentLayoutUnitConverter.ToLayoutUnits(modelSize);
			ImageResult result = createFunc(new Rectangle(new Point(0, 0), layoutSize));
			if (result == null)
				return;
			OfficeImage image = result.OfficeImage;
			// The control is sized from the image's actual bounds, not the requested ones.
			Size actualModelSize = drawingObjectRun.DocumentModel.ToDocumentLayoutUnitConverter.ToModelUnits(result.ActualBounds.Size);
			AddDrawingObjectImage(image, actualModelSize, inline);
		}
		void AddDrawingObjectImage(OfficeImage image, Size actualSize, bool inline) {
			WebImageControl imageControl;
			string description = drawingObjectRun.DrawingObjectProperties.Description;
			// Inline images get no float and are bound to the run. The exporter places them later
			// through the callback, which gives the parent control.
			if (inline) {
				imageControl = exporter.ExportHelper.CreateImageControlInternal(image, actualSize, HtmlCssFloat.NotSet, description, drawingObjectRun);
				this.exporter.AddInlineObject(drawingObjectRun, (parent) => {
					// A control with an empty ImageUrl is dropped, both here and on the floating
					// path below.
					if (imageControl.ImageUrl != String.Empty)
						parent.Controls.Add(imageControl);
				});
				return;
			}
			// Floating images take their float from the wrap type and alignment, and their margins
			// from the wrap distances.
			imageControl = exporter.ExportHelper.CreateImageControlInternal(image, actualSize, GetCssFloat(drawingObjectRun), description, null);
			if (imageControl.ImageUrl != String.Empty) {
				AddMargins(drawingObjectRun.ContainerProperties, imageControl.Style);
				exporter.AddControlToChild(exporter.CurrentParent, imageControl);
			}
		}
		Size GetDrawingObjectSize() {
			HtmlDrawingObjectSizeCalculator calculator = new HtmlDrawingObjectSizeCalculator(drawingObjectRun);
			return calculator.GetActualSize().ToSize();
		}
		/// <summary>
		/// Styles the div in a fixed order: size, border, background, margins, float.
		/// </summary>
		DXHtmlGenericControl CreateDrawingObjectFrameControl(int width, int height, Outline outline, Color fillColor) {
			DXHtmlGenericControl control = new DXHtmlGenericControl(DXHtmlTextWriterTag.Div);
			DXCssStyleCollection style = control.Style;
			AddSize(width, height, style);
			AddOutline(outline, style);
			AddFill(fillColor, style);
			AddMargins(drawingObjectRun.ContainerProperties, style);
			AddFloat(drawingObjectRun, style);
			return control;
		}
		WebControlWithAssociatedProperties CreateImageControl(int width, int height, OfficeImage image) {
			return exporter.ExportHelper.CreateImageControl(image, new Size(width, height), HtmlCssFloat.NotSet);
		}
		/// <summary>
		/// No border is written when the width is zero, the fill is not solid, or the colour is
		/// transparent or empty. Double compound lines win over dashing. Dash, LargeDash and
		/// SysDash map to dashed; Dot and SysDot map to dotted; all other cases are solid.
		/// </summary>
		void AddOutline(Outline outline, DXCssStyleCollection style) {
			DrawingSolidFill outlineFill = outline.Fill as DrawingSolidFill;
			if (outline.Width == 0 || outlineFill == null || (DXColor.IsTransparentOrEmpty(outlineFill.Color.FinalColor)))
				return;
			string lineStyle = "solid";
			if (outline.CompoundType == OutlineCompoundType.Double)
				lineStyle = "double";
			else {
				if (outline.Dashing == OutlineDashing.Dash ||
					outline.Dashing == OutlineDashing.LargeDash ||
					outline.Dashing == OutlineDashing.SysDash)
					lineStyle = "dashed";
				else
					if (outline.Dashing == OutlineDashing.Dot || outline.Dashing == OutlineDashing.SysDot)
					lineStyle = "dotted";
			}
			DocumentModelUnitConverter unitConverter = this.exporter.DocumentModel.UnitConverter;
			// The invariant culture keeps the decimal separator a dot in the CSS value whatever
			// the current culture is.
			style.Add(DXHtmlTextWriterStyle.BorderWidth, string.Format(CultureInfo.InvariantCulture, "{0}pt", unitConverter.ModelUnitsToPointsF(outline.Width)));
			style.Add(DXHtmlTextWriterStyle.BorderStyle, lineStyle);
			style.Add(DXHtmlTextWriterStyle.BorderColor, DXColor.ToHtml(outlineFill.Color.FinalColor));
		}
		void AddFill(Color fillColor, DXCssStyleCollection style) {
			if (!DXColor.IsTransparentOrEmpty(fillColor))
				style.Add(DXHtmlTextWriterStyle.BackgroundColor, DXColor.ToHtml(fillColor));
		}
		/// <summary>
		/// Nothing is written when all four wrap distances are zero. Otherwise the CSS shorthand
		/// uses the order top, right, bottom, left.
		/// </summary>
		void AddMargins(DrawingObjectContainerProperties properties, DXCssStyleCollection style) {
			if (properties.LeftDistance == 0 && properties.RightDistance == 0 && properties.TopDistance == 0 && properties.BottomDistance == 0)
				return;
			DocumentModelUnitConverter unitConverter = this.exporter.DocumentModel.UnitConverter;
			style.Add(DXHtmlTextWriterStyle.Margin, string.Format(CultureInfo.InvariantCulture, "{0}pt {1}pt {2}pt {3}pt", unitConverter.ModelUnitsToPointsF(properties.TopDistance), unitConverter.ModelUnitsToPointsF(properties.RightDistance), unitConverter.ModelUnitsToPointsF(properties.BottomDistance), unitConverter.ModelUnitsToPointsF(properties.LeftDistance)));
		}
		/// <summary>
		/// Same rules as the margins: it is skipped when all insets are zero and written in top,
		/// right, bottom, left order, in points.
		/// </summary>
		void AddPadding(DrawingTextInset inset, DXCssStyleCollection style) {
			if (inset.Left == 0 && inset.Right == 0 && inset.Top == 0 && inset.Bottom == 0)
				return;
			DocumentModelUnitConverter unitConverter = this.exporter.DocumentModel.UnitConverter;
			style.Add(DXHtmlTextWriterStyle.Padding, string.Format(CultureInfo.InvariantCulture, "{0}pt {1}pt {2}pt {3}pt", unitConverter.ModelUnitsToPointsF(inset.Top), unitConverter.ModelUnitsToPointsF(inset.Right), unitConverter.ModelUnitsToPointsF(inset.Bottom), unitConverter.ModelUnitsToPointsF(inset.Left)));
		}
		/// <summary>
		/// Converts model units to points for the CSS width and height.
		/// </summary>
		void AddSize(int width, int height, DXCssStyleCollection style) {
			DocumentModelUnitConverter unitConverter = this.exporter.DocumentModel.UnitConverter;
			style.Add(DXHtmlTextWriterStyle.Width, string.Format(CultureInfo.InvariantCulture, "{0}pt", unitConverter.ModelUnitsToPointsF(width)));
			style.Add(DXHtmlTextWriterStyle.Height, string.Format(CultureInfo.InvariantCulture, "{0}pt", unitConverter.ModelUnitsToPointsF(height)));
		}
		/// <summary>
		/// A float property is written only for Left or Right; NotSet adds nothing.
		/// </summary>
		void AddFloat(DrawingObjectRun run, DXCssStyleCollection style) {
			HtmlCssFloat cssFloat = GetCssFloat(run);
			if (cssFloat != HtmlCssFloat.NotSet) {
				if (cssFloat == HtmlCssFloat.Left)
					style.Add("float", "left");
				else
					if (cssFloat == HtmlCssFloat.Right)
					style.Add("float", "right");
			}
		}
		/// <summary>
		/// Only Square and Tight wrapping float. Left and Right alignment map to CSS left and
		/// right; any other alignment, such as centred, gives NotSet.
		/// </summary>
		HtmlCssFloat GetCssFloat(DrawingObjectRun run) {
			DrawingObjectContainerProperties properties = run.ContainerProperties;
			if (run.TextWrap.Type != DrawingObjectTextWrapType.Square && run.TextWrap.Type != DrawingObjectTextWrapType.Tight)
				return HtmlCssFloat.NotSet;
			if (properties.HorizontalPositionAlignment == DrawingObjectHorizontalPositionAlignment.Left)
				return HtmlCssFloat.Left;
			if (properties.HorizontalPositionAlignment == DrawingObjectHorizontalPositionAlignment.Right)
				return HtmlCssFloat.Right;
			return HtmlCssFloat.NotSet;
		}
		/// <summary>
		/// Setting the formatter to null makes a second Dispose a no-op. No image export should run
		/// after Dispose, because AddDrawingObjectImage uses the formatter.
		/// </summary>
		public void Dispose() {
			if (formatter != null) {
				formatter.Dispose();
				formatter = null;
			}
		}
	}
	#endregion

	/// <summary>
	/// Pairs a web control with a background colour. The list-item constructor takes the colour
	/// from the control itself, and a null control is rejected by the guard.
	/// </summary>
	public class WebControlWithAssociatedProperties {
		readonly DXWebControlBase control;
		readonly Color backColor;
		public WebControlWithAssociatedProperties(ListItemWebControl control)
			: this(control, control.BackColor) { }
		public WebControlWithAssociatedProperties(DXWebControlBase control, Color backColor) {
			Guard.ArgumentNotNull(control, "control");
			this.control = control;
			this.backColor = backColor;
		}
		public DXWebControlBase Control { get { return control; } }
		public Color BackColor { get { return backColor; } }
	}
}
