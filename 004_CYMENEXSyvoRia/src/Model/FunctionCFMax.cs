/*
 * Defines CFMAX as a FunctionMax variant whose result object is set up to process error values.
 * The function class supplies the name, code and parameter list. CreateInitialFunctionResult hands
 * evaluation to FunctionCFMaxResult, which turns on ProcessErrorValues in its constructor and
 * answers true for every value passed to ProcessErrorValue.
 */
using System;

namespace CYMENEX.SyvoRia.Model
{
    // Represents the CFMAX function
    public class FunctionCFMax : FunctionMax
    {
        public const int FunctionCode = 16649;
        #region Fields

        /// <summary>
        /// Built once for the type and shared by all instances, so Parameters returns the same
        /// collection object every time.
        /// </summary>
        static readonly FunctionParameterCollection functionParameters = PrepareParameters();

        #endregion
        public override string Name { get { return "CFMAX"; } }

        public override int Code { get { return FunctionCode; } }

        public override FunctionParameterCollection Parameters { get { return functionParameters; } }

        public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }

        protected override FunctionResult CreateInitialFunctionResult(WorkbookDataContext context)
        {
            return new FunctionCFMaxResult(context);
        }

        static FunctionParameterCollection PrepareParameters()
        {
            FunctionParameterCollection collection = new FunctionParameterCollection();
            collection.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array));
            // After the required first argument, this slot is optional and repeats, so
            // CFMAX(A1:A3, 5, B2) maps both 5 and B2 onto it.
            collection.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array, FunctionParameterOption.NonRequiredUnlimited));
            return collection;
        }

      
    }

    // Represents the calculated function value for CFMAX
    public class FunctionCFMaxResult : FunctionMaxResult
    {
        public FunctionCFMaxResult(WorkbookDataContext context) : base(context)
        {
            this.ProcessErrorValues = true;
        }

        public override bool ProcessErrorValue(VariantValue value)
        {
            // Returns true for any value, errors included, without inspecting it.
            return true;
        }
    }
}
