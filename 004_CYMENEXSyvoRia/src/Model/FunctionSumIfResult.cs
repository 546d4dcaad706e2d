/*
 * Filters values for a summing result whose accumulation lives in FunctionSumResultBase, with
 * StopOnError turned off.
 */
namespace CYMENEX.SyvoRia.Model {
	#region FunctionSumIfResult
	public class FunctionSumIfResult : FunctionSumResultBase {
		public FunctionSumIfResult(WorkbookDataContext context)
			: base(context) {
		}
		protected internal override bool StopOnError { get { return false; } }
		public override bool ShouldProcessValueCore(VariantValue value) {
			if (ArrayOrRangeProcessing) { 
				if (value.IsError)
					return !ProcessErrorValues;
				if (value.IsNumeric)
					return value.NumericValue != 0;
				return false;
			}
			if (value.IsEmpty)
				return false;
			if (value.IsNumeric)
				return value.NumericValue != 0;
			// Non-empty direct arguments that are not numeric, such as text, go on to conversion.
			return true;
		}
	}
	#endregion
}
