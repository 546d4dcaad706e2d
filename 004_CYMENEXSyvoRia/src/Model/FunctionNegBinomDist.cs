/*
 * Implements NEGBINOMDIST, code 292, over FunctionNegBinomDotDist with three required numeric
 * arguments. A conversion error in any argument is returned unchanged. The first two are truncated
 * to int as x and r, while the third stays a double p. After the range check, the inherited
 * GetResult receives them with false as its last argument.
 */
using System.Collections.Generic;
using CYMENEX.Office.Core.Internal;
using CYMENEX.SyvoRia.Model.Internal_NameSpace;
                        
namespace CYMENEX.SyvoRia.Model {
	public class FunctionNegBinomDist : FunctionNegBinomDotDist {
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
		public override string Name { get { return "NEGBINOMDIST"; } }
		public override int Code { get { return 292; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue value = arguments[0].ToNumeric(context);
			if (value.IsError)
				return value;
			// Truncation means an input of 3.7 is used as 3.
			int x = (int)value.NumericValue;
			value = arguments[1].ToNumeric(context);
			if (value.IsError)
				return value;
			int r = (int)value.NumericValue;
			value = arguments[2].ToNumeric(context);
			if (value.IsError)
				return value;
			double p = value.NumericValue;
			// Here p must lie strictly between 0 and 1 and r must be at least 1; an r of 0.5
			// truncates to 0 and returns ErrorNumber.
			if (x < 0 || r < 1 || p <= 0 || p >= 1)
				return VariantValue.ErrorNumber;
			return GetResult(x, r, p, false);
		}
	}
}
