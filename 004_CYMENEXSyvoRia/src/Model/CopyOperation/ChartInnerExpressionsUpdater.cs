/*
 * Rewrites the formula expressions held by chart texts and chart data references. Both public
 * entry points keep only the formula-bearing subtype and pass its FormulaData to one private
 * routine. That routine clones the expression, rewrites it through the formula modification part
 * and stores the result back. The isEqualWorkbook flag, fixed at construction, picks which walker
 * does the rewrite.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public class ChartInnerExpressionsUpdater {
		readonly bool isEqualWorkbook;
		readonly IFormulaModificationPart formulaModificationPart;
		readonly ChartFormulaWalker chartFormulaWalker;

		public ChartInnerExpressionsUpdater(bool isEqualWorkbook, IFormulaModificationPart formulaModificationPart, ChartFormulaWalker chartFormulaWalker) {
			this.isEqualWorkbook = isEqualWorkbook;
			this.formulaModificationPart = formulaModificationPart;
			this.chartFormulaWalker = chartFormulaWalker;
		}
		public void ProcessChartText(IChartText text) {
			ChartTextRef textRef = text as ChartTextRef;
			if (textRef != null)
				ProcessChartFormulaData(textRef.FormulaData);
		}
		public void ProcessDataReference(IDataReference dataReference) {
			ChartDataReference chartDataReference = dataReference as ChartDataReference;
			if (chartDataReference != null)
				ProcessChartFormulaData(chartDataReference.FormulaData);
		}
		void ProcessChartFormulaData(FormulaData formulaData) {
			// Rewriting a clone leaves the expression object held before untouched; a null
			// Expression stays null through the ?. operator.
			ParsedExpression oldExpression = formulaData.Expression?.Clone();
			ParsedExpression newExpression = oldExpression;
			// In the same workbook the modification part's own Walker is used; otherwise the chart
			// walker passed to the constructor is used.
			if (isEqualWorkbook) {
				newExpression = formulaModificationPart.ModifyFormulaExpressionCore(newExpression, formulaModificationPart.Walker);
				formulaData.Expression = newExpression;
			} else {
				newExpression = formulaModificationPart.ModifyFormulaExpressionCore(oldExpression, chartFormulaWalker);
				formulaData.Expression = newExpression;
			}
		}
	}
}
