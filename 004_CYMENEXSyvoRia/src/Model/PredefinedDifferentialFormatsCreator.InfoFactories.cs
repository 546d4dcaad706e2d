/*
 * Builds the font, fill and border parts of predefined differential formats, turning each color
 * into an index through ColorCache. Every part starts as a clone of a default: the document's
 * default run font, or the cache's default fill or border. Alongside the parts, per-element apply
 * flags are written into SecondFlagsInfoesFills and SecondFlagsInfoesBorders at the same
 * elementIndex. Fills are stored in Fills here, while borders are returned for the caller to
 * place.
 */
using CYMENEX.Export;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Model;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public partial class PredefinedDifferentialFormatsCreator {
		#region CreateRunFontInfo
		/// <summary>
		/// Only Bold and the color change from the cloned default font; every other font setting
		/// keeps its default value.
		/// </summary>
		RunFontInfo CreateRunFontInfo(ColorModelInfo colorInfo, bool bold) {
			RunFontInfo result = DocumentModel.GetDefaultRunFontInfo().Clone();
			result.Bold = bold;
			result.ColorIndex = ColorCache.GetItemIndex(colorInfo);
			return result;
		}
		#endregion
		#region AssignFillInfo
		/// <summary>
		/// The three apply flags are fixed to true, so the visibility check always counts both
		/// colors. The fill goes into Fills and its flags into SecondFlagsInfoesFills, both at
		/// elementIndex.
		/// </summary>
		void AssignFillInfo(int elementIndex, XlPatternType patternType, ColorModelInfo foreColorInfo, ColorModelInfo backColorInfo) {
			bool applyFillPatternType = true;
			bool applyFillForeColor = true;
			bool applyFillBackColor = true;
			FillInfo fillInfo = CreateFillInfo(patternType, foreColorInfo, backColorInfo);
			// The fill has to be built before this check because HasVisibleFill, written by
			// CalculateFillOptions, comes from its result.
			bool hasVisibleFill = fillInfo.CheckDifferentialHasVisibleFill(applyFillForeColor, applyFillBackColor);
			Fills[elementIndex] = fillInfo;
			CalculateFillOptions(elementIndex, applyFillPatternType, applyFillForeColor, applyFillBackColor, hasVisibleFill);
		}
		/// <summary>
		/// The pattern and both colors replace the values in a clone of the cache's default fill;
		/// the fore and back color indexes are looked up separately.
		/// </summary>
		FillInfo CreateFillInfo(XlPatternType patternType, ColorModelInfo foreColorInfo, ColorModelInfo backColorInfo) {
			FillInfo fill = Cache.FillInfoCache.DefaultItem.Clone();
			fill.PatternType = patternType;
			fill.ForeColorIndex = ColorCache.GetItemIndex(foreColorInfo);
			fill.BackColorIndex = ColorCache.GetItemIndex(backColorInfo);
			return fill;
		}
		/// <summary>
		/// Overwrites all four flags of the slot at elementIndex with the values the caller passes.
		/// </summary>
		void CalculateFillOptions(int elementIndex, bool applyFillPatternType, bool applyFillForeColor, bool applyFillBackColor, bool hasVisibleFill) {
			SecondFlagsInfoesFills[elementIndex].ApplyFillPatternType = applyFillPatternType;
			SecondFlagsInfoesFills[elementIndex].ApplyFillForeColor = applyFillForeColor;
			SecondFlagsInfoesFills[elementIndex].ApplyFillBackColor = applyFillBackColor;
			SecondFlagsInfoesFills[elementIndex].HasVisibleFill = hasVisibleFill;
		}
		#endregion
		#region CreateBorderInfo
		/// <summary>
		/// Only sides present as keys are changed, and any other key is ignored. For a dictionary
		/// holding just Top, the border keeps its default lines everywhere except the top, and only
		/// ApplyTopLineStyle and ApplyTopColor are written. The color flag of a present side is
		/// always true. Its line-style flag is true only when the style is not the default.
		/// </summary>
		BorderInfo CreateBorderInfo(int elementIndex, Dictionary<BorderIndex, BorderElementInfo> borderCollection) {
			BorderInfo border = Cache.BorderInfoCache.DefaultItem.Clone();
			foreach (BorderIndex borderIndex in borderCollection.Keys) {
				BorderElementInfo elementInfo = borderCollection[borderIndex];
				if (borderIndex == BorderIndex.Left) {
					border.LeftLineStyle = elementInfo.LineStyle;
					border.LeftColorIndex = ColorCache.GetItemIndex(elementInfo.ColorInfo);
					// A side given in its default style still applies its color but not its line
					// style.
					SecondFlagsInfoesBorders[elementIndex].ApplyLeftLineStyle = !elementInfo.IsDefaultLineStyle;
					SecondFlagsInfoesBorders[elementIndex].ApplyLeftColor = true;
				}
				if (borderIndex == BorderIndex.Right) {
					border.RightLineStyle = elementInfo.LineStyle;
					border.RightColorIndex = ColorCache.GetItemIndex(elementInfo.ColorInfo);
					SecondFlagsInfoesBorders[elementIndex].ApplyRightLineStyle = !elementInfo.IsDefaultLineStyle;
					SecondFlagsInfoesBorders[elementIndex].ApplyRightColor = true;
				}
				if (borderIndex == BorderIndex.Top) {
					border.TopLineStyle = elementInfo.LineStyle;
					border.TopColorIndex = ColorCache.GetItemIndex(elementInfo.ColorInfo);
					SecondFlagsInfoesBorders[elementIndex].ApplyTopLineStyle = !elementInfo.IsDefaultLineStyle;
					SecondFlagsInfoesBorders[elementIndex].ApplyTopColor = true;
				}
				if (borderIndex == BorderIndex.Bottom) {
					border.BottomLineStyle = elementInfo.LineStyle;
					border.BottomColorIndex = ColorCache.GetItemIndex(elementInfo.ColorInfo);
					SecondFlagsInfoesBorders[elementIndex].ApplyBottomLineStyle = !elementInfo.IsDefaultLineStyle;
					SecondFlagsInfoesBorders[elementIndex].ApplyBottomColor = true;
				}
				if (borderIndex == BorderIndex.Horizontal) {
					border.HorizontalLineStyle = elementInfo.LineStyle;
					border.HorizontalColorIndex = ColorCache.GetItemIndex(elementInfo.ColorInfo);
					SecondFlagsInfoesBorders[elementIndex].ApplyHorizontalLineStyle = !elementInfo.IsDefaultLineStyle;
					SecondFlagsInfoesBorders[elementIndex].ApplyHorizontalColor = true;
				}
				if (borderIndex == BorderIndex.Vertical) {
					border.VerticalLineStyle = elementInfo.LineStyle;
					border.VerticalColorIndex = ColorCache.GetItemIndex(elementInfo.ColorInfo);
					SecondFlagsInfoesBorders[elementIndex].ApplyVerticalLineStyle = !elementInfo.IsDefaultLineStyle;
					SecondFlagsInfoesBorders[elementIndex].ApplyVerticalColor = true;
				}
			}
			return border;
		}
		#endregion
	}
}
