/*
 * Computes DAYS under code 16450: the whole-day difference from the second argument (start date)
 * to the first (end date). Errors are checked twice, each time end date before start date. The
 * first check is on the raw arguments and the second on their serial numbers.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model
{
	#region FunctionDays
	public class FunctionDays : FunctionSerialNumberBase {
		public override string Name { get { return "DAYS"; } }
		public override int Code { get { return 16450; } }
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection parameters = new FunctionParameterCollection();
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			return parameters;
		}
		/// <summary>
		/// The argument order is end date first, so a later end date gives a positive result.
		/// </summary>
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue end_dateArg = arguments[0];
			VariantValue start_dateArg = arguments[1];
			if (end_dateArg.IsError)
				return end_dateArg;
			if (start_dateArg.IsError)
				return start_dateArg;
			// Conversion runs only after the raw checks pass, so an error already held by an
			// argument is returned unchanged.
			end_dateArg = ToSerialNumber(arguments[0], context);
			start_dateArg = ToSerialNumber(arguments[1], context);
			if (end_dateArg.IsError)
				return end_dateArg;
			if (start_dateArg.IsError)
				return start_dateArg;
			// Each date is truncated toward zero before subtracting, so time parts drop: 10.75 minus 3.5 gives
			// 7, and the reverse gives -7.
			return (double)((int)end_dateArg.NumericValue - (int)start_dateArg.NumericValue);
		}
		/// <summary>
		/// A serial number here is just the argument's numeric conversion.
		/// </summary>
		protected override VariantValue ToSerialNumberCore(VariantValue value, WorkbookDataContext context) {
			return value.ToNumeric(context);
		}
	}
	#endregion	
}
