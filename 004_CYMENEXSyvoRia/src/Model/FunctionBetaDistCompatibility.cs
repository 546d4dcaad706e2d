/*
 * Implements BETADIST, code 270, on top of FunctionBetaDist, with three required and two optional
 * numeric arguments. Any argument that converts to an error is returned as is. Otherwise x is
 * rescaled from the interval [A, B] to [0, 1], and alpha, beta and that fraction go to the
 * inherited GetResult.
 */
namespace CYMENEX.SyvoRia.Model {
	using System.Collections.Generic;
	using CYMENEX.Office.Core.Internal;

	public class FunctionBetaDistCompatibility : FunctionBetaDist {
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value, FunctionParameterOption.NonRequired));
			result.Add(new FunctionParameter(OperandDataType.Value, FunctionParameterOption.NonRequired));
			return result;
		}
		public override string Name { get { return "BETADIST"; } }
		public override int Code { get { return 270; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue value = arguments[0].ToNumeric(context);
			if (value.IsError)
				return value;
			double x = value.NumericValue;
			value = arguments[1].ToNumeric(context);
			if (value.IsError)
				return value;
			double alpha = value.NumericValue;
			value = arguments[2].ToNumeric(context);
			if (value.IsError)
				return value;
			double beta = value.NumericValue;
			// A lower bound of 0 and an upper bound of 1 apply when the optional arguments are
			// left out.
			double A = 0;
			if (arguments.Count > 3) {
				value = arguments[3].ToNumeric(context);
				if (value.IsError)
					return value;
				A = value.NumericValue;
			}
			double B = 1;
			if (arguments.Count > 4) {
				// An empty fifth argument is skipped, so B keeps its default of 1; only a
				// non-empty one is converted.
				value = arguments[4];
				if (!value.IsEmpty) {
					value = value.ToNumeric(context);
					if (value.IsError)
						return value;
					B = value.NumericValue;
				}
			}
			// Rejecting A == B keeps the division below from dividing by zero; x=2, A=1, B=3
			// passes 0.5 to GetResult.
			if (alpha <= 0 || beta <= 0 || x < A || x > B || A == B)
				return VariantValue.ErrorNumber;
			return GetResult(alpha, beta, (x - A) / (B - A));
		}
	}
}
