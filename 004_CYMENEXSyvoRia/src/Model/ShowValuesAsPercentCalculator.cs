/*
 * Shows a cell against a total through CalculatePercentCore. The base class uses the grand total,
 * and the column and row subclasses change only the total by overriding CalculateTotal.
 */
namespace CYMENEX.SyvoRia.Model {
	#region ShowValuesAsPercentOfTotalCalculator
	public class ShowValuesAsPercentOfTotalCalculator : ShowValuesAsCalculatorBase {
		protected override VariantValue Calculate() {
			VariantValue cellValue = CalculateCellValue();
			VariantValue total = CalculateTotal();
			return CalculatePercentCore(cellValue, total);
		}
		/// <summary>
		/// Virtual, so subclasses swap only the total while the cell-value side stays shared.
		/// </summary>
		protected virtual VariantValue CalculateTotal() {
			return CalculateGrandTotal();
		}
	}
	#endregion
	#region ShowValuesAsPercentOfColumnCalculator
	public class ShowValuesAsPercentOfColumnCalculator : ShowValuesAsPercentOfTotalCalculator {
		protected override VariantValue CalculateTotal() {
			return CalculateColumnTotal();
		}
	}
	#endregion
	#region ShowValuesAsPercentOfRowCalculator
	public class ShowValuesAsPercentOfRowCalculator : ShowValuesAsPercentOfTotalCalculator {
		protected override VariantValue CalculateTotal() {
			return CalculateRowTotal();
		}
	}
	#endregion
}
