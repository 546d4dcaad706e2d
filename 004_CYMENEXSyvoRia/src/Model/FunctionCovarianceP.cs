/*
 * Defines the COVARIANCE.P worksheet function, which takes two array arguments and overrides only
 * its name, code and parameter list, inheriting everything else from FunctionCovar.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	#region FunctionCovarianceP
	public class FunctionCovarianceP : FunctionCovar {
		/// <summary>
		/// Built once per type by PrepareParameters and shared by every instance through
		/// Parameters.
		/// </summary>
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		public override string Name { get { return "COVARIANCE.P"; } }
		public override int Code { get { return 16461; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			result.Add(new FunctionParameter(OperandDataType.Array));
			result.Add(new FunctionParameter(OperandDataType.Array));
			return result;
		}
	}
	#endregion
}
