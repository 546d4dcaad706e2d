/*
 * Turns a MergedDifferentialFormat into a differential format registered in the document cache and
 * returns its cache index. The cache's default item is cloned, and its two flag sets are copied
 * into fields. Number format, font, border and fill are then applied in turn. Each step switches
 * an Apply flag on or off depending on whether the merged value is present, and stores any
 * sub-part in its own cache to get an index. The flags are written back last, and the format is
 * added to the differential format cache.
 */
using System;
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Office.Localization;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class DifferentialFormatBuilder  {
		#region Fields
		readonly DocumentModel documentModel;
		readonly MergedDifferentialFormat mergedFormat;
		/// <summary>
		/// Working copies of the format's flags are changed by every Apply step and copied back
		/// onto the format only at the end of CreateFormatCore.
		/// </summary>
		DifferentialFormatFirstFlags firstFlags;
		DifferentialFormatSecondFlags secondFlags;
		#endregion
		public static int CreateFormat(DocumentModel documentModel, MergedDifferentialFormat mergedFormat) {
			DifferentialFormatBuilder builder = new DifferentialFormatBuilder(documentModel, mergedFormat);
			return builder.CreateFormat();
		}
		#region Ctors
		DifferentialFormatBuilder(DocumentModel documentModel, MergedDifferentialFormat mergedFormat) {
			Guard.ArgumentNotNull(documentModel, "documentModel");
			Guard.ArgumentNotNull(mergedFormat, "mergedFormat");
			this.documentModel = documentModel;
			this.mergedFormat = mergedFormat;
		}
		#endregion
		#region Properties
		DocumentCache Cache { get { return documentModel.Cache; } }
		DifferentialFormatCache DifferentialFormatCache { get { return Cache.DifferentialFormatCache; } }
		#endregion
		/// <summary>
		/// A default merged format yields index 0 and adds nothing to any cache. Otherwise the
		/// cache's default item is cloned, so the shared default is not changed.
		/// </summary>
		public int CreateFormat() {
			if (mergedFormat.IsDefault)
				return 0; 
			DifferentialFormat format = this.DifferentialFormatCache.DefaultItem.Clone();
			return CreateFormatCore(format);
		}
		/// <summary>
		/// The flags must be cloned before the Apply steps and written back after all of them.
		/// Writing them back earlier would lose the later steps' flag changes. AddItem supplies the
		/// returned index.
		/// </summary>
		int CreateFormatCore(DifferentialFormat format) {
			this.firstFlags = format.FirstFlags.Clone();
			this.secondFlags = format.SecondFlags.Clone();
			ApplyNumberFormat(format, mergedFormat.FormatString.FormatString);
			ApplyFont(format, mergedFormat.Font);
			ApplyBorder(format, mergedFormat.Border);
			ApplyFill(format, mergedFormat.Fill);
			format.FirstFlags = this.firstFlags;
			format.SecondFlags = this.secondFlags;
			return this.DifferentialFormatCache.AddItem(format);
		}
		/// <summary>
		/// A default format string gives index 0 with ApplyNumberFormat off. Otherwise the data
		/// context resolves the string to an index. The same number is assigned as both the index
		/// and the id.
		/// </summary>
		void ApplyNumberFormat(DifferentialFormat format, string formatString) {
			bool defaultFormatString = mergedFormat.IsFormatStringDefault;
			this.firstFlags.ApplyNumberFormat = !defaultFormatString;
			int numberFormatIndex = defaultFormatString ? 0 : this.documentModel.DataContext.GetNumberFormatIndex(formatString);
			format.AssignNumberFormatIndex(numberFormatIndex);
			format.AssignNumberFormatId(numberFormatIndex);
		}
		void ApplyFont(DifferentialFormat format, MergedFontInfo mergedFont) {
			int fontIndex = GetFontIndex(format, mergedFont);
			format.AssignFontIndex(fontIndex);
		}
		/// <summary>
		/// A default font clears all five font Apply flags and uses index 0. Otherwise the format's
		/// font is cloned, the merged values are written into the clone, and the clone is stored in
		/// FontInfoCache.
		/// </summary>
		int GetFontIndex(DifferentialFormat format, MergedFontInfo mergedFont) {
			if (this.mergedFormat.IsFontDefault) {
				DisableFontApplies();
				return 0;
			}
			RunFontInfo fontInfo = format.FontInfo.Clone();
			SetupFontInfo(fontInfo, mergedFont);
			return this.Cache.FontInfoCache.AddItem(fontInfo);
		}
		void DisableFontApplies() {
			firstFlags.ApplyFontBold = false;
			firstFlags.ApplyFontItalic = false;
			firstFlags.ApplyFontColor = false;
			firstFlags.ApplyFontUnderline = false;
			firstFlags.ApplyFontStrikeThrough = false;
		}
		/// <summary>
		/// Each Apply flag equals HasValue of its nullable, and a value is copied only when
		/// present. Absent properties therefore keep the default font's value. For example, Bold =
		/// true and Italic = null give ApplyFontBold true, ApplyFontItalic false, and an unchanged
		/// Italic.
		/// </summary>
		void SetupFontInfo(RunFontInfo fontInfo, MergedFontInfo mergedFont) {
			bool? bold = mergedFont.Bold;
			firstFlags.ApplyFontBold = bold.HasValue;
			if (bold.HasValue)
				fontInfo.Bold = bold.Value;
			bool? italic = mergedFont.Italic;
			firstFlags.ApplyFontItalic = italic.HasValue;
			if (italic.HasValue)
				fontInfo.Italic = italic.Value;
			Color? color = mergedFont.Color;
			firstFlags.ApplyFontColor = color.HasValue;
			if (color.HasValue)
				fontInfo.ColorIndex = GetColorIndex(color.Value);
			XlUnderlineType? underline = mergedFont.Underline;
			firstFlags.ApplyFontUnderline = underline.HasValue;
			if (underline.HasValue)
				fontInfo.Underline = underline.Value;
			bool? strikethrough = mergedFont.StrikeThrough;
			firstFlags.ApplyFontStrikeThrough = strikethrough.HasValue;
			if (strikethrough.HasValue)
				fontInfo.StrikeThrough = strikethrough.Value;
		}
		void ApplyBorder(DifferentialFormat format, MergedBorderInfo mergedBorder) {
			int borderIndex = GetBorderIndex(format, mergedBorder);
			format.AssignBorderIndex(borderIndex);
		}
		/// <summary>
		/// SetColorIndexes changes the merged border passed in, and it runs before SetupBorderInfo
		/// reads the color indexes. A default border clears every border Apply flag and uses index
		/// 0.
		/// </summary>
		int GetBorderIndex(DifferentialFormat format, MergedBorderInfo mergedBorder) {
			if (this.mergedFormat.IsBorderDefault) {
				DisableBorderApplies();
				return 0;
			}
			mergedBorder.SetColorIndexes(this.documentModel);
			BorderInfo borderInfo = format.BorderInfo.Clone();
			SetupBorderInfo(borderInfo, mergedBorder);
			return this.Cache.BorderInfoCache.AddItem(borderInfo);
		}
		void DisableBorderApplies() {
			this.secondFlags.ApplyOutline = false;
			SetBorderApplies(DifferentialFormatSecondFlags.LeftBorderAccessor, false);
			SetBorderApplies(DifferentialFormatSecondFlags.RightBorderAccessor, false);
			SetBorderApplies(DifferentialFormatSecondFlags.TopBorderAccessor, false);
			SetBorderApplies(DifferentialFormatSecondFlags.BottomBorderAccessor, false);
			SetBorderApplies(DifferentialFormatSecondFlags.VerticalBorderAccessor, false);
			SetBorderApplies(DifferentialFormatSecondFlags.HorizontalBorderAccessor, false);
		}
		/// <summary>
		/// The vertical and horizontal borders get the non-null values None and 0. They therefore
		/// always take line style None and color index 0, with both Apply flags on.
		/// </summary>
		void SetupBorderInfo(BorderInfo borderInfo, MergedBorderInfo mergedBorder) {
			bool? outline = mergedBorder.Outline;
			secondFlags.ApplyOutline = outline.HasValue;
			if (outline.HasValue)
				borderInfo.Outline = outline.Value;
			ApplyBorder(borderInfo, BorderInfo.LeftBorderAccessor, DifferentialFormatSecondFlags.LeftBorderAccessor, mergedBorder.LeftLineStyle, mergedBorder.LeftColorIndex);
			ApplyBorder(borderInfo, BorderInfo.RightBorderAccessor, DifferentialFormatSecondFlags.RightBorderAccessor, mergedBorder.RightLineStyle, mergedBorder.RightColorIndex);
			ApplyBorder(borderInfo, BorderInfo.TopBorderAccessor, DifferentialFormatSecondFlags.TopBorderAccessor, mergedBorder.TopLineStyle, mergedBorder.TopColorIndex);
			ApplyBorder(borderInfo, BorderInfo.BottomBorderAccessor, DifferentialFormatSecondFlags.BottomBorderAccessor, mergedBorder.BottomLineStyle, mergedBorder.BottomColorIndex);
			ApplyBorder(borderInfo, BorderInfo.VerticalBorderAccessor, DifferentialFormatSecondFlags.VerticalBorderAccessor, XlBorderLineStyle.None, 0);
			ApplyBorder(borderInfo, BorderInfo.HorizontalBorderAccessor, DifferentialFormatSecondFlags.HorizontalBorderAccessor, XlBorderLineStyle.None, 0);
		}
		/// <summary>
		/// A border is written only when both style and color index are present. For example,
		/// LeftLineStyle set with LeftColorIndex null leaves the left border unchanged and turns
		/// both its Apply flags off.
		/// </summary>
		void ApplyBorder(BorderInfo borderInfo, BorderInfoBorderAccessor borderInfoAccesor, BorderOptionsBorderAccessor borderOptionsAccessor, XlBorderLineStyle? style, int? colorIndex) {
			bool value = style.HasValue && colorIndex.HasValue;
			if (value) {
				borderInfoAccesor.SetLineStyle(borderInfo, style.Value);
				borderInfoAccesor.SetColorIndex(borderInfo, colorIndex.Value);
			}
			SetBorderApplies(borderOptionsAccessor, value);
		}
		void SetBorderApplies(BorderOptionsBorderAccessor accessor, bool value) {
			accessor.SetApplyLineStyle(ref this.secondFlags, value);
			accessor.SetApplyColor(ref this.secondFlags, value);
		}
		/// <summary>
		/// With no fill type, neither the fill nor the fill flags change. A pattern fill resets the
		/// gradient index and stops to empty. Any other type clears the pattern Apply flags, sets
		/// the fill index to 0 and builds the gradient.
		/// </summary>
		void ApplyFill(DifferentialFormat format, MergedFillInfo mergedFill) {
			ModelFillType? fillType = mergedFill.FillType;
			if (!fillType.HasValue)
				return;
			ModelFillType fillTypeCore = fillType.Value;
			this.secondFlags.FillType = fillTypeCore;
			if (fillTypeCore == ModelFillType.Pattern) {
				ApplyPatternFill(format, mergedFill);
				format.AssignGradientFillInfoIndex(0);
				format.AssignGradientStopInfoCollection(GradientStopInfoIndexCollection.Empty);
			}
			else {
				DisableFillApplies();
				format.AssignFillIndex(0);
				ApplyGradientFill(format, mergedFill.GradientFill);
			}
		}
		void ApplyPatternFill(DifferentialFormat format, MergedFillInfo mergedFill) {
			int fillIndex = GetFillIndex(format, mergedFill);
			format.AssignFillIndex(fillIndex);
		}
		/// <summary>
		/// A default fill clears the pattern Apply flags and HasVisibleFill and uses index 0.
		/// Otherwise a clone of the format's fill is set up and stored in FillInfoCache.
		/// </summary>
		int GetFillIndex(DifferentialFormat format, MergedFillInfo mergedFill) {
			if (this.mergedFormat.IsFillDefault) {
				DisableFillApplies();
				return 0;
			}
			FillInfo fillInfo = format.FillInfo.Clone();
			SetupFillInfo(fillInfo, mergedFill);
			return this.Cache.FillInfoCache.AddItem(fillInfo);
		}
		void DisableFillApplies() {
			this.secondFlags.ApplyFillForeColor = false;
			this.secondFlags.ApplyFillBackColor = false;
			this.secondFlags.ApplyFillPatternType = false;
			this.secondFlags.HasVisibleFill = false;
		}
		/// <summary>
		/// The has-flags come from mergedFormat, but the values come from mergedFill. A true flag
		/// requires the matching nullable to hold a value, because Value on an empty nullable
		/// throws InvalidOperationException. HasVisibleFill is computed only after both color Apply
		/// flags are set.
		/// </summary>
		void SetupFillInfo(FillInfo fillInfo, MergedFillInfo mergedFill) {
			bool hasForeColor = this.mergedFormat.HasForeColor;
			this.secondFlags.ApplyFillForeColor = hasForeColor;
			if (hasForeColor)
				fillInfo.ForeColorIndex = GetColorIndex(mergedFill.ForeColor.Value);
			bool hasBackColor = this.mergedFormat.HasBackColor;
			this.secondFlags.ApplyFillBackColor = hasBackColor;
			if (hasBackColor)
				fillInfo.BackColorIndex = GetColorIndex(mergedFill.BackColor.Value);
			bool hasPatternType = this.mergedFormat.HasPatternType;
			this.secondFlags.ApplyFillPatternType = hasPatternType;
			if (hasPatternType)
				fillInfo.PatternType = mergedFill.PatternType.Value;
			this.secondFlags.HasVisibleFill = fillInfo.CheckDifferentialHasVisibleFill(secondFlags.ApplyFillForeColor, secondFlags.ApplyFillBackColor);
		}
		/// <summary>
		/// The gradient info is cloned, merged, cached and assigned by index. The stop collection
		/// is cloned before it is assigned, so the format does not share the merged collection.
		/// </summary>
		void ApplyGradientFill(DifferentialFormat format, MergedGradientFill mergedGradientFill) {
			GradientFillInfo gradientFill = format.GradientFillInfo.Clone();
			SetupGradientFillInfo(gradientFill, mergedGradientFill);
			int gradientFillIndex = this.Cache.GradientFillInfoCache.AddItem(gradientFill);
			format.AssignGradientFillInfoIndex(gradientFillIndex);
			format.AssignGradientStopInfoCollection(mergedGradientFill.GradientStops.Clone());
		}
		/// <summary>
		/// Only present gradient values overwrite the cloned defaults. Reaching this method always
		/// marks the fill as visible.
		/// </summary>
		void SetupGradientFillInfo(GradientFillInfo gradientFillInfo, MergedGradientFill mergedGradientFill) {
			ModelGradientFillType? type = mergedGradientFill.Type;
			if (type.HasValue)
				gradientFillInfo.Type = type.Value;
			double? degree = mergedGradientFill.Degree;
			if (degree.HasValue)
				gradientFillInfo.Degree = degree.Value;
			float? left = mergedGradientFill.Convergence.Left;
			if (left.HasValue)
				gradientFillInfo.Left = left.Value;
			float? right = mergedGradientFill.Convergence.Right;
			if (right.HasValue)
				gradientFillInfo.Right = right.Value;
			float? top = mergedGradientFill.Convergence.Top;
			if (top.HasValue)
				gradientFillInfo.Top = top.Value;
			float? bottom = mergedGradientFill.Convergence.Bottom;
			if (bottom.HasValue)
				gradientFillInfo.Bottom = bottom.Value;
			secondFlags.HasVisibleFill = true;
		}
		/// <summary>
		/// Wraps the color in a ColorModelInfo and returns its index in ColorModelInfoCache.
		/// </summary>
		int GetColorIndex(Color color) {
			return this.Cache.ColorModelInfoCache.GetItemIndex(ColorModelInfo.Create(color));
		}
	}
}
