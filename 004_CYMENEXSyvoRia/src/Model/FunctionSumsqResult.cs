/*
 * SUMSQ adds the square of each accepted value to a running total. Within arrays and ranges only
 * numbers count, while direct arguments are converted to numbers. For example, 3 and 4 give 25.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
    #region FunctionSumsqResult
    public class FunctionSumsqResult : FunctionResult {
        double total;

        public FunctionSumsqResult(WorkbookDataContext context)
            : base(context) {
        }
        public override bool ShouldProcessValueCore(VariantValue value) {
            if (ArrayOrRangeProcessing)
                return value.IsNumeric;

            return true;
        }

        public override VariantValue ConvertValue(VariantValue value) {
            return value.ToNumeric(Context);
        }
        public override bool ProcessConvertedValue(VariantValue value) {
            total += Math.Pow(value.NumericValue, 2);
            return true;
        }
        public override VariantValue GetFinalValue() {
            // With no values processed, the total stays at its default of 0.
            return total;
        }
    }
    #endregion
}
