/*
 * Works out how thick a table border is drawn, how many lines it has, and which of two touching
 * cell borders wins. A static table maps each supported line style to a compound pattern of line
 * and gap widths, a width divider and a weight multiplier. Styles outside the table fall back to
 * Single. Nil, None and Disabled stay unmapped, so width and line-count queries return 0 or null
 * for them. Instances hold a model-unit converter and a layout-unit converter and use them to turn
 * the pattern's fixed point widths into the requested units.
 */
using System;
using System.Collections.Generic;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Layout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	using System.Drawing;
	using System.Linq;
	#region TableBorderInfo (internal class)
	/// <summary>
	/// Describes one line style's pattern. Entries below zero are fixed widths in points, taken as
	/// their absolute value. Entries of zero or more are multiples of the border width. Both sums
	/// are divided by widthDivider.
	/// </summary>
	class TableBorderInfo {
		readonly int[] compoundArray;
		readonly int widthDivider;
		readonly int widthMultiplier;
		readonly int totalFixedWidth;
		readonly int lineCount;
		readonly int multiplier;
		public TableBorderInfo(int[] compoundArray, int widthDivider, int multiplier) {
			this.compoundArray = compoundArray;
			this.widthDivider = widthDivider;
			this.multiplier = multiplier;
			// Counts every other entry starting from the first: 1 entry gives 1 line, 3 give 2, 4
			// give 2 and 5 give 3.
			this.lineCount = (compoundArray.Length + 1) / 2;
			this.widthMultiplier = 0;
			this.totalFixedWidth = 0;
			for (int i = 0; i < compoundArray.Length; i++) {
				if (compoundArray[i] < 0)
					this.totalFixedWidth += Math.Abs(compoundArray[i]);
				else
					this.widthMultiplier += compoundArray[i];
			}
		}
		public int LineCount { get { return lineCount; } }
		public int Multiplier { get { return multiplier; } }
		public int[] CompoundArray { get { return compoundArray; } }
		public int WidthDivider { get { return widthDivider; } }
		public int TotalFixedWidth { get { return totalFixedWidth; } }
		/// <summary>
		/// Example for ThinThickSmallGap {21, -15, -18} over 20: widthMultiplier is 21 and
		/// totalFixedWidth is 33. A width w therefore gives (21w + 33 points in model units) / 20,
		/// truncated by integer division.
		/// </summary>
		public int GetActualWidthInModelUnits(int borderWidth, DocumentModelUnitConverter converter) {
			return (borderWidth * widthMultiplier + converter.PointsToModelUnits(totalFixedWidth)) / widthDivider;
		}
		public float GetActualWidthInLayoutUnits(float borderWidth, DocumentLayoutUnitConverter converter) {
			return (borderWidth * widthMultiplier + converter.PointsToLayoutUnits(totalFixedWidth)) / widthDivider;
		}
	}
	#endregion
	public class TableBorderCalculator {
		/// <summary>
		/// Filled once by the static constructor and shared by every instance. AddLineStyleInfo
		/// uses Add, so listing a style twice would throw while the type initializes.
		/// </summary>
		static readonly Dictionary<BorderLineStyle, TableBorderInfo> lineStyleInfos;
		readonly DocumentModelUnitConverter modelUnitConverter;
		readonly DocumentLayoutUnitConverter layoutUnitConverter;
		static TableBorderCalculator() {
			lineStyleInfos = new Dictionary<BorderLineStyle, TableBorderInfo>();
			AddLineStyleInfo(BorderLineStyle.Single, new int[] { 1 }, 1, 1);
			AddLineStyleInfo(BorderLineStyle.Thick, new int[] { 1 }, 1, 2);
			AddLineStyleInfo(BorderLineStyle.Double, new int[] { 1, 1, 1 }, 1, 3);
			AddLineStyleInfo(BorderLineStyle.Dotted, new int[] { 1 }, 1, 0);
			AddLineStyleInfo(BorderLineStyle.Dashed, new int[] { 1 }, 1, 0);
			AddLineStyleInfo(BorderLineStyle.DotDash, new int[] { 1 }, 1, 8);
			AddLineStyleInfo(BorderLineStyle.DotDotDash, new int[] { 1 }, 1, 9);
			AddLineStyleInfo(BorderLineStyle.Triple, new int[] { 1, 1, 1, 1, 1 }, 1, 10);
			AddLineStyleInfo(BorderLineStyle.ThinThickSmallGap, new int[] { 21, -15, -18 }, 20, 11);
			AddLineStyleInfo(BorderLineStyle.ThickThinSmallGap, new int[] { -18, -15, 21 }, 20, 12);
			AddLineStyleInfo(BorderLineStyle.ThinThickThinSmallGap, new int[] { -18, -15, 21, -15, -18 }, 20, 13);
			AddLineStyleInfo(BorderLineStyle.ThinThickMediumGap, new int[] { 2, 1, 1 }, 2, 14);
			AddLineStyleInfo(BorderLineStyle.ThickThinMediumGap, new int[] { 1, 1, 2 }, 2, 15);
			AddLineStyleInfo(BorderLineStyle.ThinThickThinMediumGap, new int[] { 1, 1, 2, 1, 1 }, 2, 16);
			AddLineStyleInfo(BorderLineStyle.ThinThickLargeGap, new int[] { -34, 21, -18 }, 20, 17);
			AddLineStyleInfo(BorderLineStyle.ThickThinLargeGap, new int[] { -18, 21, -34 }, 20, 18);
			AddLineStyleInfo(BorderLineStyle.ThinThickThinLargeGap, new int[] { -18, 21, -34, 21, -18 }, 20, 19);
			AddLineStyleInfo(BorderLineStyle.Wave, new int[] { 1 }, 1, 20);
			AddLineStyleInfo(BorderLineStyle.DoubleWave, new int[] { 1, 0, 1 }, 1, 21);
			AddLineStyleInfo(BorderLineStyle.DashSmallGap, new int[] { 1 }, 1, 22);
			AddLineStyleInfo(BorderLineStyle.DashDotStroked, new int[] { 1 }, 1, 23);
			AddLineStyleInfo(BorderLineStyle.ThreeDEmboss, new int[] { 1, 0, 4, 1 }, 4, 24);
			AddLineStyleInfo(BorderLineStyle.ThreeDEngrave, new int[] { 1, 0, 4, 1 }, 4, 25);
			AddLineStyleInfo(BorderLineStyle.Outset, new int[] { 1 }, 1, 26);
			AddLineStyleInfo(BorderLineStyle.Inset, new int[] { 1 }, 1, 27);
		}
		public TableBorderCalculator(DocumentModelUnitConverter modelUnitConverter, DocumentLayoutUnitConverter layoutUnitConverter) {
			this.modelUnitConverter = modelUnitConverter;
			this.layoutUnitConverter = layoutUnitConverter;
		}
		#region Properties
		internal static Dictionary<BorderLineStyle, TableBorderInfo> LineStyleInfos { get { return lineStyleInfos; } }
		static void AddLineStyleInfo(BorderLineStyle lineStyle, int[] compoundArray, int widthDivider, int multiplier) {
			lineStyleInfos.Add(lineStyle, new TableBorderInfo(compoundArray, widthDivider, multiplier));
		}
		#endregion
		public int GetActualWidthInModelUnits(BorderBase border) {
			return GetActualWidthInModelUnits(border.Info);
		}
		public int GetActualWidthInModelUnits(IBorderInfo border) {
			return GetActualWidthInModelUnits(border.Style, border.Width);
		}
		/// <summary>
		/// Styles missing from the table, other than Nil, None and Disabled, are treated as Single.
		/// Those three are returned unchanged and, having no entry, make the callers' lookups fail.
		/// </summary>
		protected static BorderLineStyle GetActualBorderLineStyle(BorderLineStyle borderLineStyle) {
			if (borderLineStyle != BorderLineStyle.Nil && 
					borderLineStyle != BorderLineStyle.None && 
					borderLineStyle != BorderLineStyle.Disabled && 
					!lineStyleInfos.ContainsKey(borderLineStyle))
				return BorderLineStyle.Single;
			return borderLineStyle;
		}
		public int GetActualWidthInModelUnits(BorderLineStyle style, int widthInModelUnits) {
			TableBorderInfo tableBorderInfo;
			if (!lineStyleInfos.TryGetValue(GetActualBorderLineStyle(style), out tableBorderInfo))
				return 0;
			return tableBorderInfo.GetActualWidthInModelUnits(widthInModelUnits, modelUnitConverter);
		}
		public float GetActualWidthInLayoutUnits(IBorderInfo border) {
			return GetActualWidthInLayoutUnits(border.Style, border.Width);
		}
		public float GetActualWidthInLayoutUnits(BorderLineStyle style, float widthInLayoutUnits) {
			TableBorderInfo tableBorderInfo;
			if (!lineStyleInfos.TryGetValue(GetActualBorderLineStyle(style), out tableBorderInfo))
				return 0;
			return tableBorderInfo.GetActualWidthInLayoutUnits(widthInLayoutUnits, layoutUnitConverter);
		}
		public int GetLineCount(IBorderInfo border) {
			TableBorderInfo tableBorderInfo;
			if (!lineStyleInfos.TryGetValue(GetActualBorderLineStyle(border.Style), out tableBorderInfo))
				return 0;
			return tableBorderInfo.LineCount;
		}
		/// <summary>
		/// Returns one width per pattern entry, gaps included, or null when the style has no entry.
		/// Fixed entries ignore widthInLayoutUnits. For example, Double {1,1,1} at width 4 gives
		/// {4, 4, 4}.
		/// </summary>
		public float[] GetLineWidthsInLayoutUnits(BorderLineStyle borderLineStyle, float widthInLayoutUnits) {
			TableBorderInfo tableBorderInfo;
			if (!lineStyleInfos.TryGetValue(GetActualBorderLineStyle(borderLineStyle), out tableBorderInfo))
				return null;
			int[] compoundArray = tableBorderInfo.CompoundArray;
			float[] widths = new float[compoundArray.Length];
			for (int i = 0; i < compoundArray.Length; i++)
				if (compoundArray[i] < 0)
					widths[i] = layoutUnitConverter.PointsToLayoutUnits(Math.Abs(compoundArray[i])) / tableBorderInfo.WidthDivider;
				else
					widths[i] = widthInLayoutUnits * compoundArray[i] / tableBorderInfo.WidthDivider;
			return widths;
		}
		/// <summary>
		/// Chooses which of two touching borders is drawn. A null border, or one styled Nil or
		/// None, always yields to the other.
		/// </summary>
		public static IBorderInfo GetBorderSource(IColorProvider colorProvider, IBorderInfo firstCellBorder, IBorderInfo secondCellBorder) {
			if (firstCellBorder == null)
				return secondCellBorder;
			if (secondCellBorder == null)
				return firstCellBorder;
			if (firstCellBorder.Style == BorderLineStyle.Nil || firstCellBorder.Style == BorderLineStyle.None)
				return secondCellBorder;
			if (secondCellBorder.Style == BorderLineStyle.Nil || secondCellBorder.Style == BorderLineStyle.None)
				return firstCellBorder;
			// When neither border is Dotted or Dashed, the heavier weight wins first. A tie goes
			// to the larger style enum value, and a further tie to the darker color.
			if (firstCellBorder.Style != BorderLineStyle.Dotted &&
				firstCellBorder.Style != BorderLineStyle.Dashed &&
				secondCellBorder.Style != BorderLineStyle.Dotted &&
				secondCellBorder.Style != BorderLineStyle.Dashed) {
				int firstBorderWeight = CalculateWeight(firstCellBorder);
				int secondBorderWeight = CalculateWeight(secondCellBorder);
				if (firstBorderWeight > secondBorderWeight)
					return firstCellBorder;
				if (secondBorderWeight > firstBorderWeight)
					return secondCellBorder;
				int firstBorderStyleValue = (int)firstCellBorder.Style;
				int secondBorderStyleValue = (int)secondCellBorder.Style;
				if (firstBorderStyleValue > secondBorderStyleValue)
					return firstCellBorder;
				if (secondBorderStyleValue > firstBorderStyleValue)
					return secondCellBorder;
				// Darkness is scored as R + B + 2G, and the smaller score wins. Ties fall back to
				// B + 2G and then to G alone; a full tie keeps the first border. Example: red
				// (255,0,0) scores 255 and green (0,255,0) scores 510, so red wins.
				Color firstColor = colorProvider.GetColor(firstCellBorder.ColorIndex);
				Color secondColor = colorProvider.GetColor(secondCellBorder.ColorIndex);
				int firstColorValue = firstColor.R + firstColor.B + 2 * firstColor.G;
				int secondColorValue = secondColor.R + secondColor.B + 2 * secondColor.G;
				if (firstColorValue == secondColorValue) {
					firstColorValue = firstColor.B + 2 * firstColor.G;
					secondColorValue = secondColor.B + 2 * secondColor.G;
					if (firstColorValue == secondColorValue) {
						firstColorValue = firstColor.G;
						secondColorValue = secondColor.G;
					}
				}
				if (firstColorValue < secondColorValue)
					return firstCellBorder;
				if (secondColorValue < firstColorValue)
					return secondCellBorder;
				return firstCellBorder;
			}
			// Reached when at least one border is Dotted or Dashed. Rules apply in order: a Single
			// border exactly 2 twips wide loses, Dashed beats Dotted, and equal styles keep the
			// first. Otherwise any style other than Dotted or Dashed beats them.
			DocumentModelUnitTwipsConverter tw = new DocumentModelUnitTwipsConverter();
			int dotted = ((DocumentModelUnitConverter)tw).TwipsToModelUnits(2);
			if (firstCellBorder.Style == BorderLineStyle.Single && firstCellBorder.Width == dotted)
				return secondCellBorder;
			if(secondCellBorder.Style == BorderLineStyle.Single && secondCellBorder.Width == dotted)
				return firstCellBorder;
			if (firstCellBorder.Style == BorderLineStyle.Dotted && secondCellBorder.Style == BorderLineStyle.Dashed)
				return secondCellBorder;
			if(secondCellBorder.Style == BorderLineStyle.Dotted && firstCellBorder.Style == BorderLineStyle.Dashed)
				return firstCellBorder;
			if(firstCellBorder.Style == secondCellBorder.Style)
				return firstCellBorder;
			if(firstCellBorder.Style == BorderLineStyle.Dotted || firstCellBorder.Style == BorderLineStyle.Dashed)
				return secondCellBorder;
			return firstCellBorder;
		}
		/// <summary>
		/// Borders match when they are the same instance. Otherwise both styles need table entries,
		/// equal actual model widths and equal line counts, and with sameDirection the styles must
		/// also be equal. A null border never matches, and an unmapped style matches only itself.
		/// </summary>
		public bool IsVisuallyAdjacentBorder(IBorderInfo border1, IBorderInfo border2, bool sameDirection) {
			if (border1 == null || border2 == null)
				return false;
			if (border1 == border2)
				return true;
			TableBorderInfo tableBorderInfo1;
			if (!lineStyleInfos.TryGetValue(GetActualBorderLineStyle(border1.Style), out tableBorderInfo1))
				return false;
			TableBorderInfo tableBorderInfo2;
			if (!lineStyleInfos.TryGetValue(GetActualBorderLineStyle(border2.Style), out tableBorderInfo2))
				return false;
			if (tableBorderInfo1.GetActualWidthInModelUnits(border1.Width, modelUnitConverter) != tableBorderInfo2.GetActualWidthInModelUnits(border2.Width, modelUnitConverter))
				return false;
			if (tableBorderInfo1.LineCount != tableBorderInfo2.LineCount)  
				return false;
			if (sameDirection)
				return border1.Style == border2.Style;
			return true;
		}
		/// <summary>
		/// Weight is width times the style multiplier. For example, Thick (2) at width 10 gives 20
		/// and Single (1) at width 15 gives 15. Disabled gets Int32.MaxValue so it outweighs every
		/// mapped border; Nil and None get 0.
		/// </summary>
		static int CalculateWeight(IBorderInfo border) {
			TableBorderInfo tableBorderInfo;
			BorderLineStyle actualStyle = border.Style;
			if (!lineStyleInfos.TryGetValue(GetActualBorderLineStyle(actualStyle), out tableBorderInfo))
				return actualStyle == BorderLineStyle.Disabled ? Int32.MaxValue : 0;
			return border.Width * tableBorderInfo.Multiplier;
		}
	}
}
