/*
 * Computes ISOWEEKNUM under code 16451. One value argument becomes a serial number and then a
 * DateTime, and GetISOWeek counts whole weeks from the Monday that starts its ISO year.
 */
using System;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model
{
	#region FunctionISOWeekNum
	public class FunctionISOWeekNum : FunctionSerialNumberBase {
		public override string Name { get { return "ISOWEEKNUM"; } }
		public override int Code { get { return 16451; } }
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection parameters = new FunctionParameterCollection();
			parameters.Add(new FunctionParameter(OperandDataType.Value));
			return parameters;
		}
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue serial_numberArg = ToSerialNumber(arguments[0], context);
			if (serial_numberArg.IsError)
				return serial_numberArg;
			DateTime date = serial_numberArg.ToDateTime(context);
			// Dates up to 28 February 1900 are moved one day earlier before the week is worked
			// out.
			if (date <= new DateTime(1900, 2, 28)) date = date.AddDays(-1);
			// Moving by 400 years keeps every weekday, since 400 Gregorian years are whole weeks.
			// For 9999 it also keeps GetISOWeek's following-year date valid.
			if (date.Year == 1900) date = date.AddYears(400);
			if (date.Year == 9999) date = date.AddYears(-400);
			return (double)GetISOWeek(date);
		}
		/// <summary>
		/// Tries the Monday starting the next ISO year, then falls back. For 1 Jan 2021: ISOYear
		/// 2020, Monday 4 Jan 2021 is later, so start 30 Dec 2019, and 368 days / 7 + 1 = 53.
		/// </summary>
		int GetISOWeek(DateTime date) {
			DateTime firstMondayOfISOYear;
			int ISOYear = date.Year;
			if (date < new DateTime(ISOYear, 12, 29))
				ISOYear--;
			firstMondayOfISOYear = GetFirstMondayOfISOYear(ISOYear + 1);
			if (date < firstMondayOfISOYear)
				firstMondayOfISOYear = GetFirstMondayOfISOYear(ISOYear);
			return (date - firstMondayOfISOYear).Days / 7 + 1;
		}
		private DateTime GetFirstMondayOfISOYear(int ISOYear) {
			DateTime date = new DateTime(ISOYear, 1, 4);
			int dayOfWeek = (int)date.DayOfWeek;
			// DayOfWeek counts Sunday as 0. Mapping it to 7 makes the step back always land on
			// Monday.
			if (dayOfWeek == 0) dayOfWeek = 7;
			return date.AddDays(1 - dayOfWeek);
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
