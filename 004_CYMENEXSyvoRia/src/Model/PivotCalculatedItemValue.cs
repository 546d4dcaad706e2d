/*
 * Holds the result of a calculated item as a single VariantValue that stands in for every
 * aggregate. Count, CountNumbers, Sum, Max, Min, Product and Variance all report its numeric
 * value, and GetValue returns it whatever consolidate function is asked for. Values can only be
 * merged through AddValueGroup with another instance of this class, which adds the numbers;
 * AddValue with a raw record value always throws.
 */
using System;
namespace CYMENEX.SyvoRia.Model {
	#region PivotCalculatedItemValue
	public class PivotCalculatedItemValue : IPivotCellDataFieldCalculationInfo {
		VariantValue value;
		public PivotCalculatedItemValue(VariantValue value, WorkbookDataContext dataContext) {
			// The value goes through ToNumeric with the workbook data context, so the numeric
			// getters read the converted value rather than the raw input.
			this.value = value.ToNumeric(dataContext);
		}
		public PivotCalculatedItemValue(VariantValue value) {
			this.value = value;
		}
		public VariantValue Value { get { return value; } }
		/// <summary>
		/// The cast truncates, so a numeric value of 2.7 reports a count of 2.
		/// </summary>
		public int Count { get { return (int)value.NumericValue; } }
		public int CountNumbers { get { return (int)value.NumericValue; } }
		public bool HasItems { get { return true; } }
		public ICellError ErrorValue { get { return value.ErrorValue; } }
		public double Max { get { return value.NumericValue; } }
		public double Min { get { return value.NumericValue; } }
		public double Product { get { return value.NumericValue; } }
		public double Sum { get { return value.NumericValue; } }
		public double Variance { get { return value.NumericValue; } }
		public bool UseCalculatedValueBehaviour { get { return true; } }
		public void AddValue(IPivotCacheRecordValue value) {
			throw new InvalidOperationException();
		}
		public void AddValueGroup(IPivotCellDataFieldCalculationInfo pivotCellDataFieldCalculationInfo) {
			PivotCalculatedItemValue calculatedItemValue = pivotCellDataFieldCalculationInfo as PivotCalculatedItemValue;
			if (calculatedItemValue == null)
				throw new InvalidOperationException();
			// An error value is kept as it is and is never overwritten by later groups. Otherwise
			// the numbers are added, so merging 2 with 3 leaves 5.
			if (!this.value.IsError)
				this.value = (VariantValue)(this.value.NumericValue + calculatedItemValue.value.NumericValue);
		}
		public VariantValue GetValue(PivotDataConsolidateFunction function) {
			return value;
		}
		public void Visit(IPivotCellDataFieldCalculationInfoVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
}
