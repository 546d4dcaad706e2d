/*
 * Turns conditional-format rules read from an XLSB workbook into model conditional-formatting
 * objects. XlsbCondFormat records the range and pivot flag of a conditional-format block.
 * XlsbCondFormatRule overrides hooks of CondFormatRule to map its differential-format index
 * through the content builder's style sheet, and to build data-bar and icon-set formatting. Those
 * overrides cast the content builder to XlsbContentBuilder, and the two builders set their
 * properties between BeginInit and EndInit.
 */
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbCondFormat {
		public bool IsOnlyPivot {
			get;
			private set;
		}
		public CellRangeBase Range {
			get;
			private set;
		}
		public bool HasExtension {
			get;
			set;
		}
		public XlsbCondFormat(bool isOnlyPivot, CellRangeBase range) {
			this.IsOnlyPivot = isOnlyPivot;
			this.Range = range;
		}
	}
	public class XlsbCondFormatRule : CondFormatRule {
		public int DXFIndex { get; set; }
		public CellRangeBase Range { get; set; }
		public bool IsOnlyPivot { get; set; }
		/// <summary>
		/// A DXFIndex of -1 means the rule has no differential format, and the method returns 0.
		/// Any other value is looked up in the style sheet's DifferentialFormatTable, which maps
		/// the file's index to the stored one.
		/// </summary>
		protected override int RegisterDifferentialFormat(IContentBuilder contentBuilder) {
			if(DXFIndex == -1)
				return 0;
			else
				return (contentBuilder as XlsbContentBuilder).StyleSheet.DifferentialFormatTable[DXFIndex];
		}
		protected override ConditionalFormatting CreateDataBarConditionalFormatting(IContentBuilder contentBuilder, CellRangeBase cellRange) {
			ConditionalFormattingValueObject minValue = CreateValueObject(contentBuilder, DataBarParams.MinValue);
			ConditionalFormattingValueObject maxValue = CreateValueObject(contentBuilder, DataBarParams.MaxValue);
			DataBarConditionalFormatting dataBarCF =
				new DataBarConditionalFormatting(contentBuilder.CurrentWorksheet, cellRange, minValue, maxValue, DataBarParams.ColorInfo);
			dataBarCF.BeginInit();
			dataBarCF.MinLength = this.DataBarParams.PercentMin;
			dataBarCF.MaxLength = this.DataBarParams.PercentMax;
			// These are the defaults for data bars that carry only the base parameters: no axis,
			// and negative bars drawn in the positive color. The XLSB-specific block below
			// overrides the axis position when it is present.
			dataBarCF.AxisPosition = ConditionalFormattingDataBarAxisPosition.None;
			dataBarCF.NegativeValueColor = dataBarCF.Color;
			dataBarCF.ShowValue = !this.DataBarParams.ShowBarOnly;
			XlsbCFDatabarParams xlsbCFDatabarParams = this.DataBarParams as XlsbCFDatabarParams;
			if(xlsbCFDatabarParams != null) {
				dataBarCF.GradientFill = xlsbCFDatabarParams.Gradient;
				dataBarCF.AxisPosition = xlsbCFDatabarParams.AxisPosition;
				dataBarCF.Direction = xlsbCFDatabarParams.Direction;
				XlsbContentBuilder builder = contentBuilder as XlsbContentBuilder;
				// Each optional color is registered in the style sheet only when it is set, so a
				// null color leaves that index untouched.
				if(xlsbCFDatabarParams.BorderColor != null)
					dataBarCF.BorderColorIndex = builder.StyleSheet.RegisterColor(xlsbCFDatabarParams.BorderColor);
				if(xlsbCFDatabarParams.AxisColor != null)
					dataBarCF.AxisColorIndex = builder.StyleSheet.RegisterColor(xlsbCFDatabarParams.AxisColor);
				if(xlsbCFDatabarParams.NegativeBarColor != null)
					dataBarCF.NegativeValueColorIndex = builder.StyleSheet.RegisterColor(xlsbCFDatabarParams.NegativeBarColor);
				if(xlsbCFDatabarParams.NegativeBorderColor != null)
					dataBarCF.NegativeValueBorderColorIndex = builder.StyleSheet.RegisterColor(xlsbCFDatabarParams.NegativeBorderColor);
			}
			dataBarCF.EndInit();
			return dataBarCF;
		}
		protected override ConditionalFormatting CreateIconSetConditionalFormatting(IContentBuilder contentBuilder, CellRangeBase cellRange) {
			int count = IconSetParams.Thresholds.Count;
			// Without thresholds no icon set can be built, so the rule yields null instead of a
			// formatting object.
			if(count == 0)
				return null;
			ConditionalFormattingValueObject[] values = new ConditionalFormattingValueObject[count];
			for(int i = 0; i < count; i++) {
				XlsCFIconThreshold threshold = IconSetParams.Thresholds[i];
				// Each threshold keeps its EqualPass flag, which decides whether a value equal to
				// the threshold passes it.
				values[i] = CreateValueObject(contentBuilder, threshold.Value, threshold.EqualPass);
			}
			IconSetConditionalFormatting iconSetCF = new IconSetConditionalFormatting(contentBuilder.CurrentWorksheet, cellRange, IconSetParams.IconSet, values);
			iconSetCF.BeginInit();
			iconSetCF.Reversed = IconSetParams.Reverse;
			iconSetCF.ShowValue = !IconSetParams.IconsOnly;
			XlsbCFIconSetParams xlsbCFIconSetParams = this.IconSetParams as XlsbCFIconSetParams;
			// Custom icons replace the preset set only when the XLSB parameters list at least one
			// icon.
			if(xlsbCFIconSetParams != null && xlsbCFIconSetParams.Icons.Count > 0) {
				iconSetCF.IsCustom = true;
				iconSetCF.SetCustomIcons(xlsbCFIconSetParams.Icons.ToArray());
			}
			iconSetCF.EndInit();
			return iconSetCF;
		}
	}
}
