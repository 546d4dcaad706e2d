/*
 * Builds formula-based conditional formatting objects and sets their value expressions from
 * strings a user entered. Most value-carrying kinds have two overloads. One takes an
 * IErrorHandler, runs the parsed formula through ConditionalFormattingFormulaInspector, and on
 * Abort returns null or leaves the old value. The other parses without checks. All parsing goes
 * through ParseExpression, which turns text not starting with "=" into a single constant and
 * otherwise parses a formula anchored at the range's top-left cell.
 */
#region Using Directives

using System;
using CYMENEX.Office.Utils;

#endregion
namespace CYMENEX.SyvoRia.Model {
	public static class FormulaConditionalFormattingFactory {
		#region Create new conditional formatting
		/// <summary>
		/// stdDev is passed through unchanged; this factory does not validate it.
		/// </summary>
		public static AverageFormulaConditionalFormatting GetAverage(Worksheet sheet, CellRangeBase range, ConditionalFormattingAverageCondition condition, int stdDev){
			return new AverageFormulaConditionalFormatting(sheet, range, condition, stdDev);
		}
		/// <summary>
		/// The formula is parsed for a logical result only for ExpressionIsTrue. Returns null when
		/// the handler answers Abort for the inspected formula.
		/// </summary>
		public static ExpressionFormulaConditionalFormatting GetExpression(Worksheet sheet, CellRangeBase range, ConditionalFormattingExpressionCondition condition, string value, IErrorHandler errorHandler) {
			bool booleanFormula = condition == ConditionalFormattingExpressionCondition.ExpressionIsTrue;
			ParsedExpression expression = FormulaConditionalFormattingFactory.ParseExpressionWithChecks(sheet, range, value, booleanFormula, errorHandler);
			if (expression == null)
				return null;
			return new ExpressionFormulaConditionalFormatting(sheet, range, condition, expression);
		}
		/// <summary>
		/// This unchecked overload also runs ConditionalFormattingRangeReferenceCorrector over the
		/// parsed expression, a step the checked overload does not take.
		/// </summary>
		public static ExpressionFormulaConditionalFormatting GetExpression(Worksheet sheet, CellRangeBase range, ConditionalFormattingExpressionCondition condition, string value) {
			bool booleanFormula = condition == ConditionalFormattingExpressionCondition.ExpressionIsTrue;
			ParsedExpression expression = FormulaConditionalFormattingFactory.ParseExpression(sheet, range, value, booleanFormula);
			ConditionalFormattingRangeReferenceCorrector rangeReferenceCorrector = new ConditionalFormattingRangeReferenceCorrector(sheet.DataContext);
			rangeReferenceCorrector.Process(expression);
			return new ExpressionFormulaConditionalFormatting(sheet, range, condition, expression);
		}
		/// <summary>
		/// The bounds are parsed and inspected in order, so the handler can be consulted twice. An
		/// Abort on the first bound returns before the second is parsed.
		/// </summary>
		public static RangeFormulaConditionalFormatting GetRange(Worksheet sheet, CellRangeBase range, ConditionalFormattingRangeCondition condition, string value, string value2, IErrorHandler errorHandler) {
			ParsedExpression expression = FormulaConditionalFormattingFactory.ParseExpressionWithChecks(sheet, range, value, false, errorHandler);
			if (expression == null)
				return null;
			ParsedExpression expression2 = FormulaConditionalFormattingFactory.ParseExpressionWithChecks(sheet, range, value2, false, errorHandler);
			if (expression2 == null)
				return null;
			return new RangeFormulaConditionalFormatting(sheet, range, condition, expression, expression2);
		}
		/// <summary>
		/// An empty value or value2 yields a null expression for that bound, since ParseExpression
		/// returns null for empty text.
		/// </summary>
		public static RangeFormulaConditionalFormatting GetRange(Worksheet sheet, CellRangeBase range, ConditionalFormattingRangeCondition condition, string value, string value2) {
			ParsedExpression expression1 = FormulaConditionalFormattingFactory.ParseExpression(sheet, range, value, false);
			ParsedExpression expression2 = FormulaConditionalFormattingFactory.ParseExpression(sheet, range, value2, false);
			return new RangeFormulaConditionalFormatting(sheet, range, condition, expression1, expression2);
		}
		/// <summary>
		/// A rank outside 1 to 1000, for example 0 or 1001, is reported as CondFmtRank. If the
		/// handler returns anything other than Abort, the object is still created with that rank.
		/// </summary>
		public static RankFormulaConditionalFormatting GetRank(Worksheet sheet, CellRangeBase range, ConditionalFormattingRankCondition condition, int rank, IErrorHandler errorHandler) {
			if ((rank < 1) || (rank > 1000))
				if (errorHandler.HandleError(new ModelErrorInfo(ModelErrorType.CondFmtRank)) == ErrorHandlingResult.Abort)
					return null;
			return new RankFormulaConditionalFormatting(sheet, range, condition, rank);
		}
		/// <summary>
		/// No range check on rank in this overload.
		/// </summary>
		public static RankFormulaConditionalFormatting GetRank(Worksheet sheet, CellRangeBase range, ConditionalFormattingRankCondition condition, int rank) {
			return new RankFormulaConditionalFormatting(sheet, range, condition, rank);
		}
		public static SpecialFormulaConditionalFormatting GetSpecial(Worksheet sheet, CellRangeBase range, ConditionalFormattingSpecialCondition condition) {
			return new SpecialFormulaConditionalFormatting(sheet, range, condition);
		}
		/// <summary>
		/// Parses with textFormula left false, so a constant goes through CellValueFormatter.
		/// </summary>
		public static TextFormulaConditionalFormatting GetText(Worksheet sheet, CellRangeBase range, ConditionalFormattingTextCondition condition, string value, IErrorHandler errorHandler) {
			ParsedExpression expression = FormulaConditionalFormattingFactory.ParseExpressionWithChecks(sheet, range, value, false, errorHandler);
			if (expression == null)
				return null;
			return new TextFormulaConditionalFormatting(sheet, range, condition, expression);
		}
		/// <summary>
		/// Passes textFormula true, so a constant is built through FormattedVariantValue instead of
		/// CellValueFormatter.
		/// </summary>
		public static TextFormulaConditionalFormatting GetText(Worksheet sheet, CellRangeBase range, ConditionalFormattingTextCondition condition, string value) {
			ParsedExpression expression = FormulaConditionalFormattingFactory.ParseExpression(sheet, range, value, false, true);
			return new TextFormulaConditionalFormatting(sheet, range, condition, expression);
		}
		/// <summary>
		/// A time period needs no expression, only the condition.
		/// </summary>
		public static TimePeriodFormulaConditionalFormatting GetTime(Worksheet sheet, CellRangeBase range, ConditionalFormattingTimePeriod condition) {
			return new TimePeriodFormulaConditionalFormatting(sheet, range, condition);
		}
		#endregion

		#region SetValue
		/// <summary>
		/// On Abort the existing ValueExpression is kept unchanged.
		/// </summary>
		public static void SetValue(ValueBasedFormulaConditionalFormatting conditionalFormatting, string value, IErrorHandler errorHandler) {
			bool booleanFormula = IsBooleanFormulaCF(conditionalFormatting);
			ParsedExpression expression = ParseExpressionWithChecks(conditionalFormatting.Sheet, conditionalFormatting.CellRange, value, booleanFormula, errorHandler);
			if (expression == null)
				return;
			conditionalFormatting.ValueExpression = expression;			
		}
		/// <summary>
		/// An empty value sets ValueExpression to null.
		/// </summary>
		public static void SetValue(ValueBasedFormulaConditionalFormatting conditionalFormatting, string value) {
			bool booleanFormula = IsBooleanFormulaCF(conditionalFormatting);
			conditionalFormatting.ValueExpression = FormulaConditionalFormattingFactory.ParseExpression(conditionalFormatting.Sheet, conditionalFormatting.CellRange, value, booleanFormula);
		}
		/// <summary>
		/// Only an expression formatting whose condition is ExpressionIsTrue counts as boolean.
		/// Every other kind, and every other condition, gives false.
		/// </summary>
		static bool IsBooleanFormulaCF(ValueBasedFormulaConditionalFormatting cf) {
			ExpressionFormulaConditionalFormatting expCf = cf as ExpressionFormulaConditionalFormatting;
			if (expCf != null)
				return expCf.Condition == ConditionalFormattingExpressionCondition.ExpressionIsTrue;
			return false;
		}
		/// <summary>
		/// The second bound is never parsed as a boolean formula.
		/// </summary>
		public static void SetValue2(RangeValueBasedFormulaConditionalFormatting conditionalFormatting, string value, IErrorHandler errorHandler) {
			ParsedExpression expression = ParseExpressionWithChecks(conditionalFormatting.Sheet, conditionalFormatting.CellRange, value, false, errorHandler);
			if (expression == null)
				return;
			conditionalFormatting.Value2Expression = expression;
		}
		public static void SetValue2(RangeValueBasedFormulaConditionalFormatting conditionalFormatting, string value) {
			conditionalFormatting.Value2Expression = FormulaConditionalFormattingFactory.ParseExpression(conditionalFormatting.Sheet, conditionalFormatting.CellRange, value, false);
		}
		#endregion

		/// <summary>
		/// The inspector result is always handed to the handler. Any answer other than Abort
		/// returns the parsed expression.
		/// </summary>
		private static ParsedExpression ParseExpressionWithChecks(Worksheet sheet, CellRangeBase range, string value, bool booleanFormula, IErrorHandler errorHandler) {
			ParsedExpression expression = ParseExpression(sheet, range, value, booleanFormula);
			ConditionalFormattingFormulaInspector inspector = new ConditionalFormattingFormulaInspector();
			IModelErrorInfo info = inspector.Process(expression, true);
			if (errorHandler.HandleError(info) == ErrorHandlingResult.Abort)
				return null;
			return expression;
		}

		/// <summary>
		/// Returns null for null or empty text. A constant becomes a one-token expression; a
		/// formula is parsed in the workbook data context.
		/// </summary>
		public static ParsedExpression ParseExpression(Worksheet sheet, CellRangeBase range, string value, bool booleanFormula, bool textFormula = false) {
			if (String.IsNullOrEmpty(value))
				return null;
			ParsedExpression expression = null;
			WorkbookDataContext dataContext = sheet.DataContext;
			// A bare "=" or text without a leading "=" is a constant. For example "5" becomes one
			// ParsedThingVariantValue, and "=" itself is kept as a literal value.
			if (value == "=" || value[0] != '=') {
				expression = new ParsedExpression();
				VariantValue vv = textFormula ? new FormattedVariantValue(value, 0).Value : CellValueFormatter.GetValueCore(value, dataContext, false).Value;
				expression.Add(new ParsedThingVariantValue(vv));
				return expression;
			}
			// Pushing the anchor makes relative references resolve against the range's top-left
			// cell. The pushes are undone in reverse order in the finally block, so the shared
			// data context is restored even if parsing throws.
			dataContext.PushCurrentCell(GetCellRangeAnchor(range));
			dataContext.PushSharedFormulaProcessing(true);
			try {
				// ExpressionIsTrue formulas are parsed to a Logical operand type, all others to
				// Value.
				return expression = dataContext.ParseExpression(value, booleanFormula ? OperandDataType.Logical : OperandDataType.Value, false);
			} finally {
				dataContext.PopSharedFormulaProcessing();
				dataContext.PopCurrentCell();
			}
		}
		/// <summary>
		/// A null range anchors at CellPosition(0, 0).
		/// </summary>
		public static CellPosition GetCellRangeAnchor(CellRangeBase range) {
			return range != null ? range.TopLeft : new CellPosition(0, 0);
		}
	}
}
