/*
 * Turns display fill descriptions into drawing brushes. Pattern fills go through a lazily built
 * table that maps spreadsheet pattern types to hatch styles, falling back to a solid brush for
 * types missing from the table. Gradient fills first resolve their stop data from the document's
 * cell or differential format cache. They then build a path brush, a two-sided linear brush, a
 * multi-stop interpolated linear brush or a plain two-color linear brush, depending on the fill
 * type and stop count. A null fill, a pattern fill that does not use its fore color, or a gradient
 * with no stops gives a transparent brush.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Export.Xl;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.DataVisualization.Model;

namespace CYMENEX.SyvoRia.Model {
	#region PatternBrushBuilder
	public static class PatternBrushBuilder {
		/// <summary>
		/// The table is created on the first access to BrushHatchStyles and reused after that.
		/// </summary>
		static readonly LazyDictionary<XlPatternType, HatchStyle> brushHatchStyles = new LazyDictionary<XlPatternType, HatchStyle>(CreateBrushHatchStyleTable);
		public static Dictionary<XlPatternType, HatchStyle> CreateBrushHatchStyleTable() {
			return new Dictionary<XlPatternType, HatchStyle> {
				{ XlPatternType.None, HatchStyle.Percent05 },
				{ XlPatternType.Solid, HatchStyle.Percent90 },
				{ XlPatternType.MediumGray, HatchStyle.Percent50 },
				{ XlPatternType.DarkGray, HatchStyle.Percent70 },
				{ XlPatternType.LightGray, HatchStyle.Percent25 },
				{ XlPatternType.DarkHorizontal, HatchStyle.DarkHorizontal },
				{ XlPatternType.DarkVertical, HatchStyle.DarkVertical },
				{ XlPatternType.DarkDown, HatchStyle.DarkDownwardDiagonal },
				{ XlPatternType.DarkUp, HatchStyle.DarkUpwardDiagonal },
				{ XlPatternType.DarkGrid, HatchStyle.SmallCheckerBoard },
				{ XlPatternType.DarkTrellis, HatchStyle.Trellis },
				{ XlPatternType.LightHorizontal, HatchStyle.LightHorizontal },
				{ XlPatternType.LightVertical, HatchStyle.LightVertical },
				{ XlPatternType.LightDown, HatchStyle.LightDownwardDiagonal },
				{ XlPatternType.LightUp, HatchStyle.LightUpwardDiagonal },
				{ XlPatternType.LightGrid, HatchStyle.SmallGrid },
				{ XlPatternType.LightTrellis, HatchStyle.Percent30 },
				{ XlPatternType.Gray125, HatchStyle.Percent20 },
				{ XlPatternType.Gray0625, HatchStyle.Percent10 }
			};
		}
		public static Dictionary<XlPatternType, HatchStyle> BrushHatchStyles { get { return brushHatchStyles.Value; } }
		public static DXBrush Build(DisplayPatternFill fill) {
			// A fill that does not use its fore color yields a transparent brush, whatever its
			// pattern type.
			if (fill == null || !fill.ShouldUseForeColor)
				return DXBrushes.Transparent;
			HatchStyle hatch;
			// Types missing from the table are painted as a plain fore-color fill, and the back
			// color is ignored.
			if (!BrushHatchStyles.TryGetValue(fill.PatternType, out hatch))
				return new DXSolidBrush(fill.ForeColor);
			// The hatch is drawn in the fore color over the back color.
			return new DXHatchBrush(hatch, fill.ForeColor, fill.BackColor);
		}
	}
	#endregion
	#region GradientBrushBuilder
	public static class GradientBrushBuilder {
		public static DXBrush Build(DocumentModel documentModel, DisplayGradientFill fill, System.Drawing.RectangleF bounds) {
			if (fill == null)
				return DXBrushes.Transparent;
			// IsDifferential selects the differential format cache, otherwise the cell format
			// cache; both are indexed by OwnerFormatCacheIndex.
			IGradientFillInfo fillinfo = GetGradientFillInfo(documentModel, fill);
			return Build(documentModel, fillinfo, bounds);
		}
		public static DXBrush Build(DocumentModel documentModel, IGradientFillInfo info, System.Drawing.RectangleF bounds) {
			IGradientStopCollection stops = info.GradientStops;
			if (stops.Count <= 0)
				return DXBrushes.Transparent;
			if (info.Type == ModelGradientFillType.Path) {
				IConvergenceInfo fillToRectInfo = info.Convergence;
				DXGraphicsPathBuilder path = new DXGraphicsPathBuilder(DXFillMode.Alternate);
				path.AddRectangle(bounds);
				DXPathGradientBrush pathGradientBrush = new DXPathGradientBrush(path.GetPathData());
				// Only the first two stops are used here. A path fill with a single stop uses
				// that stop for both colors.
				pathGradientBrush.CenterColor = GetStopColor(documentModel, stops, 0);
				pathGradientBrush.SurroundColors = new System.Drawing.Color[] { GetStopColor(documentModel, stops, Math.Min(1, stops.Count - 1)) };
				// Example: bounds with left 10 and width 100 and a convergence of Left 0.2, Right
				// 0.4 give x = 10 + 100 × 0.6 / 2 = 40. The y coordinate is found the same way
				// from Top and Bottom.
				pathGradientBrush.CenterPoint = new System.Drawing.PointF(bounds.Left + (bounds.Width * (fillToRectInfo.Left + fillToRectInfo.Right) / 2f), bounds.Top + (bounds.Height * (fillToRectInfo.Top + fillToRectInfo.Bottom) / 2f));
				return pathGradientBrush;
			}
			#region Build two-sided linear
			// With three stops, only the first two colors are read, and a triangular blend with
			// its focus at 0.5 shapes the gradient. This brush is built directly, so no wrap mode
			// is set on it.
			if (stops.Count == 3) {
				DXLinearGradientBrush twoSidedBrush = new DXLinearGradientBrush(bounds, GetStopColor(documentModel, stops, 0), GetStopColor(documentModel, stops, 1), (float)info.Degree, true);
				twoSidedBrush.SetBlendTriangularShape(0.5f);
				return twoSidedBrush;
			}
			// With more than three stops, every stop's color and position are used.
			if (stops.Count > 3)
				return BuildWithInterpolationColors(bounds, documentModel, info);
			#endregion
			// With one or two stops, the gradient runs from the first stop to the last; a single
			// stop gives the same color at both ends.
			return CreateLinearBrush(bounds, GetStopColor(documentModel, stops, 0), GetStopColor(documentModel, stops, stops.Count - 1), (float)info.Degree);
		}
		private static DXLinearGradientBrush BuildWithInterpolationColors(System.Drawing.RectangleF bounds, DocumentModel documentModel, IGradientFillInfo info) {
			IGradientStopCollection stops = info.GradientStops;
			// The blend assigned below carries every stop; the two colors passed here are only
			// what the brush is created with.
			DXLinearGradientBrush brush = CreateLinearBrush(bounds, GetStopColor(documentModel, stops, 0), GetStopColor(documentModel, stops, 1), (float)info.Degree);
			int stopsCount = stops.Count;
			DXColorBlend blend = new DXColorBlend(stopsCount);
			System.Drawing.Color[] colors = new System.Drawing.Color[stopsCount];
			float[] positions = new float[stopsCount]; 
			// The cache is fetched once, outside the loop, whereas GetStopColor reads it on every
			// call.
			GradientStopInfoCache cache = documentModel.Cache.GradientStopInfoCache;
			for (int index = 0; index < stopsCount; index++) {
				GradientStopInfo stop = stops.GetInfo(cache, index);
				colors[index] = stop.GetColor(documentModel);
				// Positions are taken from the stops as given and cast to float, with no sorting
				// or scaling here.
				positions[index] = (float)stop.Position;
			}
			blend.Colors = colors;
			blend.Positions = positions;
			brush.InterpolationColors = blend;
			return brush;
		}
		static DXLinearGradientBrush CreateLinearBrush(System.Drawing.RectangleF bounds, System.Drawing.Color color1, System.Drawing.Color color2, float degree) {
			DXLinearGradientBrush brush = new DXLinearGradientBrush(bounds, color1, color2, degree, true); 
			// TileFlipXY mirrors the gradient in both directions outside its bounds, so painting
			// past them continues smoothly instead of jumping back to the first color.
			brush.WrapMode = DXWrapMode.TileFlipXY;
			return brush;
		}
		static IGradientFillInfo GetGradientFillInfo(DocumentModel documentModel, DisplayGradientFill gradientFill) {
			if (gradientFill.IsDifferential)
				return documentModel.Cache.DifferentialFormatCache[gradientFill.OwnerFormatCacheIndex];
			else
				return documentModel.Cache.CellFormatCache[gradientFill.OwnerFormatCacheIndex];
		}
		/// <summary>
		/// Reads the stop at the given index through the document's gradient stop cache and
		/// resolves its color against the document model.
		/// </summary>
		static System.Drawing.Color GetStopColor(DocumentModel documentModel, IGradientStopCollection stops, int index) {
			GradientStopInfo stop = stops.GetInfo(documentModel.Cache.GradientStopInfoCache, index);
			return stop.GetColor(documentModel);
		}
	}
	#endregion
}
