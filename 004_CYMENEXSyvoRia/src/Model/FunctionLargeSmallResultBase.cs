/*
 * Finds the k-th value in the order set by a derived class's comparer. Each accepted number is
 * inserted into a sorted list, and the list is trimmed back to k entries, so the last entry kept
 * is the answer. LargeNumberComparer puts larger values first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.SyvoRia.Model {
	#region LargeNumberComparer (for internal use only)
	public class LargeNumberComparer : IComparer<double> {
		public int Compare(double existingValue, double newValue) {
			if(existingValue == newValue)
				return 0;
			else
				return existingValue > newValue ? -1 : 1;
		}
	}
	#endregion
	#region FunctionLargeSmallResultBase (for internal use only)
	public abstract class FunctionLargeSmallResultBase : FunctionResult {
		readonly int indexValue;
		readonly List<double> arguments;
		readonly IComparer<double> comparer;
		protected FunctionLargeSmallResultBase(WorkbookDataContext context, int indexValue)
			: base(context) {
			this.comparer = GetComparer();
			this.indexValue = indexValue;
			this.arguments = new List<double>();
		}
		protected abstract IComparer<double> GetComparer();
		#region FunctionResult abstract members implementation
		public override bool ShouldProcessValueCore(VariantValue value) {
			if(ArrayOrRangeProcessing && value.IsError)
				return !ProcessErrorValues;
			return value.IsNumeric;
		}
		public override VariantValue ConvertValue(VariantValue value) {
			return value.ToNumeric(Context);
		}
		public override bool ProcessConvertedValue(VariantValue value) {
			AddValue(value.NumericValue);
			return true;
		}
		public override VariantValue GetFinalValue() {
			// Fewer than k numbers were kept, so there is no k-th value to return.
			if(indexValue > arguments.Count)
				return VariantValue.ErrorNumber;
			else
				return arguments[indexValue - 1];
		}
		#endregion
		void AddValue(double value) {
			if(arguments.Count == 0) {
				arguments.Add(value);
				return;
			}
			// A negative BinarySearch result is the bitwise complement of the insertion point, so
			// inserting there keeps the list in comparer order.
			int index = arguments.BinarySearch(value, comparer);
			if(index < 0)
				index = ~index;
			AddValueCore(value, index);
		}
		void AddValueCore(double value, int index) {
			arguments.Insert(index, value);
			// E.g. k=2 with the large comparer and inputs 5, 9, 3: [5], then [9,5], then [9,5,3]
			// trimmed to [9,5]; the result is 5.
			if(arguments.Count > indexValue)
				arguments.RemoveAt(arguments.Count - 1);
		}
	}
	#endregion
}
