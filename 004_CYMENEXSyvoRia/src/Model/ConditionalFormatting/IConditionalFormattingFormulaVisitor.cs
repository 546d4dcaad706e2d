/*
 * Declares a visitor with one Visit overload for each of seven formula-based conditional
 * formatting kinds. Each kind is therefore handled in its own method without type tests.
 */
namespace CYMENEX.SyvoRia.Model.ConditionalFormatting {
	public interface IConditionalFormattingFormulaVisitor {
		void Visit(RankFormulaConditionalFormatting formatting);
		void Visit(SpecialFormulaConditionalFormatting formatting);
		void Visit(AverageFormulaConditionalFormatting formatting);
		void Visit(TimePeriodFormulaConditionalFormatting formatting);
		void Visit(TextFormulaConditionalFormatting formatting);
		void Visit(ExpressionFormulaConditionalFormatting formatting);
		void Visit(RangeFormulaConditionalFormatting formatting);
	}
}
