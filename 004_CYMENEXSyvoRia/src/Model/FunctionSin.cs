/*
 * SIN takes one value argument. The base class hands it to GetNumericResult as a double, and the
 * sine comes back as a VariantValue.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
    #region FunctionSin
    public class FunctionSin : WorksheetFunctionSingleDoubleArgumentBase {
        static readonly FunctionParameterCollection functionParameters = PrepareParameters();

        static FunctionParameterCollection PrepareParameters() {
            FunctionParameterCollection result = new FunctionParameterCollection();
            result.Add(new FunctionParameter(OperandDataType.Value));
            return result;
        }

        #region Properties
        public override string Name { get { return "SIN"; } }
        public override int Code { get { return 15; } }
        public override FunctionParameterCollection Parameters { get { return functionParameters; } }
        public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
        #endregion

        protected override VariantValue GetNumericResult(double argument) {
            // Math.Sin reads its argument as radians, so 0 gives 0 and an argument of pi/2 gives
            // 1.
            return Math.Sin(argument);
        }
    }
    #endregion
}
