/*
 * ROUNDUP takes a number and a digit count. FunctionRoundBase handles the arguments, and RoundCore
 * here moves the value away from zero after reducing it to 15 significant digits.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
    #region FunctionRoundUp
    public class FunctionRoundUp : FunctionRoundBase {
        static readonly FunctionParameterCollection functionParameters = PrepareParameters();

        static FunctionParameterCollection PrepareParameters() {
            FunctionParameterCollection result = new FunctionParameterCollection();
            result.Add(new FunctionParameter(OperandDataType.Value));
            result.Add(new FunctionParameter(OperandDataType.Value));
            return result;
        }

        #region Properties
        public override string Name { get { return "ROUNDUP"; } }
        public override int Code { get { return 212; } }
        public override FunctionParameterCollection Parameters { get { return functionParameters; } }
        public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
        #endregion

        protected override double RoundCore(double value) {
            value = XlPrecision.ReduceTo15Digits(value);
            // Negatives are mirrored so that rounding moves away from zero: -2.1 becomes
            // -Math.Ceiling(2.1), which is -3, whereas Math.Ceiling(-2.1) would give -2.
            if (value < 0d)
                return -Math.Ceiling(-value);
            return Math.Ceiling(value);
        }
    }
    #endregion
}
