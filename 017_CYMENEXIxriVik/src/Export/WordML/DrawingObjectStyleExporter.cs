/*
 * Builds the CSS-like style attribute values written on VML shapes. An abstract base holds the
 * exporter, the drawing object and the fallback flag. A position exporter writes absolute
 * positioning, offsets, size and flip, with subclasses supplying width, height and the inline
 * test. The inner variant handles shapes nested in a container. The topmost variant wraps a
 * container run and adds z-order, wrap distances, margins, anchoring and relative sizes to the
 * base output. The horizontal-rule variant writes only width and height.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;
using System.Text;
namespace CYMENEX.IxriVik.Export.WordML {
	#region DrawingObjectStyleExporterBase (abstract)
	/// <summary>
	/// Each subclass produces one style string from Export; the conversions it needs come from the
	/// exporter's unit converter.
	/// </summary>
	public abstract class DrawingObjectStyleExporterBase {
		protected DrawingObjectStyleExporterBase(WordProcessingMLBaseExporter exporter, IDrawingObject drawingObject, bool isFallback) {
			this.exporter = exporter;
			this.drawingObject = drawingObject;
			this.isFallback = isFallback;
		}
		protected bool IsFallback { get { return isFallback; } }
		protected WordProcessingMLBaseExporter Exporter { get { return exporter; } }
		protected DocumentModelUnitConverter UnitConverter { get { return exporter.UnitConverter; } }
		protected IDrawingObject DrawingObject { get { return drawingObject; } }
		#region Fields
		readonly WordProcessingMLBaseExporter exporter;
		readonly IDrawingObject drawingObject;
		readonly bool isFallback;
		#endregion
		public abstract string Export();
	}
	#endregion
	#region DrawingObjectStylePositionExporter (abstract class)
	public abstract class DrawingObjectStylePositionExporter : DrawingObjectStyleExporterBase {
		protected DrawingObjectStylePositionExporter(WordProcessingMLBaseExporter exporter, IDrawingObject drawingObject, bool isFallback) : base(exporter, drawingObject, isFallback) {
		}
		protected abstract string GetWidth();
		protected abstract string GetHeight();
		protected abstract bool IsInline();
		/// <summary>
		/// Writes in a fixed order: the position keyword, then left and top, then width and height,
		/// then flip.
		/// </summary>
		public override string Export() {
			StringBuilder builder = new StringBuilder();
			// Inline objects get no "position:absolute;", so they stay in text flow.
			if (!IsInline())
				builder.Append("position:absolute;");
			// The transform is read once and used both for the offsets and for flip. Flip is
			// written even when position and size are skipped.
			Transform2D xfrm = new DrawingObjectPropertiesAccessor(DrawingObject).Transform2D;
			// Straight-line connectors skip offsets and size entirely.
			if (ShouldWritePositionAndSize()) {
				if (xfrm != null) {
					// Zero offsets are omitted.
					if (xfrm.OffsetX != 0) {
						int offsetX;
						// Inside a canvas, the shape's own offset is added as-is, cast to int so
						// any fraction is truncated, and only the canvas offset goes through
						// ModelUnitsToEmuF. Outside a canvas, the whole offset is converted.
						ModelCanvas canvas = DrawingObject.Container as ModelCanvas;
						if (canvas != null)
							offsetX = ((int)xfrm.OffsetX) + UnitConverter.ModelUnitsToEmuF(canvas.Offset.X);
						else
							offsetX = UnitConverter.ModelUnitsToEmuF(xfrm.OffsetX);
						// The invariant culture keeps the number's formatting independent of the
						// current culture.
						string offsetXString = offsetX.ToString(System.Globalization.CultureInfo.InvariantCulture);
						builder.Append("left:" + offsetXString + ";");
					}
					if (xfrm.OffsetY != 0) {
						int offsetY;
						ModelCanvas canvas = DrawingObject.Container as ModelCanvas;
						if (canvas != null)
							offsetY = ((int)xfrm.OffsetY) + UnitConverter.ModelUnitsToEmuF(canvas.Offset.Y);
						else
							offsetY = UnitConverter.ModelUnitsToEmuF(xfrm.OffsetY);
						string offsetYString = offsetY.ToString(System.Globalization.CultureInfo.InvariantCulture);
						builder.Append("top:" + offsetYString + ";");
					}
				}
				string width = GetWidth();
				builder.Append("width:" + width + ";");
				string height = GetHeight();
				builder.Append("height:" + height + ";");
			}
			if (xfrm != null)
				WriteFlip(builder, xfrm);
			return builder.ToString();
		}
		protected string GetStringInPointsF(float value) {
			return GetStringInPointsF(UnitConverter, value);
		}
		/// <summary>
		/// Converts model units to points and formats them with the invariant culture. It is static
		/// so callers without an exporter instance can reuse it.
		/// </summary>
		public static string GetStringInPointsF(DocumentModelUnitConverter unitConverter, float value) {
			return unitConverter.ModelUnitsToPointsF(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// True for every non-connector. For connectors it is true unless the shape preset is Line,
		/// and it relies on a Connector-typed object being a ModelConnector.
		/// </summary>
		protected bool ShouldWritePositionAndSize() {
			if (DrawingObject.Type != DrawingObjectType.Connector)
				return true;
			return ((ModelConnector)DrawingObject).ShapeProperties.ShapeType != ShapePreset.Line;
		}
		/// <summary>
		/// Writes "flip:x;", "flip:y;" or "flip:x y;", and writes nothing when neither flag is set.
		/// </summary>
		void WriteFlip(StringBuilder styleBuilder, Transform2D transform2D) {
			if (transform2D.FlipH || transform2D.FlipV) {
				styleBuilder.Append("flip:");
				if (transform2D.FlipH) {
					if (transform2D.FlipV)
						styleBuilder.Append("x y");
					else
						styleBuilder.Append('x');
				}
				else if (transform2D.FlipV)
					styleBuilder.Append('y');
				styleBuilder.Append(';');
			}
		}
	}
	#endregion
	#region InnerDrawingObjectStylePositionExporter
	/// <summary>
	/// Used for shapes nested inside another drawing object; these are never treated as inline.
	/// </summary>
	public class InnerDrawingObjectStylePositionExporter : DrawingObjectStylePositionExporter {
		public InnerDrawingObjectStylePositionExporter(WordProcessingMLBaseExporter exporter, IDrawingObject drawingObject, bool isFallback) : base(exporter, drawingObject, isFallback) {
		}
		protected override bool IsInline() {
			return false;
		}
		/// <summary>
		/// Inside a canvas the raw model height is written; otherwise it is converted with
		/// ModelUnitsToEmuF. No unit suffix is added in either case.
		/// </summary>
		protected override string GetHeight() {
			float height = DrawingObject.Height;
			if (!(DrawingObject.Container is ModelCanvas))
				height = UnitConverter.ModelUnitsToEmuF(height);
			return height.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
		protected override string GetWidth() {
			float width = DrawingObject.Width;
			if (!(DrawingObject.Container is ModelCanvas))
				width = UnitConverter.ModelUnitsToEmuF(width);
			return width.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
	#endregion
	#region TopmostDrawingObjectStylePositionExporter
	/// <summary>
	/// Used for drawing objects that own a container run. The run's container properties supply the
	/// extent, margins, wrap distances and anchoring.
	/// </summary>
	public class TopmostDrawingObjectStylePositionExporter : DrawingObjectStylePositionExporter {
		public TopmostDrawingObjectStylePositionExporter(WordProcessingMLBaseExporter exporter, DrawingObjectContainerRun run, bool isFallback)
			: base(exporter, run.DrawingObject, isFallback) {
			this.run = run;
		}
		DrawingObjectContainerRun Run { get { return run; } }
		#region Fields
		readonly DrawingObjectContainerRun run;
		#endregion
		/// <summary>
		/// Starts from the base position output and appends run-level entries after it.
		/// </summary>
		public override string Export() {
			StringBuilder builder = new StringBuilder(base.Export());
			if (!IsInline())
				builder.Append("z-index:" + Exporter.GetFloatingObjectZOrder(Run.ContainerProperties) + ";");
			if (Run.ContainerProperties.Hidden)
				builder.Append("visibility:hidden;");
			// All four wrap distances are written in points every time, including zero values.
			string leftDistanceString = GetStringInPointsF(Run.ContainerProperties.LeftDistance);
			builder.Append("mso-wrap-distance-left:" + leftDistanceString + "pt;");
			string topDistanceString = GetStringInPointsF(Run.ContainerProperties.TopDistance);
			builder.Append("mso-wrap-distance-top:" + topDistanceString + "pt;");
			string rightDistanceString = GetStringInPointsF(Run.ContainerProperties.RightDistance);
			builder.Append("mso-wrap-distance-right:" + rightDistanceString + "pt;");
			string bottomDistanceString = GetStringInPointsF(Run.ContainerProperties.BottomDistance);
			builder.Append("mso-wrap-distance-bottom:" + bottomDistanceString + "pt;");
			// Margins follow the same rule as base offsets and size, so straight-line connectors
			// get none.
			if (ShouldWritePositionAndSize()) {
				string horizontalOffsetString = GetStringInPointsF(Run.ContainerProperties.HorizontalOffset);
				builder.Append("margin-left:" + horizontalOffsetString + "pt;");
				string verticalOffsetString = GetStringInPointsF(Run.ContainerProperties.VerticalOffset);
				builder.Append("margin-top:" + verticalOffsetString + "pt;");
			}
			// Each alignment and relative-to lookup falls back to a fixed value when the table has
			// no entry.
			builder.Append("mso-position-horizontal:" + GetHorizontalPositionAlignment(Run.ContainerProperties.HorizontalPositionAlignment) + ";");
			builder.Append("mso-position-horizontal-relative:" + GetHorizontalPositionType(Run.ContainerProperties.HorizontalPositionType) + ";");
			builder.Append("mso-position-vertical:" + GetVerticalPositionAlignment(Run.ContainerProperties.VerticalPositionAlignment) + ";");
			builder.Append("mso-position-vertical-relative:" + GetVerticalPositionType(Run.ContainerProperties.VerticalPositionType) + ";");
			if (Run.ContainerProperties.UseRelativeHorizontalSize)
				builder.Append(GetRelativeWidth(Run.ContainerProperties.RelativeHorizontalSize));
			if (Run.ContainerProperties.UseRelativeVerticalSize)
				builder.Append(GetRelativeHeight(Run.ContainerProperties.RelativeVerticalSize));
			// Percent offsets are divided by 100 before writing; for example, 5000 becomes 50.
			if (Run.ContainerProperties.UsePercentHorizontalOffset)
				builder.Append("mso-left-percent:" + Run.ContainerProperties.PercentHorizontalOffset / 100 + ";");
			if (Run.ContainerProperties.UsePercentVerticalOffset)
				builder.Append("mso-top-percent:" + Run.ContainerProperties.PercentVerticalOffset / 100);
			return builder.ToString();
		}
		protected override bool IsInline() {
			return Run.Inline;
		}
		protected override string GetWidth() {
			// Width comes from the run's extent, not from the drawing object, and is written in
			// points.
			return GetStringInPointsF(Run.ContainerProperties.ExtentWidth) + "pt";
		}
		protected override string GetHeight() {
			return GetStringInPointsF(Run.ContainerProperties.ExtentHeight) + "pt";
		}
		/// <summary>
		/// Alignments missing from the lookup table are written as "absolute".
		/// </summary>
		string GetHorizontalPositionAlignment(DrawingObjectHorizontalPositionAlignment drawingObjectHorizontalPositionAlignment) {
			WordProcessingMLValue type;
			if (WordProcessingMLBaseExporter.drawingObjectHorizontalPositionAlignmentTable.Value.TryGetValue(drawingObjectHorizontalPositionAlignment, out type)) {
				return type.WordMLValue;
			}
			return "absolute";
		}
		/// <summary>
		/// IsFallback chooses between the OpenXML-fallback table and the WordML table. A value
		/// missing from the chosen table becomes "page".
		/// </summary>
		string GetHorizontalPositionType(DrawingObjectHorizontalPositionType drawingObjectHorizontalPositionType) {
			WordProcessingMLValue type = null;
			if (IsFallback) {
				if (!WordProcessingMLBaseExporter.drawingObjectOpenXMLFallbackHorizontalPositionType.Value.TryGetValue(drawingObjectHorizontalPositionType, out type))
					return "page";
			}
			else if (!WordProcessingMLBaseExporter.drawingObjectWordMLHorizontalPositionType.Value.TryGetValue(drawingObjectHorizontalPositionType, out type))
				return "page";
			return type.WordMLValue;
		}
		string GetVerticalPositionAlignment(DrawingObjectVerticalPositionAlignment drawingObjectVerticalPositionAlignment) {
			WordProcessingMLValue type;
			if (WordProcessingMLBaseExporter.drawingObjectVerticalPositionAlignmentTable.Value.TryGetValue(drawingObjectVerticalPositionAlignment, out type))
				return type.WordMLValue;
			return "absolute";
		}
		/// <summary>
		/// Works like the horizontal version, but a missing value becomes "margin".
		/// </summary>
		string GetVerticalPositionType(DrawingObjectVerticalPositionType drawingObjectVerticalPositionType) {
			WordProcessingMLValue type = null;
			if (IsFallback) {
				if (!WordProcessingMLBaseExporter.drawingObjectOpenXMLFallbackVerticalPositionType.Value.TryGetValue(drawingObjectVerticalPositionType, out type))
					return "margin";
			}
			else if (!WordProcessingMLBaseExporter.drawingObjectWordMLVerticalPositionType.Value.TryGetValue(drawingObjectVerticalPositionType, out type))
				return "margin";
			return type.WordMLValue;
		}
		/// <summary>
		/// Page-relative sizes write only the percent. Any other origin also writes
		/// mso-width-relative; for example, Margin with Width 50000 gives
		/// "mso-width-relative:&lt;mapped&gt;;mso-width-percent:500;".
		/// </summary>
		string GetRelativeWidth(DrawingObjectRelativeHorizontalSize relativeWidth) {
			if (relativeWidth.From == DrawingObjectRelativeFromHorizontal.Page)
				return "mso-width-percent:" + relativeWidth.Width / 100 + ";";
			else
				return "mso-width-relative:" + GetRelativeSizeFromHorizontal(relativeWidth) + ";mso-width-percent:" + relativeWidth.Width / 100 + ";";
		}
		/// <summary>
		/// An origin missing from the table falls back to that table's Margin entry.
		/// </summary>
		string GetRelativeSizeFromHorizontal(DrawingObjectRelativeHorizontalSize relativeWidth) {
			WordProcessingMLValue type;
			if (WordProcessingMLBaseExporter.drawingObjectCssRelativeFromHorizontalTable.Value.TryGetValue(relativeWidth.From, out type))
				return type.WordMLValue;
			else return WordProcessingMLBaseExporter.drawingObjectCssRelativeFromHorizontalTable.Value[DrawingObjectRelativeFromHorizontal.Margin].WordMLValue;
		}
		/// <summary>
		/// Same scheme as GetRelativeWidth: only the percent for Page, plus mso-height-relative for
		/// any other origin.
		/// </summary>
		string GetRelativeHeight(DrawingObjectRelativeVerticalSize relativeHeight) {
			if (relativeHeight.From == DrawingObjectRelativeFromVertical.Page)
				return "mso-height-percent:" + relativeHeight.Height / 100 + ";";
			else
				return "mso-height-relative:" + GetRelativeSizeFromVertical(relativeHeight) + ";mso-height-percent:" + relativeHeight.Height / 100 + ";";
		}
		string GetRelativeSizeFromVertical(DrawingObjectRelativeVerticalSize relativeHeight) {
			WordProcessingMLValue type;
			if (WordProcessingMLBaseExporter.drawingObjectCssRelativeFromVerticalTable.Value.TryGetValue(relativeHeight.From, out type))
				return type.WordMLValue;
			else return WordProcessingMLBaseExporter.drawingObjectCssRelativeFromVerticalTable.Value[DrawingObjectRelativeFromVertical.Margin].WordMLValue;
		}
	}
	#endregion
	#region HrShapeStylePositionExporter
	/// <summary>
	/// Used for horizontal-rule shapes.
	/// </summary>
	public class HrShapeStylePositionExporter : TopmostDrawingObjectStylePositionExporter {
		public HrShapeStylePositionExporter(WordProcessingMLBaseExporter exporter, DrawingObjectContainerRun drawingObjectRun, bool isFallback)
			: base(exporter, drawingObjectRun, isFallback) {
		}
		/// <summary>
		/// Replaces the whole topmost output with width and height only, both taken from the run
		/// extent in points.
		/// </summary>
		public override string Export() {
			StringBuilder stylePropertyValueBuilder = new StringBuilder();
			string width = GetWidth();
			stylePropertyValueBuilder.Append("width:" + width + ";");
			string height = GetHeight();
			stylePropertyValueBuilder.Append("height:" + height + ";");
			return stylePropertyValueBuilder.ToString();
		}
	}
	#endregion
}
