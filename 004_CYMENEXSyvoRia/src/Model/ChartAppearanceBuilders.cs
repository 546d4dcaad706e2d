/*
 * Builders that pick theme colors for up bars, walls, minor gridlines, other lines and 2D/3D data
 * point fills from the integer Style of a chart. Each class overrides one or two virtual getters
 * of its base builder and splits Style into numeric ranges. Most ranges return a scheme color
 * created directly, often with a float second argument. Some ranges instead look up a static
 * per-class table keyed 1 to 6 and offset Style into that key range. Table keys leave no room for
 * a Style outside the ranges traced below.
 */
using System.Collections.Generic;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Charts.Model;
using CYMENEX.Office;
using CYMENEX.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region ChartAppearanceUpBarsBuilder
	/// <summary>
	/// Inherits the down-bar behaviour and changes only the fill color, so everything except the
	/// fill matches the down bars.
	/// </summary>
	public class ChartAppearanceUpBarsBuilder : ChartAppearanceDownBarsBuilder {
		#region Static Members
		/// <summary>
		/// Static readonly, so one table serves every instance; its keys are 1 to 6 and each entry
		/// carries 0.25.
		/// </summary>
		readonly static LazyDictionary<int, ChartAppearanceColorInfo> tintColorInfoTable = new LazyDictionary<int, ChartAppearanceColorInfo>(GetTintColorInfoTable);
		static Dictionary<int, ChartAppearanceColorInfo> GetTintColorInfoTable() {
			Dictionary<int, ChartAppearanceColorInfo> table = new Dictionary<int, ChartAppearanceColorInfo>();
			table.Add(1, ChartAppearanceColorInfo.Create(SchemeColorValues.Text1Dark50, 0.25f));
			table.Add(2, ChartAppearanceColorInfo.Create(SchemeColorValues.Background1Light50, 0.25f));
			table.Add(3, ChartAppearanceColorInfo.Create(SchemeColorValues.Text2Light80, 0.25f));
			table.Add(4, ChartAppearanceColorInfo.Create(SchemeColorValues.Background2, 0.25f));
			table.Add(5, ChartAppearanceColorInfo.Create(SchemeColorValues.Text2Light40, 0.25f));
			table.Add(6, ChartAppearanceColorInfo.Create(SchemeColorValues.Background1Dark50, 0.25f));
			return table;
		}
		#endregion
		protected internal override ChartAppearanceColorInfo GetFillColorInfo() {
			// Style 1 to 32 work in blocks of eight, by position in the block. Style 41 gets the
			// same color as position one, and 33 to 40 and 42 share Accent6Light40. Style 43 to 48
			// map to table keys 1 to 6 through Style-42, e.g. 45 gives key 3.
			if (Style < 33) {
				// Positions one and two of each block (Style%8 equal to 1 or 2) share a scheme
				// color but use different float values, 0.25 and 0.05.
				if (Style % 8 == 1)
					return ChartAppearanceColorInfo.Create(SchemeColorValues.Accent2LightBackground80, 0.25f);
				else if (Style % 8 == 2)
					return ChartAppearanceColorInfo.Create(SchemeColorValues.Accent2LightBackground80, 0.05f);
				else {
					// Positions three to eight give keys 1 to 6: Style 3 gives (3-2)%8=1 and Style
					// 16 gives 14%8=0... no: 16-2=14, 14%8=6.
					return tintColorInfoTable.Value[(Style - 2) % 8];
				}
			}
			else if (Style < 41 || Style == 42)
				return ChartAppearanceColorInfo.Create(SchemeColorValues.Accent6Light40);
			else if (Style == 41)
				return ChartAppearanceColorInfo.Create(SchemeColorValues.Accent2LightBackground80, 0.25f);
			else
				return tintColorInfoTable.Value[Style - 42];
		}
	}
	#endregion
	#region ChartAppearanceWallsBuilder
	/// <summary>
	/// Fills chart walls; from Style 33 up both the themed fill kind and the color change.
	/// </summary>
	public class ChartAppearanceWallsBuilder : ChartAppearanceElementBuilder {
		#region Static Members
		/// <summary>
		/// Same scheme colors as the up-bar table but with 0.2, keys 1 to 6.
		/// </summary>
		readonly static LazyDictionary<int, ChartAppearanceColorInfo> fillColorInfoTable = new LazyDictionary<int, ChartAppearanceColorInfo>(GetFillColorInfoTable);
		static Dictionary<int, ChartAppearanceColorInfo> GetFillColorInfoTable() {
			Dictionary<int, ChartAppearanceColorInfo> table = new Dictionary<int, ChartAppearanceColorInfo>();
			table.Add(1, ChartAppearanceColorInfo.Create(SchemeColorValues.Text1Dark50, 0.2f));
			table.Add(2, ChartAppearanceColorInfo.Create(SchemeColorValues.Background1Light50, 0.2f));
			table.Add(3, ChartAppearanceColorInfo.Create(SchemeColorValues.Text2Light80, 0.2f));
			table.Add(4, ChartAppearanceColorInfo.Create(SchemeColorValues.Background2, 0.2f));
			table.Add(5, ChartAppearanceColorInfo.Create(SchemeColorValues.Text2Light40, 0.2f));
			table.Add(6, ChartAppearanceColorInfo.Create(SchemeColorValues.Background1Dark50, 0.2f));
			return table;
		}
		#endregion
		/// <summary>
		/// Styles 1 to 32 use the just-color fill kind; any Style above 32 uses the weighted one.
		/// </summary>
		protected internal override StyleMatrixElementType GetThemedFill() {
			return Style > 32 ? StyleMatrixElementType.DiagramFillWeight : StyleMatrixElementType.DiagramFillJustColor;
		}
		/// <summary>
		/// Style 35 to 40 index the table through Style-34, e.g. 37 gives key 3. Style 33 and 34
		/// share one color with 0.2, and 41 and above use the same color with 0.95.
		/// </summary>
		protected internal override ChartAppearanceColorInfo GetFillColorInfo() {
			if (Style < 33)
				return ChartAppearanceColorInfo.Create(SchemeColorValues.Text2Dark25);
			else if (Style < 35)
				return ChartAppearanceColorInfo.Create(SchemeColorValues.Accent2LightBackground80, 0.2f);
			else if (Style > 34 && Style < 41)
				return fillColorInfoTable.Value[Style - 34];
			else
				return ChartAppearanceColorInfo.Create(SchemeColorValues.Accent2LightBackground80, 0.95f);
		}
	}
	#endregion
	#region ChartAppearanceMinorGridlinesBuilder
	/// <summary>
	/// Only the float value varies: 0.5 for Style below 41, 0.9 from 41 upward.
	/// </summary>
	public class ChartAppearanceMinorGridlinesBuilder : ChartAppearanceAxisBuilder {
		protected internal override ChartAppearanceColorInfo GetLineColorInfo() {
			return ChartAppearanceColorInfo.Create(SchemeColorValues.Background1Dark25, Style < 41 ? 0.5f : 0.9f);
		}
	}
	#endregion
	#region ChartAppearanceOtherLinesBuilder
	public class ChartAppearanceOtherLinesBuilder : ChartAppearanceAxisBuilder {
		protected internal override ChartAppearanceColorInfo GetLineColorInfo() {
			// Style 35 to 40 take a fixed color with -0.25. All others take a plain scheme color
			// chosen by GetLineSchemeColor.
			if (Style > 34 && Style < 41)
				return ChartAppearanceColorInfo.Create(SchemeColorValues.Accent2LightBackground80, -0.25f);
			else
				return ChartAppearanceColorInfo.Create(GetLineSchemeColor());
		}
		/// <summary>
		/// Because GetLineColorInfo handles 35 to 40 itself, the last branch here is only reached
		/// for Style 41 and above.
		/// </summary>
		SchemeColorValues GetLineSchemeColor() {
			if (Style < 33)
				return SchemeColorValues.Background1Dark25;
			else if (Style < 35)
				return SchemeColorValues.Accent2LightBackground80;
			else
				return SchemeColorValues.Accent6Light40;
		}
	}
	#endregion
	#region ChartAppearanceFillsForDataPoints2DBuilder
	/// <summary>
	/// Adds line choices for data point fills on top of the marker builder.
	/// </summary>
	public class ChartAppearanceFillsForDataPoints2DBuilder : ChartAppearanceMarkersForDataPointsBuilder {
		#region Static Members
		/// <summary>
		/// Negative values (-0.5) against the same six scheme colors the other tables use, keys 1
		/// to 6.
		/// </summary>
		readonly static LazyDictionary<int, ChartAppearanceColorInfo> shadeColorInfoTable = new LazyDictionary<int, ChartAppearanceColorInfo>(GetShadeColorInfoTable);
		static Dictionary<int, ChartAppearanceColorInfo> GetShadeColorInfoTable() {
			Dictionary<int, ChartAppearanceColorInfo> table = new Dictionary<int, ChartAppearanceColorInfo>();
			table.Add(1, ChartAppearanceColorInfo.Create(SchemeColorValues.Text1Dark50, -0.5f));
			table.Add(2, ChartAppearanceColorInfo.Create(SchemeColorValues.Background1Light50, -0.5f));
			table.Add(3, ChartAppearanceColorInfo.Create(SchemeColorValues.Text2Light80, -0.5f));
			table.Add(4, ChartAppearanceColorInfo.Create(SchemeColorValues.Background2, -0.5f));
			table.Add(5, ChartAppearanceColorInfo.Create(SchemeColorValues.Text2Light40, -0.5f));
			table.Add(6, ChartAppearanceColorInfo.Create(SchemeColorValues.Background1Dark50, -0.5f));
			return table;
		}
		#endregion
		/// <summary>
		/// Weighted line for Style 9 to 16 and 33 to 40; every other Style gets the just-color
		/// kind.
		/// </summary>
		protected internal override StyleMatrixElementType GetThemedLine() {
			return ((Style > 8 && Style < 17) || (Style > 32 && Style < 41)) ? StyleMatrixElementType.DiagramFillWeight : StyleMatrixElementType.DiagramFillJustColor;
		}
		/// <summary>
		/// Style 34 uses the integer overload of Create, and 35 to 40 index the table through
		/// Style-34 (36 gives key 2). Styles 1 to 8, 17 to 32 and 41 and above fall through to a
		/// default-constructed color info.
		/// </summary>
		protected internal override ChartAppearanceColorInfo GetLineColorInfo() {
			if (Style > 8 && Style < 17)
				return ChartAppearanceColorInfo.Create(SchemeColorValues.Accent6Light40);
			else if (Style == 33)
				return ChartAppearanceColorInfo.Create(SchemeColorValues.Accent2LightBackground80, -0.5f);
			else if (Style == 34)
				return ChartAppearanceColorInfo.Create(3);
			else if (Style > 34 && Style < 41)
				return shadeColorInfoTable.Value[Style - 34];
			else
				return new ChartAppearanceColorInfo();
		}
	}
	#endregion
	#region ChartAppearanceFillsForDataPoints3DBuilder
	/// <summary>
	/// Keeps all 2D line choices and only overrides the themed fill kind.
	/// </summary>
	public class ChartAppearanceFillsForDataPoints3DBuilder : ChartAppearanceFillsForDataPoints2DBuilder {
		protected internal override StyleMatrixElementType GetThemedFill() {
			// Style 18, 26 and 42 get the data-marker fill weight; every other Style gets the
			// diagram fill weight.
			return (Style == 18 || Style == 26 || Style == 42) ? StyleMatrixElementType.DataMarkerFillWeight : StyleMatrixElementType.DiagramFillWeight;
		}
	}
	#endregion
}
