/*
 * Implements the worksheet DEGREES function. EvaluateCore takes the first argument, converts it to
 * a number through the workbook context, and scales it by 180 divided by Pi.Value.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	public class FunctionDegrees : WorksheetFunctionBase {
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();

		public override string Name { get { return "DEGREES"; } }
		public override int Code { get { return 343; } }

		public override FunctionParameterCollection Parameters { get { return functionParameters; } }

		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }

		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue argument = arguments[0];
			// An error arriving as the argument is returned as is, so the original error kind
			// reaches the caller.
			if (argument.IsError)
				return argument;
			// The numeric conversion can itself fail, for example on text that is not a number, so
			// its result is checked for an error separately.
			VariantValue value = GetNumericValue(argument, context);
			if (value.IsError)
				return value;
			else
				return value.NumericValue * 180 / Pi.Value;
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
	}
}
