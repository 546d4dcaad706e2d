/*
 * Computes and checks range-based grouping of pivot cache fields, both numeric ranges and date or
 * time parts, and builds the text labels of the resulting groups. CanGroup and its bool and
 * error-handler variants decide whether a field may be grouped. GetGroupValues then reads a
 * field's range settings and sends numeric grouping to GetNumericValues and date grouping to
 * GetDateValues. Labels are produced lazily, and the optional "<" and ">" edge labels are added
 * around the inner ranges.
 */
using CYMENEX.SyvoRia.Localization;
using CYMENEX.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CYMENEX.SyvoRia.Model {
	public static class PivotCacheGroupItemsCalculator {
		/// <summary>
		/// Returns a power of ten near a third of the value span: min 0 and max 100 give 100/3 =
		/// 33.3, log10 1.52, floor 1, so 10. Equal min and max are widened to a span of 1, which
		/// gives 0.1 and avoids taking the log of zero.
		/// </summary>
		public static double GetDefaultInterval(IPivotCacheField baseField) {
			double minValue = baseField.SharedItems.MinValue;
			double maxValue = baseField.SharedItems.MaxValue;
			if (minValue == maxValue)
				maxValue++;
			return Math.Pow(10.0, Math.Floor(Math.Log10((maxValue - minValue) / 3)));
		}
		/// <summary>
		/// Single-day grouping (interval 1) is not interval-based, so it uses the fixed day list in
		/// GetDays.
		/// </summary>
		public static bool IntervalBased(PivotCacheGroupValuesBy groupBy, double interval) {
			return groupBy == PivotCacheGroupValuesBy.NumericRanges ||
				(groupBy == PivotCacheGroupValuesBy.Days && interval != 1.0) ||
				groupBy == PivotCacheGroupValuesBy.Years;
		}
		public static bool CanGroupByNumericRanges(IPivotCacheField baseField) {
			// The field qualifies only when masking its shared-item flags with 265 leaves exactly
			// 8.
			return ((int)baseField.SharedItems.Flags & 265) == 8;
		}
		public static bool CanGroupByDate(IPivotCacheField baseField) {
			// Masking the flags with 129 must leave exactly 1.
			return ((int)baseField.SharedItems.Flags & 129) == 1;
		}
		/// <summary>
		/// Checks run in order: the field's own state, then whether its values suit the requested
		/// kind, then the resulting item count. The first failure is returned.
		/// </summary>
		public static ModelErrorType CanGroup(IPivotCacheField baseField, PivotCacheGroupValuesBy groupBy, double startValue, double endValue, double interval) {
			ModelErrorType error = CanGroup(baseField);
			if (error != ModelErrorType.None)
				return error;
			if(groupBy == PivotCacheGroupValuesBy.NumericRanges) {
				if (!CanGroupByNumericRanges(baseField))
					return ModelErrorType.PivotFieldCantBeGrouped;
			}else {
				if (!CanGroupByDate(baseField))
					return ModelErrorType.PivotFieldCantBeGrouped;
			}
			if (!CheckItemCount(groupBy, startValue, endValue, interval))
				return ModelErrorType.PivotFieldHasTooMuchItems;
			return ModelErrorType.None;
		}
		/// <summary>
		/// Counts the inner ranges plus the two edge items. Start 0, end 100 and interval 10 give
		/// 12, checked against a cap of 1048576. Any other grouping always passes.
		/// </summary>
		static bool CheckItemCount(PivotCacheGroupValuesBy groupBy, double startValue, double endValue, double interval) {
			const double itemMaxCount = 1048576;
			double count = 1;
			if (groupBy == PivotCacheGroupValuesBy.NumericRanges || (groupBy == PivotCacheGroupValuesBy.Days && interval > 1)) {
				count = (endValue - startValue) / interval + 2;
				if (count > itemMaxCount)
					return false;
			}
			return true;
		}
		static ModelErrorType CanGroup(IPivotCacheField baseField) {
			if (baseField.IsCalculated)
				return ModelErrorType.PivotCalculatedFieldCantBeGrouped;
			PivotCacheFieldGroup fieldGroup = baseField.FieldGroup;
			// A field with discrete groups, or one with a parent but no range group of its own,
			// already uses another grouping type.
			if (fieldGroup.DiscreteGroupingProperties.Count > 0 || (fieldGroup.Parent >= 0 && !fieldGroup.RangeGroupingProperties.HasGroup))
				return ModelErrorType.PivotFieldAlreadyHasAnotherGroupingType;
			return ModelErrorType.None;
		}
		/// <summary>
		/// Same rules as the private CanGroup, but answers with a bool and no error code.
		/// </summary>
		public static bool CanGroupForUIGroupFieldCommand(IPivotCacheField baseField) {
			if(baseField.IsCalculated)
				return false;
			PivotCacheFieldGroup fieldGroup = baseField.FieldGroup;
			if (fieldGroup.DiscreteGroupingProperties.Count > 0 || (fieldGroup.Parent >= 0 && !fieldGroup.RangeGroupingProperties.HasGroup))
				return false;
			return true;
		}
		/// <summary>
		/// Reports problems only through the handler and returns true unless the handler answers
		/// Abort. Unlike CanGroup, any existing range group is refused here.
		/// </summary>
		public static bool CanGroupSelection(IPivotCacheField baseField, IErrorHandler errorHandler) {
			if (baseField.IsCalculated)
				return errorHandler.HandleError(new ModelErrorInfo(ModelErrorType.PivotCalculatedFieldCantBeGrouped)) != ErrorHandlingResult.Abort;
			if (baseField.FieldGroup.RangeGroupingProperties.HasGroup)
				return errorHandler.HandleError(new ModelErrorInfo(ModelErrorType.PivotFieldAlreadyHasAnotherGroupingType)) != ErrorHandlingResult.Abort;
			return true;
		}
		/// <summary>
		/// Counts edge values dropped when the group start moves up. Start 25, old start 0,
		/// interval 10 gives ceil(2.5)+1 = 4. Year grouping first turns both date serials into year
		/// numbers, and a lower new start gives 1.
		/// </summary>
		public static int RemoveValuesFromEdgeCount(double startValue, double oldStartValue, double interval, PivotCacheGroupValuesBy groupBy, WorkbookDataContext context) {
			if (startValue == oldStartValue)
				return 0;
			if (groupBy == PivotCacheGroupValuesBy.Years) {
				startValue = context.FromDateTimeSerial(startValue).Year;
				oldStartValue = context.FromDateTimeSerial(oldStartValue).Year;
			}
			if(startValue < oldStartValue)
				return 1;
			return (int)Math.Ceiling((startValue - oldStartValue) / interval) + 1;
		}
		/// <summary>
		/// Returns null when the base field's values don't suit the stored grouping kind. Otherwise
		/// it uses the stored range with both edge labels and the shared items' minimum and blank
		/// flag.
		/// </summary>
		public static IEnumerable<string> GetGroupValues(IPivotCacheField field, IPivotCacheField baseField, DocumentModel documentModel) {
			PivotCacheRangeGroupingProperties rangeGroup = field.FieldGroup.RangeGroupingProperties;
			PivotCacheSharedItemsCollection sharedItems = baseField.SharedItems;
			if (rangeGroup.GroupBy == PivotCacheGroupValuesBy.NumericRanges) {
				if (!CanGroupByNumericRanges(baseField))
					return null;
			}else {
				if (!CanGroupByDate(baseField))
					return null;
			}
			return GetGroupValuesCore(baseField, rangeGroup.GroupBy, rangeGroup.StartValue, rangeGroup.EndValue, rangeGroup.GroupInterval, documentModel, true, true, baseField.SharedItems.MinValue, baseField.SharedItems.ContainsBlank);
		}
		public static IEnumerable<string> GetGroupValuesCore(IPivotCacheField baseField, PivotCacheGroupValuesBy groupBy, double startValue, double endValue, double interval, DocumentModel documentModel, bool includeStartValue, bool includeEndValue, double sharedItemsStartValue, bool sharedItemsContainEmptyValue) {
			if (groupBy == PivotCacheGroupValuesBy.NumericRanges)
				return GetNumericValues(startValue, endValue, interval, documentModel, baseField.SharedItems.ContainsInteger, includeStartValue, includeEndValue);
			return GetDateValues(groupBy, startValue, endValue, interval, documentModel, includeStartValue, includeEndValue, sharedItemsStartValue, sharedItemsContainEmptyValue);
		}
		/// <summary>
		/// With blanks in the data, a start at or below the smallest shared value makes the first
		/// label just the blank text. Otherwise a localized caption joins the "&lt;date" label and
		/// the blank text.
		/// </summary>
		public static string GetFirstDateValue(double startValue, double sharedItemsStartValue, bool sharedItemsContainEmptyValue, DocumentModel documentModel) {
			if (sharedItemsContainEmptyValue) {
				if (startValue <= sharedItemsStartValue)
					return GetBlankString(documentModel);
				return GetFirstDateCore(startValue, documentModel) + " " + SyvoRiaLocalizer.GetString(SyvoRiaStringId.Caption_PivotOrValue) + " " + GetBlankString(documentModel);
			}
			return GetFirstDateCore(startValue, documentModel);
		}
		static string GetBlankString(DocumentModel documentModel) { 
			return VariantValueToText.ToText(VariantValue.Empty, documentModel.DataContext).InlineTextValue;
		}
		static string GetFirstDateCore(double startValue, DocumentModel documentModel) {
			// Edge dates use cached number format 14, and the same format serves both edges.
			NumberFormat format = documentModel.Cache.NumberFormatCache[14];
			return "<" + format.Format(startValue, documentModel.DataContext).Text;
		}
		public static string GetLastDateValue(double endValue, DocumentModel documentModel) {
			NumberFormat format = documentModel.Cache.NumberFormatCache[14];
			return ">" + format.Format(endValue, documentModel.DataContext).Text;
		}
		/// <summary>
		/// Start 0, end 30, interval 10 with integer-only data gives "&lt;0", "0-9", "10-19",
		/// "20-29", "&gt;30". The correction of 1 keeps integer ranges from sharing a bound.
		/// </summary>
		static IEnumerable<string> GetNumericValues(double startValue, double endValue, double interval, DocumentModel documentModel, bool sharedItemsContainsOnlyInteger, bool includeStartValue, bool includeEndValue) {
			System.Globalization.CultureInfo culture = documentModel.DataContext.Culture;
			int startDecimalPlaces = GetNumberOfDecimalPlaces(startValue, culture);
			int intervalDecimalPlaces = GetNumberOfDecimalPlaces(interval, culture);
			int decimalPlaces = Math.Max(startDecimalPlaces, intervalDecimalPlaces);
			double start = startValue;
			double end = start + interval;
			double intervalCorrection = 0;
			if (sharedItemsContainsOnlyInteger && Math.Truncate(startValue) == startValue && Math.Truncate(endValue) == endValue && Math.Truncate(interval) == interval)
				intervalCorrection = 1;
			if (includeStartValue)
				yield return "<" + GetTrimmedResult(start, startDecimalPlaces, culture);
			// Each upper bound is computed from startValue plus interval times i, not by repeated
			// addition, so floating-point error does not build up over many ranges.
			for (int i = 2; end < endValue; i++) {
				yield return GetTrimmedResult(start, decimalPlaces, culture) + "-" + GetTrimmedResult(end - intervalCorrection, decimalPlaces, culture);
				start = end;
				end = startValue + interval * i;
			}
			// The last range is always emitted, even when the first upper bound already reaches
			// endValue.
			yield return GetTrimmedResult(start, decimalPlaces, culture) + "-" + GetTrimmedResult(end - intervalCorrection, decimalPlaces, culture);
			if (includeEndValue)
				yield return ">" + GetTrimmedResult(end, decimalPlaces, culture);
		}
		/// <summary>
		/// Counts the digits after the culture's decimal separator in the default string form, so
		/// 2.5 gives 1 and 3 gives 0.
		/// </summary>
		static int GetNumberOfDecimalPlaces(double number, System.Globalization.CultureInfo culture) {
			string stringResult = number.ToString(culture);
			int separatorIndex = stringResult.IndexOf(culture.NumberFormat.NumberDecimalSeparator);
			if (separatorIndex < 0)
				return 0;
			return stringResult.Length - (separatorIndex + 1);
		}
		static string GetTrimmedResult(double number, int decimalPlaces, System.Globalization.CultureInfo culture) {
			if (decimalPlaces == 0)
				return number.ToString(culture);
			// Formats to a fixed number of decimals, then strips trailing zeros and a dangling
			// separator, so 2.50 becomes "2.5" and 3.00 becomes "3".
			return number.ToString("F" + decimalPlaces.ToString(), culture).TrimEnd('0').TrimEnd(culture.NumberFormat.NumberDecimalSeparator[0]);
		}
		/// <summary>
		/// The start edge may carry the blank text. The end edge is a plain "&gt;date" label.
		/// </summary>
		static IEnumerable<string> GetDateValues(PivotCacheGroupValuesBy groupBy, double startValue, double endValue, double interval, DocumentModel documentModel, bool includeStartValue, bool includeEndValue, double sharedItemsStartValue, bool sharedItemsContainEmptyValue) {
			if (includeStartValue)
				yield return GetFirstDateValue(startValue, sharedItemsStartValue, sharedItemsContainEmptyValue, documentModel);
			foreach (string item in GetDateValuesCore(groupBy, startValue, endValue, interval, documentModel))
				yield return item;
			if(includeEndValue)
				yield return GetLastDateValue(endValue, documentModel);
		}
		static IEnumerable<string> GetDateValuesCore(PivotCacheGroupValuesBy groupBy, double startValue, double endValue, double interval, DocumentModel documentModel) {
			switch (groupBy) {
				case PivotCacheGroupValuesBy.Years:
					return GetYears(startValue, endValue, documentModel);
				case PivotCacheGroupValuesBy.Quarters:
					return GetQuarters(); 
				case PivotCacheGroupValuesBy.Months:
					return GetMonths(documentModel);
				case PivotCacheGroupValuesBy.Days:
					return GetDays(startValue, endValue, interval, documentModel);
				case PivotCacheGroupValuesBy.Hours:
					return GetHours(documentModel);
				case PivotCacheGroupValuesBy.Minutes:
					return GetMinutes(documentModel);
				case PivotCacheGroupValuesBy.Seconds:
					return GetMinutes(documentModel); 
			}
			// Any other grouping kind yields no inner labels.
			return EmptyArray<string>.Instance;
		}
		static IEnumerable<string> GetYears(double startValue, double endValue, DocumentModel documentModel) {
			DateTime startDateTime = documentModel.DataContext.FromDateTimeSerial(startValue);
			DateTime endDateTime = documentModel.DataContext.FromDateTimeSerial(endValue);
			// Years before 1900 are clamped, and every year through the end date's year gets a
			// label.
			int start = Math.Max(1900, startDateTime.Year);
			int end = endDateTime.Year;
			for (int i = start; i <= end; i++)
				yield return i.ToString();
		}
		static IEnumerable<string> GetQuarters() {
			yield return "Qtr1";
			yield return "Qtr2";
			yield return "Qtr3";
			yield return "Qtr4";
		}
		static IEnumerable<string> GetMonths(DocumentModel documentModel) {
			string[] names = documentModel.DataContext.Culture.DateTimeFormat.AbbreviatedMonthNames;
			// AbbreviatedMonthNames has 13 slots. The 13th is empty in 12-month calendars, so it
			// is included only when it has a name.
			int last = string.IsNullOrEmpty(names[12]) ? 12 : 13;
			for (int i = 0; i < last; i++)
				yield return names[i];			
		}
		static IEnumerable<string> GetDays(double startValue, double endValue, double interval, DocumentModel documentModel) {
			if (!IntervalBased(PivotCacheGroupValuesBy.Days, interval)) {
				// Without an interval this gives a fixed 366 labels, formatting serials 1 to 366
				// with cached format 16.
				NumberFormat dateNumberFormat = documentModel.Cache.NumberFormatCache[16];
				for (int i = 1; i <= 366; i++)
					yield return dateNumberFormat.Format((double)i, documentModel.DataContext).Text;
			} else {
				NumberFormat dateNumberFormat = documentModel.Cache.NumberFormatCache[14];
				double start = startValue;
				double end = start + interval;
				// Start 1, end 10, interval 4 gives "1 - 4", "5 - 8" and then the closing "9 -
				// 10", whose upper bound is endValue itself.
				while (end < endValue) {
					yield return dateNumberFormat.Format(start, documentModel.DataContext).Text + " - " + dateNumberFormat.Format(end - 1, documentModel.DataContext).Text;
					start = end;
					end = start + interval;
				}
				yield return dateNumberFormat.Format(start, documentModel.DataContext).Text + " - " + dateNumberFormat.Format(endValue, documentModel.DataContext).Text;
			}
		}
		static IEnumerable<string> GetHours(DocumentModel documentModel) {
			// A culture with no AM designator gets 24-hour labels 0 to 23. Otherwise it gets 12
			// AM, 1 to 11 AM, 12 PM and 1 to 11 PM, 24 labels either way.
			if (string.IsNullOrEmpty(documentModel.DataContext.Culture.DateTimeFormat.AMDesignator)) {
				for (int i = 0; i < 24; i++)
					yield return i.ToString();
			} else {
				yield return "12 AM";
				for (int i = 1; i <= 11; i++)
					yield return i.ToString() + " AM";
				yield return "12 PM";
				for (int i = 1; i <= 11; i++)
					yield return i.ToString() + " PM";
			}
		}
		static IEnumerable<string> GetMinutes(DocumentModel documentModel) {
			string timeSeparator = documentModel.DataContext.Culture.GetTimeSeparator();
			for (int i = 0; i < 60; i++)
				yield return timeSeparator + i.ToString("00");
		}		
	}
}
