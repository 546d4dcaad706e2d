/*
 * TRUNC takes a number and an optional digit count. With one argument the number goes straight to
 * RoundCore, and with two the digit count is made whole and passed to the inherited Round.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
    #region FunctionTrunc
    public class FunctionTrunc : FunctionRoundBase {
        static readonly FunctionParameterCollection functionParameters = PrepareParameters();

        static FunctionParameterCollection PrepareParameters() {
            FunctionParameterCollection result = new FunctionParameterCollection();
            result.Add(new FunctionParameter(OperandDataType.Value));
            result.Add(new FunctionParameter(OperandDataType.Value, FunctionParameterOption.NonRequired));
            return result;
        }

        #region Properties
        public override string Name { get { return "TRUNC"; } }
        public override int Code { get { return 197; } }
        public override FunctionParameterCollection Parameters { get { return functionParameters; } }
        public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
        #endregion

        protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
            // An error in the number is returned before the digit count is looked at.
            VariantValue value = arguments[0].ToNumeric(context);
            double val;
            if (value.IsError)
                return value;
            val = value.NumericValue;
            if (arguments.Count == 1)
                return RoundCore(val);
            VariantValue numdigits = arguments[1].ToNumeric(context);
            if (numdigits.IsError)
                return numdigits;
            // Any fraction in the digit count is dropped, so 1.9 digits is treated as 1.
            return Round(val, (int)WorksheetFunctionBase.Truncate(numdigits.NumericValue));
        }

        protected override double RoundCore(double value) {
            // Reducing to 15 significant digits first keeps binary noise from pushing a value like
            // 2.9999999999999996 down to 2.
            value = XlPrecision.ReduceTo15Digits(value);
            return WorksheetFunctionBase.Truncate(value);
        }
    }
    #endregion
}
