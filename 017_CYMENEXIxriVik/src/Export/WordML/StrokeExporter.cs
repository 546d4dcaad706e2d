/*
 * Writes a shape outline in VML-style form in two parts. ExportStrokeAtributes writes stroke
 * color, weight and stroked on the shape element. ExportStrokeTag writes the "stroke" sub-element
 * with dash style, arrowheads, compound line style and opacity. Each sub-element attribute is
 * skipped when the outline holds its default (solid dashing, no arrowhead, medium size, single
 * line), so only non-default values reach the output. The Get* methods translate model enums to
 * keyword strings, and their default branches assert and fall back to the default keyword.
 */
using System;
using System.Linq;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.Office.Utils;
using System.Diagnostics;
using CYMENEX.Utils;
using CYMENEX.Office.Drawing;
using System.Globalization;

namespace CYMENEX.IxriVik.Export.WordML {
	#region StrokeExporter
	public class StrokeExporter : ColorExporterBase {
		public StrokeExporter(WordProcessingMLBaseExporter exporter)
			: base(exporter) {
		}
		protected override string RootTag { get { return "stroke"; } }
		/// <summary>
		/// Stroke color is omitted for empty or transparent colors. Weight is omitted for zero
		/// width and otherwise converted from model units to points. stroked is "f" exactly when
		/// the final color is transparent.
		/// </summary>
		public void ExportStrokeAtributes(OutlineInfo outline, DrawingColor outlineColor) {
			WriteStrokeColor(outlineColor);
			WriteStrokeWidth(outline.Width);
			WriteStroked(outlineColor);
		}
		/// <summary>
		/// The order of the write calls fixes the attribute order, and EnsureTagClosed runs in
		/// finally even if a writer throws.
		/// </summary>
		public void ExportStrokeTag(OutlineInfo outline, DrawingColor outlineColor) {
			try {
				WriteDashStyle(outline);
				WriteStartArrow(outline);
				WriteStartArrowWidth(outline);
				WriteStartArrowLength(outline);
				WriteEndArrow(outline);
				WriteEndArrowWidth(outline);
				WriteEndArrowLength(outline);
				WriteLineStyle(outline);
				WriteOpacity(outlineColor);
			}
			finally {
				EnsureTagClosed();
			}
		}
		void WriteStartArrowLength(OutlineInfo outline) {
			WriteArrowLengthCore(outline.HeadLength, "startarrowlength");
		}
		void WriteStartArrowWidth(OutlineInfo outline) {
			WriteArrowWidthCore(outline.HeadWidth, "startarrowwidth");
		}
		void WriteStartArrow(OutlineInfo outline) {
			WriteArrowTypeCore(outline.HeadType, "startarrow");
		}
		/// <summary>
		/// Empty colors, and final colors that are transparent or empty, yield no opacity.
		/// Otherwise the lambda receives an alpha transform of the color and writes its value.
		/// </summary>
		void WriteOpacity(DrawingColor drawingColor) {
			if (drawingColor.IsEmpty || DXColor.IsTransparentOrEmpty(drawingColor.FinalColor))
				return;
			WriteColorOpacityCore(drawingColor, alphaColorTransform => Exporter.WriteAttributeString("opacity", GetOpacityValue(alphaColorTransform.Value)));
		}
		void WriteLineStyle(OutlineInfo outline) {
			if (outline.CompoundType == OutlineCompoundType.Single)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString("linestyle", GetLineStyle(outline.CompoundType)));
		}
		void WriteEndArrowLength(OutlineInfo outline) {
			WriteArrowLengthCore(outline.TailLength, "endarrowlength");
		}
		/// <summary>
		/// Width and length share OutlineHeadTailSize but map to different keywords: Small becomes
		/// "short" for length and "narrow" for width, and Large becomes "long" or "wide".
		/// </summary>
		void WriteArrowLengthCore(OutlineHeadTailSize headTailSize, string keyword) {
			if (headTailSize == OutlineHeadTailSize.Medium)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString(keyword, GetArrowLength(headTailSize)));
		}
		void WriteEndArrowWidth(OutlineInfo outline) {
			WriteArrowWidthCore(outline.TailWidth, "endarrowwidth");
		}
		void WriteArrowWidthCore(OutlineHeadTailSize headTailSize, string keyword) {
			if (headTailSize == OutlineHeadTailSize.Medium)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString(keyword, GetArrowWidth(headTailSize)));
		}
		void WriteEndArrow(OutlineInfo outline) {
			WriteArrowTypeCore(outline.TailType, "endarrow");
		}
		void WriteArrowTypeCore(OutlineHeadTailType headTailType, string keyword) {
			if (headTailType == OutlineHeadTailType.None)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString(keyword, GetArrowType(headTailType)));
		}
		void WriteDashStyle(OutlineInfo outline) {
			if (outline.Dashing == OutlineDashing.Solid)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString("dashstyle", GetDashStyle(outline.Dashing)));
		}
		string GetDashStyle(OutlineDashing outlineDashing) {
			switch (outlineDashing) {
				case OutlineDashing.Solid:
					return "solid";
				case OutlineDashing.Dash:
					return "dash";
				case OutlineDashing.DashDot:
					return "dashdot";
				case OutlineDashing.Dot:
					return "dot";
				case OutlineDashing.LongDash:
					return "longdash";
				case OutlineDashing.LongDashDot:
					return "longdashdot";
				case OutlineDashing.LongDashDotDot:
					return "longdashdotdot";
				// System dash styles map to the "short" family: for example, SystemDashDot gives
				// "shortdashdot".
				case OutlineDashing.SystemDash:
					return "shortdash";
				case OutlineDashing.SystemDashDot:
					return "shortdashdot";
				case OutlineDashing.SystemDashDotDot:
					return "shortdashdotdot";
				case OutlineDashing.SystemDot:
					return "shortdot";
				default:
					Debug.Assert(false);
					return "solid";
			}
		}
		/// <summary>
		/// Keywords differ from the model names: Arrow maps to "open", Stealth to "classic" and
		/// Triangle to "block".
		/// </summary>
		string GetArrowType(OutlineHeadTailType headTailType) {
			switch (headTailType) {
				case OutlineHeadTailType.Arrow:
					return "open";
				case OutlineHeadTailType.Diamond:
					return "diamond";
				case OutlineHeadTailType.None:
					return "none";
				case OutlineHeadTailType.Oval:
					return "oval";
				case OutlineHeadTailType.Stealth:
					return "classic";
				case OutlineHeadTailType.Triangle:
					return "block";
				default:
					Debug.Assert(false);
					return "none";
			}
		}
		string GetArrowWidth(OutlineHeadTailSize headTailSize) {
			switch (headTailSize) {
				case OutlineHeadTailSize.Small:
					return "narrow";
				case OutlineHeadTailSize.Medium:
					return "medium";
				case OutlineHeadTailSize.Large:
					return "wide";
				default:
					Debug.Assert(false);
					return "medium";
			}
		}
		string GetArrowLength(OutlineHeadTailSize headTailSize) {
			switch (headTailSize) {
				case OutlineHeadTailSize.Small:
					return "short";
				case OutlineHeadTailSize.Medium:
					return "medium";
				case OutlineHeadTailSize.Large:
					return "long";
				default:
					Debug.Assert(false);
					return "medium";
			}
		}
		/// <summary>
		/// Double maps to "thinThin" and Triple to "thickBetweenThin". Single is never reached from
		/// WriteLineStyle, which returns early for it.
		/// </summary>
		string GetLineStyle(OutlineCompoundType compoundType) {
			switch (compoundType) {
				case OutlineCompoundType.Single:
					return "single";
				case OutlineCompoundType.Double:
					return "thinThin";
				case OutlineCompoundType.ThickThin:
					return "thickThin";
				case OutlineCompoundType.ThinThick:
					return "thinThick";
				case OutlineCompoundType.Triple:
					return "thickBetweenThin";
				default:
					Debug.Assert(false);
					return "single";
			}
		}
		void WriteStrokeColor(DrawingColor outlineColor) {
			if (!outlineColor.IsEmpty && !DXColor.IsTransparentColor(outlineColor.FinalColor))
				Exporter.WriteAttributeString("strokecolor", "#" + Exporter.ConvertColorToString(outlineColor.FinalColor));
		}
		void WriteStrokeWidth(int width) {
			if (width != 0)
				Exporter.WriteAttributeString("strokeweight", UnitConverter.ModelUnitsToPointsF(width).ToString(CultureInfo.InvariantCulture) + "pt");
		}
		void WriteStroked(DrawingColor outlineColor) {
			Exporter.WriteAttributeString("stroked", DXColor.IsTransparentColor(outlineColor.FinalColor) ? "f" : "t");
		}
	}
	#endregion
}
