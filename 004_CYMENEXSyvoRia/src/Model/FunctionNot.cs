/*
 * NOT takes one value argument. The single-argument base passes that argument to EvaluateArgument,
 * which coerces it to a boolean and returns the negation.
 */
namespace CYMENEX.SyvoRia.Model {
    #region FunctionNot
    public class FunctionNot : WorksheetFunctionSingleArgumentBase {
        static readonly FunctionParameterCollection functionParameters = PrepareParameters();

        static FunctionParameterCollection PrepareParameters() {
            FunctionParameterCollection result = new FunctionParameterCollection();
            result.Add(new FunctionParameter(OperandDataType.Value));
            return result;
        }

        #region Properties
        public override string Name { get { return "NOT"; } }
        public override int Code { get { return 38; } }
        public override FunctionParameterCollection Parameters { get { return functionParameters; } }
        public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
        #endregion

        protected override VariantValue EvaluateArgument(VariantValue argument, WorkbookDataContext context) {
            // If the coercion fails, the error value is returned unchanged, so an error is passed
            // through and never negated.
            argument = argument.ToBoolean(context);
            if (argument.IsError)
                return argument;
            return !argument.BooleanValue;
        }
    }
    #endregion
}
