/*
 * Writes a drawing outline (a shape's line) as RTF shape properties through the shared RtfBuilder.
 * Export runs one step per outline attribute in a fixed order. Most steps write nothing when the
 * attribute holds the value that step skips, so mainly non-baseline values reach the output. An
 * optional style color, set at construction, replaces an outline color that resolves to
 * transparent, and also decides whether a line is shown for automatic fills. The last step always
 * writes the line flag computed by HasOutline.
 */
using System;
using System.Drawing;
using System.Linq;
using CYMENEX.Office;
using CYMENEX.Office.Domain.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Export.Binary;
using CYMENEX.Office.Export.Rtf;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.IxriVik.History;
using CYMENEX.IxriVik.Import.Rtf;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Export.Rtf {
	public class RtfDrawingOutlineExportHelper : RtfDrawingFillExportHelperBase<Outline> {
		/// <summary>
		/// May be null, and the two-argument constructor passes null. ProcessLineColor uses it as
		/// the fallback color, and HasOutline uses it for automatic fills.
		/// </summary>
		readonly DrawingColor styleColor;
		public RtfDrawingOutlineExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder)
			: this(pieceTable, rtfBuilder, null) {
		}
		public RtfDrawingOutlineExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, DrawingColor styleColor)
			: base(pieceTable, rtfBuilder) {
			this.styleColor = styleColor;
		}
		/// <summary>
		/// Properties reach the builder in this call order: line type and color come first, and the
		/// pattern blip and the line flag come last.
		/// </summary>
		public override void Export(Outline outline) {
			ProcessLineType(outline);
			ProcessLineColor(outline);
			ProcessLineWidth(outline.Width);
			ProcessLineCompoundType(outline.CompoundType);
			ProcessDashing(outline.Dashing);
			ProcessLineStartArrowhead(outline.HeadType);
			ProcessLineEndArrowhead(outline.TailType);
			ProcessLineStartArrowWidth(outline.HeadWidth);
			ProcessLineStartArrowLength(outline.HeadLength);
			ProcessLineEndArrowWidth(outline.TailWidth);
			ProcessLineEndArrowLength(outline.TailLength);
			ProcessLineJoinStyle(outline.JoinStyle);
			ProcessEndCapStyle(outline.EndCapStyle);
			ProcessOutlineFill(outline.Fill);
			ProcessLineStyleBooleanProperties(outline);
		}
		/// <summary>
		/// The cast depends on the FillType check above. Fills other than pattern fills write no
		/// line blip.
		/// </summary>
		void ProcessOutlineFill(IDrawingFill fill) {
			if (fill.FillType != DrawingFillType.Pattern)
				return;
			ProcessBlipTag(RtfDrawingKeywords.LineFillBlip, (DrawingPatternFill)fill);
		}
		/// <summary>
		/// Only pattern fills get an explicit line type. For other fills the property is left out.
		/// </summary>
		void ProcessLineType(Outline outline) {
			if (outline.Fill.FillType == DrawingFillType.Pattern)
				this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.LineType, 1);
		}
		/// <summary>
		/// Flat end caps are omitted. Other styles are written as the enum's integer value.
		/// </summary>
		void ProcessEndCapStyle(OutlineEndCapStyle endCapStyle) {
			if (endCapStyle == OutlineEndCapStyle.Flat)
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.LineEndCapStyle, (int)endCapStyle);
		}
		/// <summary>
		/// Round joins are omitted. Other join styles are written as their integer value.
		/// </summary>
		void ProcessLineJoinStyle(LineJoinStyle joinStyle) {
			if (joinStyle == LineJoinStyle.Round)
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.LineJoinStyle, (int)joinStyle);
		}
		/// <summary>
		/// When the fill's final color is transparent, the style color takes its place if
		/// ShouldApplyColor accepts it. Otherwise neither opacity nor color is written. Opacity is
		/// read from whichever color is chosen, so a substituted style color brings its own alpha.
		/// </summary>
		void ProcessLineColor(Outline outline) {
			DrawingColor color = DrawingFill.GetColor(DocumentModel, outline.Fill);
			if (DXColor.IsTransparentColor(color.FinalColor)) {
				if (!ShouldApplyColor(styleColor))
					return;
				color = styleColor;
			}
			ProcessLineOpacity(color);
			WriteDrawingColorPropertyCore(RtfDrawingKeywords.LineColor, color);
		}
		/// <summary>
		/// Visits every transform to find an alpha transform, and writes nothing without one. The
		/// alpha is rescaled from a base of 100000 to denominator with rounding. For example, an
		/// alpha of 50000 becomes half of denominator.
		/// </summary>
		void ProcessLineOpacity(DrawingColor drawingColor) {
			RtfExportColorTransformVisitor colorTransformVisitor = new RtfExportColorTransformVisitor();
			drawingColor.Transforms.ForEach(transform => transform.Visit(colorTransformVisitor));
			if (colorTransformVisitor.AlphaColorTransform == null)
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.LineOpacity, MathUtils.MulDivRoundChecked(colorTransformVisitor.AlphaColorTransform.Value, denominator, 100000));
		}
		/// <summary>
		/// Negative EMU results are clamped to 0. The width property is written on every export,
		/// even when it is zero.
		/// </summary>
		void ProcessLineWidth(int width) {
			int value = Math.Max(0, UnitConverter.ModelUnitsToEmu(width));
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.LineWidth, value);
		}
		void ProcessLineCompoundType(OutlineCompoundType compoundType) {
			if (compoundType == OutlineCompoundType.Simple)
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.LineStyle, (int)compoundType);
		}
		void ProcessDashing(OutlineDashing outlineDashing) {
			if (outlineDashing == OutlineDashing.Solid)
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.LineDashing, (int)outlineDashing);
		}
		void ProcessLineStartArrowhead(OutlineHeadTailType headTailType) {
			ProcessHeadTailTypeCore(RtfDrawingKeywords.LineStartArrowhead, headTailType);
		}
		void ProcessLineEndArrowhead(OutlineHeadTailType headTailType) {
			ProcessHeadTailTypeCore(RtfDrawingKeywords.LineEndArrowhead, headTailType);
		}
		/// <summary>
		/// None returns here first, so GetRtfHeadTailType is only reached with other values.
		/// </summary>
		void ProcessHeadTailTypeCore(string keyword, OutlineHeadTailType headTailType) {
			if (headTailType == OutlineHeadTailType.None)
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(keyword, (int)GetRtfHeadTailType(headTailType));
		}
		/// <summary>
		/// Medium sizes are omitted. Small and large sizes are written as the enum's integer value.
		/// </summary>
		void ProcessOutlineHeadTailSizeCore(string keyword, OutlineHeadTailSize headTailSize) {
			if (headTailSize == OutlineHeadTailSize.Medium)
				return;
			this.RtfBuilder.WriteShapeIntegerProperty(keyword, (int)headTailSize);
		}
		void ProcessLineStartArrowWidth(OutlineHeadTailSize headTailSize) {
			ProcessOutlineHeadTailSizeCore(RtfDrawingKeywords.LineStartArrowWidth, headTailSize);
		}
		void ProcessLineEndArrowWidth(OutlineHeadTailSize headTailSize) {
			ProcessOutlineHeadTailSizeCore(RtfDrawingKeywords.LineEndArrowWidth, headTailSize);
		}
		void ProcessLineStartArrowLength(OutlineHeadTailSize headTailSize) {
			ProcessOutlineHeadTailSizeCore(RtfDrawingKeywords.LineStartArrowLength, headTailSize);
		}
		void ProcessLineEndArrowLength(OutlineHeadTailSize headTailSize) {
			ProcessOutlineHeadTailSizeCore(RtfDrawingKeywords.LineEndArrowLength, headTailSize);
		}
		void ProcessLineStyleBooleanProperties(Outline outline) {
			this.RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.Line, HasOutline(outline));
		}
		/// <summary>
		/// Automatic fills defer to the style color. Solid, gradient and pattern fills defer to
		/// outline.Color rather than the color resolved from the fill. Every other fill type counts
		/// as having no line.
		/// </summary>
		internal bool HasOutline(Outline outline) {
			switch (outline.Fill.FillType) {
				case DrawingFillType.Automatic:
					return ShouldApplyColor(styleColor);
				case DrawingFillType.Solid:
				case DrawingFillType.Gradient:
				case DrawingFillType.Pattern:
					return ShouldApplyColor(outline.Color);
				default:
					return false;
			}
		}
		/// <summary>
		/// TriangleArrow maps to the RTF Arrow value, and any unlisted value maps to Nothing.
		/// </summary>
		RtfHeadTailType GetRtfHeadTailType(OutlineHeadTailType headTailType) {
			switch (headTailType) {
				case OutlineHeadTailType.OpenArrow: return RtfHeadTailType.OpenArrow;
				case OutlineHeadTailType.Diamond: return RtfHeadTailType.Diamond;
				case OutlineHeadTailType.None: return RtfHeadTailType.Nothing;
				case OutlineHeadTailType.Oval: return RtfHeadTailType.Oval;
				case OutlineHeadTailType.StealthArrow: return RtfHeadTailType.StealthArrow;
				case OutlineHeadTailType.TriangleArrow: return RtfHeadTailType.Arrow;
				default:
					return RtfHeadTailType.Nothing;
			}
		}
	}
}
