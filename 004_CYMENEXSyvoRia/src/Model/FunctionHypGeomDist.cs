/*
 * Implements HYPGEOMDIST, code 289, over FunctionHypGeomDotDist with exactly four required numeric
 * arguments. The arguments are read in order into x, sampleS, popS and n, and any conversion error
 * is returned at once. Each value is truncated to int and range-checked, then all four go to the
 * inherited GetResult with false as the last argument.
 */
using System.Collections.Generic;
using CYMENEX.Office.Core.Internal;
using CYMENEX.SyvoRia.Model.Internal_NameSpace;

namespace CYMENEX.SyvoRia.Model {
	public class FunctionHypGeomDist : FunctionHypGeomDotDist {
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Value));
			return result;
		}
		public override string Name { get { return "HYPGEOMDIST"; } }
		public override int Code { get { return 289; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue value = arguments[0].ToNumeric(context);
			if (value.IsError)
				return value;
			// The cast truncates toward zero, so 2.9 becomes 2 and -0.5 becomes 0, which then
			// passes the x < 0 test.
			int x = (int)value.NumericValue;
            value = arguments[1].ToNumeric(context);
			if (value.IsError)
				return value;
			int sampleS = (int)value.NumericValue;
            value = arguments[2].ToNumeric(context);
			if (value.IsError)
				return value;
			int popS = (int)value.NumericValue;
			value = arguments[3].ToNumeric(context);
			if (value.IsError)
				return value;
			int n = (int)value.NumericValue;
			// Both sampleS and popS must lie in 0..n; n=10, sampleS=4, popS=5 passes, while
			// sampleS=11 returns ErrorNumber.
			if(x < 0 || sampleS < 0 || sampleS > n || popS < 0 || popS > n || n < 0 || x > 2147483646 || n > 2147483646)
				return VariantValue.ErrorNumber;
			return GetResult(x, sampleS, popS, n, false);
		}
	}
}
