/*
 * Passes cell × grand total and row total × column total to CalculatePercentCore, and returns its
 * result.
 */
namespace CYMENEX.SyvoRia.Model {
	public class ShowValuesAsIndexCalculator : ShowValuesAsCalculatorBase {
		protected override VariantValue Calculate() {
			VariantValue cellValue = CalculateCellValue();
			VariantValue total = CalculateGrandTotal();
			VariantValue rowSubTotal = CalculateRowTotal();
			VariantValue colSubTotal = CalculateColumnTotal();
			return CalculatePercentCore(cellValue.NumericValue * total.NumericValue, rowSubTotal.NumericValue * colSubTotal.NumericValue);
		}
	}
}
