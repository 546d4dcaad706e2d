/*
 * Turns a formula-based conditional formatting rule into a qualifier and one or two value strings.
 * The caller passes the rule to the Visit overload for its kind, then reads the three properties.
 * Each overload first clears all three, so nothing from the previous rule carries over, and a
 * property that stays null means the rule has no such part.
 */
using CYMENEX.SyvoRia.Export.Xls;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.XmlSpreadsheet2003;

namespace CYMENEX.SyvoRia.Export.XmlSpreadsheet2003 {
	class FormulaConditionalFormattingExportHelper : IConditionalFormattingFormulaVisitor {
		public string Value1 { get; private set; }
		public string Value2 { get; private set; }
		public string Qualifier { get; private set; }
		private void Reset() {
			Value1 = null;
			Value2 = null;
			Qualifier = null;
		}
		public void Visit(RankFormulaConditionalFormatting formatting) {
			// A rank rule supplies none of the three, so all of them stay null.
			Reset();
		}
		public void Visit(SpecialFormulaConditionalFormatting formatting) {
			Reset();
			// Special and average rules take their formula text from the rule formula, built
			// against the sheet's data context.
			Value1 = Xls.XlsCFExportHelper.GetRuleFormula(formatting).BuildExpressionString(formatting.Sheet.DataContext);
		}
		public void Visit(AverageFormulaConditionalFormatting formatting) {
			Reset();
			Value1 = Xls.XlsCFExportHelper.GetRuleFormula(formatting).BuildExpressionString(formatting.Sheet.DataContext);
		}
		public void Visit(TimePeriodFormulaConditionalFormatting formatting) {
			Reset();
			Value1 = formatting.GetFormulaString();
		}
		public void Visit(TextFormulaConditionalFormatting formatting) {
			Reset();
			Value1 = formatting.GetFormulaString();
		}
		public void Visit(ExpressionFormulaConditionalFormatting formatting) {
			Reset();
			ConditionalFormattingOperator op = formatting.Operator;
			// Only operators listed in the qualifier table get a qualifier. An ExpressionIsTrue
			// rule with an unlisted operator still exports its formula as Value1, and any other
			// case leaves everything null.
			if (ConditionDestination.QualifierTable.Value.ContainsKey(op)) {
				Qualifier = ConditionDestination.QualifierTable.Value[op];
				Value1 = formatting.Value;
			} else if (formatting.RuleType == ConditionalFormattingRuleType.ExpressionIsTrue)
				Value1 = formatting.Value;
		}
		public void Visit(RangeFormulaConditionalFormatting formatting) {
			Reset();
			ConditionalFormattingOperator op = formatting.Operator;
			if (ConditionDestination.QualifierTable.Value.ContainsKey(op)) {
				Qualifier = ConditionDestination.QualifierTable.Value[op];
				Value1 = formatting.Value;
				Value2 = formatting.Value2;
			}
		}
	}
}
