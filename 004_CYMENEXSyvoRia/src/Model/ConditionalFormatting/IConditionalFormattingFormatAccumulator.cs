/*
 * Declares an accumulator of conditional formatting results. Update receives a worksheet, a cell
 * position and the cell value, Reset receives a version stamp, and read-only properties expose
 * what was gathered. Most results come as a flag paired with a value or index, such as
 * BorderAssigned with BorderIndex or ColorModified with Color, so a caller can check the flag
 * before reading the value.
 */
using CYMENEX.Export.Xl;
using System.Drawing;

namespace CYMENEX.SyvoRia.Model.ConditionalFormatting {
	public interface IConditionalFormattingFormatAccumulator {
		bool IsEmpty { get; }
		int StoppedAtPriority { get; }
		bool BorderAssigned { get; }
		int BorderIndex { get; }
		bool NumberFormatModified { get; }
		int NumberFormatIndex { get; }
		bool ColorScaleFillModified { get; }
		bool PatternFillAssigned { get; }
		int PatternFillIndex { get; }
		Color ColorScaleFill { get; }
		bool ColorModified { get; }
		Color Color { get; }
		bool BoldAndItalicModified { get; }
		bool Bold { get; }
		bool Italic { get; }
		bool StrikeThroughModified { get; }
		bool StrikeThrough { get; }
		bool UnderlineModified { get; }
		XlUnderlineType Underline { get; }
		ModelFillType FillType { get; }
		bool GradientFillAssigned { get; }
		int GradientFillIndex { get; }
		bool FillAssigned { get; }
		bool FontModified { get; }
		bool HasVisibleFill { get; }
		bool HasIconIndent { get; }
		bool ApplyFillPatternType { get; }
		void Update(Worksheet worksheet, CellPosition position, VariantValue cellValue);
		void Reset(int versionStamp);
		bool ShouldUpdateNumberFormat(Worksheet worksheet, CellPosition position);
	}
}
