/*
 * Computes YEARFRAC by converting an optional basis and both dates, then passing them to a
 * day-count basis object that produces the fraction of a year. Dates past the basis's maximum
 * serial number are rejected. The earlier date is always passed first, so argument order does not
 * change the result. The abstract base holds the shared signature and evaluation, and the concrete
 * class adds only the name and code.
 */
using System;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public abstract class FunctionYearFracBase : FunctionSerialNumberBase {
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			// An empty cell for either date is not silently read as zero.
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value, FunctionParameterOption.DoNotDereferenceEmptyValueAsZero));
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value, FunctionParameterOption.DoNotDereferenceEmptyValueAsZero));
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value, FunctionParameterOption.NonRequired));
			return result;
		}
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue basisValue;
			// Basis 0 is used when the third argument is omitted.
			int basisId = 0;
			// The basis is checked before the dates, so a bad basis error takes precedence over a
			// bad date.
			if (arguments.Count > 2) {
				basisValue = GetBasis(arguments[2], context);
				if (basisValue.IsError)
					return basisValue;
				basisId = (int)basisValue.NumericValue;
			}
			VariantValue startDateValue = DateToSerialNumber(arguments[0], context);
			if (startDateValue.IsError)
				return startDateValue;
			VariantValue endDateValue = DateToSerialNumber(arguments[1], context);
			if (endDateValue.IsError)
				return endDateValue;
			return GetResult((int)startDateValue.NumericValue, (int)endDateValue.NumericValue, basisId, context);
		}
		VariantValue GetResult(int startDateValue, int endDateValue, int basisId, WorkbookDataContext context) {
			DayCountBasisBase basis = DayCountBasisFactory.GetBasis(basisId);
			int maxSerialDateValue = basis.GetMaxDateTimeSerialNumber(context.DateSystem);
			// Either date beyond the limit for the workbook's date system gives the number error.
			if (startDateValue > maxSerialDateValue || endDateValue > maxSerialDateValue)
				return VariantValue.ErrorNumber;
			// The dates are ordered before the call. For example, start 500 and end 100 become
			// GetYearFrac(100, 500).
			return basis.GetYearFrac(Math.Min(startDateValue, endDateValue), Math.Max(startDateValue, endDateValue), context);
		}
	}
	public class FunctionYearFrac : FunctionYearFracBase {
		public override string Name { get { return "YEARFRAC"; } }
		public override int Code { get { return 451; } }
	}
}
