/*
 * Answers, per kind of conditional formatting, whether it applies a number format: a formula rule
 * does when its differential format's first flags ask for one, while color scale, data bar and
 * icon set rules never do.
 */
using CYMENEX.Office;
namespace CYMENEX.SyvoRia.Model {
	internal class ConditionalFormatNumberFormatVisitor : IConditionalFormattingVisitor {
		public ConditionalFormatNumberFormatVisitor(Worksheet worksheet, CellPosition position) {
		}
		public bool Visit(FormulaConditionalFormatting formatting) {
			DifferentialFormat format = formatting.DifferentialFormatInfo;
			return format.FirstFlags.ApplyNumberFormat;
		}
		public bool Visit(ColorScaleConditionalFormatting formatting) {
			return false;
		}
		public bool Visit(DataBarConditionalFormatting formatting) {
			return false;
		}
		public bool Visit(IconSetConditionalFormatting formatting) {
			return false;
		}
	}
}
