/*
 * Counts working days between two date serial numbers for NETWORKDAYS.INTL, using a seven-slot
 * weekday mask filled by GetWeekdays, in which a 1 marks a weekend day, plus an optional holiday
 * argument. EvaluateCore converts both dates, fills the mask, and collects distinct holidays that
 * fall on workdays inside the range. It then subtracts the holiday count from the workday count
 * while keeping the sign of the range direction. Holiday input is routed by kind (cell range,
 * array or scalar) into AddHolidaysFromValue, and every path appends to the same holidays list.
 */
using System;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public class FunctionNetworkDaysIntl : FunctionDateIntlBase {
		static readonly FunctionParameterCollection functionParameters = PrepareParameters();
		public override string Name { get { return "NETWORKDAYS.INTL"; } }
		public override int Code { get { return 16399; } }
		public override FunctionParameterCollection Parameters { get { return functionParameters; } }
		public override OperandDataType ReturnDataType { get { return OperandDataType.Value; } }
		protected override VariantValue EvaluateCore(IList<VariantValue> arguments, WorkbookDataContext context) {
			VariantValue startSerialNumberValue = ToSerialNumber(arguments[0], context);
			if (startSerialNumberValue.IsError) return startSerialNumberValue;
			// The cast to int drops any time-of-day fraction, so only whole days are counted.
			int startSerialNumber = (int)startSerialNumberValue.NumericValue;
			VariantValue endSerialNumberValue = ToSerialNumber(arguments[1], context);
			if (endSerialNumberValue.IsError) return endSerialNumberValue;
			int endSerialNumber = (int)endSerialNumberValue.NumericValue;
			int[] weekdays = new int[7];
			VariantValue weekendsValue = GetWeekdays(arguments, context, weekdays, true);
			if (weekendsValue.IsError) return weekendsValue;
			List<double> holidays = new List<double>();
			// Holidays are read only when the fourth argument is present.
			if (arguments.Count == 4) {
				VariantValue result = TryAddHolidays(arguments[3], context, startSerialNumber, endSerialNumber, holidays, weekdays);
				if (result.IsError) return result;
			}
			int workdaysCount = GetCountWorkdays(startSerialNumber, endSerialNumber, context, weekdays);
			// Holidays shrink the magnitude in either direction. For example, -5 workdays with 2
			// holidays gives -5 - (-1 * 2) = -3. When the count is 0, Math.Sign is 0 and holidays
			// are ignored.
			return (double)(workdaysCount - Math.Sign(workdaysCount) * holidays.Count);
		}
		/// <summary>
		/// Counts full weeks arithmetically and checks only the leftover days one by one. For start
		/// 1 and end 10: daysCount 9, absoluteDaysCount 10, one week and 3 extra days. Days 8, 9
		/// and 10 are tested, each non-workday among them takes one off the count, and then
		/// weekendsCount * 1 is subtracted.
		/// </summary>
		int GetCountWorkdays(int startSerialNumber, int endSerialNumber, WorkbookDataContext context, int[] weekdays) {
			int daysCount = endSerialNumber - startSerialNumber;
			// A same-day range returns 1 or 0 directly, because Math.Sign(0) below would zero out
			// the result.
			if (daysCount == 0)
				return IsWorkday(startSerialNumber, startSerialNumber, endSerialNumber, context, weekdays) ? 1 : 0;
			int absoluteDaysCount = Math.Abs(daysCount) + 1;
			int weeksCount = absoluteDaysCount / 7;
			int additionalDays = absoluteDaysCount - weeksCount * 7;
			// A reversed range starts counting from the earlier date, which is endSerialNumber.
			int weekStartSerialNumber = daysCount > 0 ? startSerialNumber : endSerialNumber;
			weekStartSerialNumber += weeksCount * 7;
			for (int i = 0; i < additionalDays; i++)
				if (!IsWorkday(weekStartSerialNumber + i, startSerialNumber, endSerialNumber, context, weekdays))
					absoluteDaysCount--;
			int weekendsCount = GetWeekendsCount(weekdays);
			return Math.Sign(daysCount) * (absoluteDaysCount - weekendsCount * weeksCount);
		}
		/// <summary>
		/// A day counts only if the mask check accepts it and it lies within the range, whichever
		/// order the two dates were given in.
		/// </summary>
		bool IsWorkday(int serialNumber, int startSerialNumber, int endSerialNumber, WorkbookDataContext context, int[] weekdays) {
			bool isBetweenDates = startSerialNumber <= endSerialNumber
				? serialNumber >= startSerialNumber && serialNumber <= endSerialNumber
				: serialNumber >= endSerialNumber && serialNumber <= startSerialNumber;
			return IsWorkdayCore(weekdays, serialNumber, context) && isBetweenDates;
		}
		/// <summary>
		/// The weekend size is the number of mask slots equal to 1.
		/// </summary>
		int GetWeekendsCount(int[] weekdays) {
			int result = 0;
			for (int i = 0; i < weekdays.Length; i++)
				if (weekdays[i] == 1)
					result++;
			return result;
		}
		/// <summary>
		/// Boolean holiday arguments are rejected. Ranges and arrays are read with
		/// operandDataTypeIsValue false, while a single number or text value is read with it true.
		/// </summary>
		VariantValue TryAddHolidays(VariantValue value, WorkbookDataContext context, int startSerialNumber, int endSerialNumber, List<double> holidays, int[] weekdays) {
			VariantValue result = new VariantValue();
			if (value.IsError)
				return value;
			if (value.IsBoolean)
				return VariantValue.ErrorInvalidValueInFunction;
			if (value.IsCellRange)
				result = AddHolidaysFromCellRange(value.CellRangeValue, context, startSerialNumber, endSerialNumber, holidays, weekdays, false);
			if (value.IsArray)
				result = AddHolidaysFromArray(value.ArrayValue, context, startSerialNumber, endSerialNumber, holidays, weekdays, false);
			if (value.IsNumeric || value.IsInlineText || value.IsSharedString)
				result = AddHolidaysFromValue(value, context, startSerialNumber, endSerialNumber, holidays, weekdays, true);
			if (result.IsError)
				return result;
			return VariantValue.Empty;
		}
		VariantValue AddHolidaysFromCellRange(CellRangeBase range, WorkbookDataContext context, int startSerialNumber, int endSerialNumber, List<double> holidays, int[] weekdays, bool operandDataTypeIsValue) {
			// Union ranges are not accepted as a holiday list.
			if (range.RangeType == CellRangeType.UnionRange)
				return VariantValue.ErrorInvalidValueInFunction;
			if (range.CellCount != 0) {
				IEnumerator<VariantValue> existingValuesEnumerator = range.GetExistingValuesEnumerator();
				while (existingValuesEnumerator.MoveNext()) {
					VariantValue rangeValue = existingValuesEnumerator.Current;
					// Empty cells are skipped, so blanks never turn into holiday dates.
					if (rangeValue.IsEmpty) continue;
					VariantValue result = AddHolidaysFromValue(rangeValue, context, startSerialNumber, endSerialNumber, holidays, weekdays, operandDataTypeIsValue);
					if (result.IsError)
						return result;
				}
			}
			return VariantValue.Empty;
		}
		VariantValue AddHolidaysFromArray(IVariantArray array, WorkbookDataContext context, int startSerialNumber, int endSerialNumber, List<double> holidays, int[] weekdays, bool operandDataTypeIsValue) {
			for (int i = 0; i < array.Count; i++) {
				VariantValue result = AddHolidaysFromValue(array[i], context, startSerialNumber, endSerialNumber, holidays, weekdays, operandDataTypeIsValue);
				if (result.IsError)
					return result;
			}
			return VariantValue.Empty;
		}
		VariantValue AddHolidaysFromValue(VariantValue value, WorkbookDataContext context, int startSerialNumber, int endSerialNumber, List<double> holidays, int[] weekdays, bool operandDataTypeIsValue) {
			// The first value that fails conversion aborts the whole holiday scan with its error.
			VariantValue serialNumberResult = ToSerialNumber(value, context);
			if (serialNumberResult.IsError)
				return serialNumberResult;
			int serialNumber = (int)serialNumberResult.NumericValue;
			// A date is recorded only if it is not a special case, is a workday inside the range,
			// and is not already listed, so a repeated holiday is subtracted once.
			if (!IsSpecialCase(serialNumber, weekdays, operandDataTypeIsValue, context) &&  IsWorkday(serialNumber, startSerialNumber, endSerialNumber, context, weekdays) && !holidays.Contains(serialNumber))
				holidays.Add(serialNumber);
			return VariantValue.Empty;
		}
		/// <summary>
		/// Applies only to scalar holiday arguments. It is true when the date is a Saturday and
		/// mask slot 5 is 0, or a Sunday and mask slot 6 is 0, and such a holiday is then not
		/// recorded.
		/// </summary>
		bool IsSpecialCase(int serialNumber, int[] weekdays, bool operandDataTypeIsValue, WorkbookDataContext context) {
			DayOfWeek day = context.FromDateTimeSerialForDayOfWeek(serialNumber).DayOfWeek;
			bool isSumturday = day == DayOfWeek.Saturday && weekdays[5] == 0;
			bool isSunday = day == DayOfWeek.Sunday && weekdays[6] == 0;
			return (isSumturday || isSunday) && operandDataTypeIsValue;
		}
		static FunctionParameterCollection PrepareParameters() {
			FunctionParameterCollection result = new FunctionParameterCollection();
			// The two date parameters are required and take a reference or a value.
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value));
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value));
			// The optional weekend parameter is value-only.
			result.Add(new FunctionParameter(OperandDataType.Value, FunctionParameterOption.NonRequired));
			// The optional holidays parameter may also be an array constant.
			result.Add(new FunctionParameter(OperandDataType.Reference | OperandDataType.Value | OperandDataType.Array, FunctionParameterOption.NonRequired));
			return result;
		}
	}
}
