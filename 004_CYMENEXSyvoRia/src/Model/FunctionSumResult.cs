/*
 * Sums values through FunctionSumResultBase. The last addend and the total before it are recorded
 * so that a tiny leftover from cancellation can be reported as zero.
 */
namespace CYMENEX.SyvoRia.Model {
	#region FunctionSumResult
	public class FunctionSumResult : FunctionSumResultBase {
        double prevTotal;
        double currentValue;
        bool processCellRange = true;

		public FunctionSumResult(WorkbookDataContext context)
			: base(context) {
		}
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
			return true;
		}
        public override bool ProcessConvertedValue(VariantValue value) {
            // Only the most recent value is recorded, so the zero check in GetFinalValue looks at
            // the final addend alone.
            processCellRange = CellRangeProcessing;
            prevTotal = Sum;
            currentValue = value.NumericValue;
            return base.ProcessConvertedValue(value);
        }

        public override VariantValue GetFinalValue() {
            // Take 0.1+0.2, which is 0.30000000000000004, then add -0.3. The signs are opposite,
            // and the Sum of about 5.55e-17 is below the threshold of 0.5/2^50, about 4.44e-16, so
            // the result is 0.
            if (processCellRange && XlPrecision.OppositeSign(prevTotal, currentValue) && XlPrecision.AlmostEqualRelative(prevTotal, currentValue, Sum))
                return 0.0;
            return base.GetFinalValue();
        }
    }
	#endregion
}
