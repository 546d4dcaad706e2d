/*
 * Returns the cell's own value with no further transform.
 */
namespace CYMENEX.SyvoRia.Model {
	public class ShowValuesAsNormalCalculator : ShowValuesAsCalculatorBase {
		protected override VariantValue Calculate() {
			return CalculateCellValue();
		}
	}
}
