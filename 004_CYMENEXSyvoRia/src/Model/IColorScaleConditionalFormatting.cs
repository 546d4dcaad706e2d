/*
 * Declares a three-point color scale in which low, middle and high each pair a value object with a
 * color. ScaleType is read-only, and EvaluateColor yields a color for a position and a cell value.
 */
namespace CYMENEX.SyvoRia.Model {
	using System.Drawing;
	public interface IColorScaleConditionalFormatting {
		ConditionalFormattingValueObject LowPointValue { get; set; }
		System.Drawing.Color LowPointColor { get; set; }
		ConditionalFormattingValueObject MiddlePointValue { get; set; }
		System.Drawing.Color MiddlePointColor { get; set; }
		ConditionalFormattingValueObject HighPointValue { get; set; }
		System.Drawing.Color HighPointColor { get; set; }
		ColorScaleType ScaleType { get; }
		System.Drawing.Color EvaluateColor(CellPosition position, VariantValue cellValue);
	}
}
