/*
 * Defines CFPERCENTILE as a FunctionPercentile variant that takes exactly two arguments and whose
 * result object processes error values. CreateInitialFunctionResult returns a
 * FunctionCFPercentileResult, which enables ProcessErrorValues and accepts every value in
 * ProcessErrorValue.
 */
using System;

namespace CYMENEX.SyvoRia.Model
{
    // Represents the CFPERCENTILE function
    public class FunctionCFPercentile : FunctionPercentile
    {
        public const int FunctionCode = 16650;
        #region Fields

        static readonly FunctionParameterCollection functionParameters = PrepareParameters();

        #endregion
        public override string Name { get { return "CFPERCENTILE"; } }

        public override int Code { get { return FunctionCode; } }

        public override FunctionParameterCollection Parameters { get { return functionParameters; } }

        public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }

        protected override FunctionResult CreateInitialFunctionResult(WorkbookDataContext context)
        {
            return new FunctionCFPercentileResult(context);
        }

        static FunctionParameterCollection PrepareParameters()
        {
            FunctionParameterCollection collection = new FunctionParameterCollection();
            collection.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array));
            // Unlike CFMAX and CFMIN, the second argument is a single required value and does not
            // repeat, so the list has exactly two entries.
            collection.Add(new FunctionParameter(OperandDataType.Value));
            return collection;
        }
    }

    // Represents the calculated function value for CFPERCENTILE
    public class FunctionCFPercentileResult : FunctionPercentileResult
    {
        public FunctionCFPercentileResult(WorkbookDataContext context) : base(context)
        {
            this.ProcessErrorValues = true;
        }

        public override bool ProcessErrorValue(VariantValue value)
        {
            // Every value, including any error, is reported as processable.
            return true;
        }
    }
}
