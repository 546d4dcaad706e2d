/*
 * Defines CFMIN as a FunctionMin variant whose result object accepts error values. The function
 * class supplies the name, code and parameters. CreateInitialFunctionResult creates a
 * FunctionCFMinResult, which sets ProcessErrorValues and returns true from ProcessErrorValue for
 * any input.
 */
using System;

namespace CYMENEX.SyvoRia.Model
{
    // Represents the CFMIN function
    public class FunctionCFMin : FunctionMin
    {
        public const int FunctionCode = 16648;
        #region Fields

        /// <summary>
        /// Created once by the static initializer and handed out unchanged by the Parameters
        /// property.
        /// </summary>
        static readonly FunctionParameterCollection functionParameters = PrepareParameters();

        #endregion
        public override string Name { get { return "CFMIN"; } }

        public override int Code { get { return FunctionCode; } }

        public override FunctionParameterCollection Parameters { get { return functionParameters; } }

        public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }

        protected override FunctionResult CreateInitialFunctionResult(WorkbookDataContext context)
        {
            return new FunctionCFMinResult(context);
        }

        static FunctionParameterCollection PrepareParameters()
        {
            FunctionParameterCollection collection = new FunctionParameterCollection();
            collection.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array));
            // The first argument is required, and further arguments of the same kinds are optional
            // and unlimited.
            collection.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array, FunctionParameterOption.NonRequiredUnlimited));
            return collection;
        }
    }

    // Represents the calculated function value for CFMIN
    public class FunctionCFMinResult : FunctionMinResult
    {
        public FunctionCFMinResult(WorkbookDataContext context) : base(context)
        {
            // Must be set before evaluation starts so the base result sees error values through
            // ProcessErrorValue.
            this.ProcessErrorValues = true;
        }

        public override bool ProcessErrorValue(VariantValue value)
        {
            return true;
        }
    }
}
