/*
 * ROUNDDOWN takes a number and a digit count. FunctionRoundBase handles the arguments, and this
 * class supplies only RoundCore, the step that turns a scaled value into a whole one.
 */
namespace CYMENEX.SyvoRia.Model {
    #region FunctionRoundDown
    public class FunctionRoundDown : FunctionRoundBase {
        static readonly FunctionParameterCollection functionParameters = PrepareParameters();

        static FunctionParameterCollection PrepareParameters() {
            FunctionParameterCollection result = new FunctionParameterCollection();
            result.Add(new FunctionParameter(OperandDataType.Value));
            result.Add(new FunctionParameter(OperandDataType.Value));
            return result;
        }

        #region Properties
        public override string Name { get { return "ROUNDDOWN"; } }
        public override int Code { get { return 213; } }
        public override FunctionParameterCollection Parameters { get { return functionParameters; } }
        public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
        #endregion

        protected override double RoundCore(double value) {
            // The value is reduced to 15 significant digits before truncating, so binary noise
            // such as 2.9999999999999996 becomes 3 and is not cut down to 2.
            value = XlPrecision.ReduceTo15Digits(value);
            return WorksheetFunctionBase.Truncate(value);
        }
    }
    #endregion
}
