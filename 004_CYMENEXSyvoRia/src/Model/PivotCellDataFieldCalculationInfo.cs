/*
 * Accumulator contract for a pivot data cell. Single values and whole groups are added, and it
 * exposes counts, min, max, product, sum, variance and an error value beside GetValue for a chosen
 * consolidate function.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IPivotCellDataFieldCalculationInfo {
		int Count { get; }
		int CountNumbers { get; }
		bool HasItems { get; }
		ICellError ErrorValue { get; }
		bool UseCalculatedValueBehaviour { get; }
		double Max { get; }
		double Min { get; }
		double Product { get; }
		double Sum { get; }
		double Variance { get; }
		void AddValue(IPivotCacheRecordValue value);
		void AddValueGroup(IPivotCellDataFieldCalculationInfo pivotCellDataFieldCalculationInfo);
		VariantValue GetValue(PivotDataConsolidateFunction function);
		void Visit(IPivotCellDataFieldCalculationInfoVisitor visitor);
	}
	/// <summary>
	/// Visitor with one overload for each calculation info kind.
	/// </summary>
	public interface IPivotCellDataFieldCalculationInfoVisitor {
		void Visit(PivotCalculatedItemValue item);
		void Visit(PivotCellDataFieldCalculationInfo item);
	}
}
