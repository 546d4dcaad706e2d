/*
 * Implements the worksheet EXP function. EvaluateCore passes through an incoming error, converts
 * the first argument to a number through the workbook context, and returns e raised to that
 * number.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {

	public class FunctionExp : WorksheetFunctionBase {
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();

		public override string Name { get { return "EXP"; } }
		public override int Code { get { return 21; } }

		public override FunctionParameterCollection Parameters { get { return functionParameters; } }

		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }

		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue argument = arguments[0];
			// Argument errors are returned unchanged rather than being converted.
			if (argument.IsError)
				return argument;
			// The conversion result is checked for an error before NumericValue is read, because
			// text that is not numeric yields an error value here.
			VariantValue value = GetNumericValue(argument, context);
			if (value.IsError)
				return value;
			else
				return Math.Exp(value.NumericValue);
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
	}
}
