/*
 * Holds the state of a dialog that groups a pivot table field either by numeric ranges or by date
 * and time units, with optional start and end bounds, an interval and a day count. Each property
 * raises change notifications when its value changes. Date bounds are shown as text by formatting
 * spreadsheet serial numbers with the pivot table's number formats, and are read back through the
 * workbook context's date parser. Selected unit names are mapped back to flag values through a
 * localized lookup table. Validation and applying the changes are handed to a grouping command
 * created from the control.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.Forms
{
	#region PivotTableGroupFieldViewModel

	public class PivotTableGroupFieldViewModel : ViewModelBase
	{
		readonly ISpreadsheetControl control;
		bool isGroupByDate = false;
		bool startingAt = false;
		bool endingAt = false;
		double startValue = 0;
		double endValue = 0;
		string startDateValue;
		string endDateValue;
		double intervalValue = 0;
		PivotCacheGroupValuesBy groupBy = PivotCacheGroupValuesBy.NumericRanges;
		/// <summary>
		/// Built once per instance. It maps each time unit to its localized display name, and the
		/// string/enum lookups and GroupByValues all read from it.
		/// </summary>
		readonly Dictionary<PivotCacheGroupValuesBy, string> groupByTable = PopulateGroupByTable();
		int numberOfDays = 1;
		bool numberOfDaysEnabled;
		bool isAnyTimeTypeSelected = false;
		/// <summary>
		/// Number format ids looked up in the document's number format cache: dateNumFmt formats
		/// the date part and timeNumFmt the time part.
		/// </summary>
		readonly int dateNumFmt = 14;
		readonly int timeNumFmt = 21;

		public PivotTableGroupFieldViewModel(ISpreadsheetControl control)
		{
			this.control = control;
		}
		public PivotTable PivotTable { get; set; }
		public int FieldIndex { get; set; }
		public WorkbookDataContext Context { get { return control.InnerControl.DocumentModel.DataContext; } }
		public bool IsGroupByDate
		{
			get { return isGroupByDate; }
			set
			{
				// Setters return early on an unchanged value, so a notification is raised only on
				// a real change.
				if (IsGroupByDate == value)
					return;
				isGroupByDate = value;
				OnPropertyChanged("IsGroupByDate");
				// IsGroupByNumericRanges is derived from IsGroupByDate, so it must be re-announced
				// here as well.
				OnPropertyChanged("IsGroupByNumericRanges");
			}
		}
		public bool IsGroupByNumericRanges { get { return !IsGroupByDate; } }
		public bool StartingAt
		{
			get { return startingAt; }
			set
			{
				if (StartingAt == value)
					return;
				startingAt = value;
				OnPropertyChanged("StartingAt");
			}
		}
		public bool EndingAt
		{
			get { return endingAt; }
			set
			{
				if (EndingAt == value)
					return;
				endingAt = value;
				OnPropertyChanged("EndingAt");
			}
		}
		public double DefaultMinValue { get; set; }
		public double DefaultMaxValue { get; set; }

		#region NumericRanges
		public double StartValue
		{
			get { return startValue; }
			set
			{
				if (StartValue == value)
					return;
				startValue = value;
				OnPropertyChanged("StartValue");
				// Also announces StartDateValue so that views bound to the date text re-read it.
				OnPropertyChanged("StartDateValue");
			}
		}
		public double EndValue
		{
			get { return endValue; }
			set
			{
				if (EndValue == value)
					return;
				endValue = value;
				OnPropertyChanged("EndValue");
				OnPropertyChanged("EndDateValue");
			}
		}
		#endregion
		#region DateRanges
		public string StartDateValue
		{
			get { return startDateValue; }
			set
			{
				if (StartDateValue == value)
					return;
				startDateValue = value;
				OnPropertyChanged("StartDateValue");
			}
		}
		public string EndDateValue
		{
			get { return endDateValue; }
			set
			{
				if (EndDateValue == value)
					return;
				endDateValue = value;
				OnPropertyChanged("EndDateValue");
			}
		}
		#endregion
		public double IntervalValue
		{
			get { return intervalValue; }
			set
			{
				if (IntervalValue == value)
					return;
				intervalValue = value;
				OnPropertyChanged("IntervalValue");
			}
		}
		public Dictionary<PivotCacheGroupValuesBy, string> GroupByTable { get { return groupByTable; } }
		/// <summary>
		/// Builds a new list on each call, in the dictionary's enumeration order.
		/// </summary>
		public List<string> GroupByValues { get { return new List<string>(groupByTable.Values); } }
		public PivotCacheGroupValuesBy GroupBy
		{
			get { return groupBy; }
			set
			{
				if (GroupBy == value)
					return;
				groupBy = value;
				OnPropertyChanged("DefaultValue");
			}
		}
		public string GetGroupByStringValueByEnum(PivotCacheGroupValuesBy value)
		{
			return groupByTable[value];
		}
		/// <summary>
		/// Linear search by display text over all keys; a string that matches no entry reaches
		/// ThrowInternalException.
		/// </summary>
		public PivotCacheGroupValuesBy GetGroupByEnumValueByString(string value)
		{
			foreach(PivotCacheGroupValuesBy t in groupByTable.Keys)
				if(groupByTable[t] == value)
					return t;
			Office.Utils.Exceptions.ThrowInternalException();
			return PivotCacheGroupValuesBy.NumericRanges;
		}
		public int NumberOfDays
		{
			get { return numberOfDays; }
			set
			{
				if (NumberOfDays == value)
					return;
				numberOfDays = value;
				OnPropertyChanged("NumberOfDays");
			}
		}
		public bool NumberOfDaysEnabled
		{
			get { return numberOfDaysEnabled; }
			set
			{
				if (NumberOfDaysEnabled == value)
					return;
				numberOfDaysEnabled = value;
				OnPropertyChanged("NumberOfDaysEnabled");
			}
		}
		public bool IsAnyTimeTypeSelected
		{
			get { return isAnyTimeTypeSelected; }
			set
			{
				if (IsAnyTimeTypeSelected == value)
					return;
				isAnyTimeTypeSelected = value;
				OnPropertyChanged("IsAnyTimeTypeSelected");
			}
		}

		static Dictionary<PivotCacheGroupValuesBy, string> PopulateGroupByTable()
		{
			Dictionary<PivotCacheGroupValuesBy, string> result = new Dictionary<PivotCacheGroupValuesBy, string>();
			result.Add(PivotCacheGroupValuesBy.Seconds, SyvoRiaLocalizer.GetString(SyvoRiaStringId.PivotTableGroupFieldForm_Seconds));
			result.Add(PivotCacheGroupValuesBy.Minutes, SyvoRiaLocalizer.GetString(SyvoRiaStringId.PivotTableGroupFieldForm_Minutes));
			result.Add(PivotCacheGroupValuesBy.Hours, SyvoRiaLocalizer.GetString(SyvoRiaStringId.PivotTableGroupFieldForm_Hours));
			result.Add(PivotCacheGroupValuesBy.Days, SyvoRiaLocalizer.GetString(SyvoRiaStringId.PivotTableGroupFieldForm_Days));
			result.Add(PivotCacheGroupValuesBy.Months, SyvoRiaLocalizer.GetString(SyvoRiaStringId.PivotTableGroupFieldForm_Months));
			result.Add(PivotCacheGroupValuesBy.Quarters, SyvoRiaLocalizer.GetString(SyvoRiaStringId.PivotTableGroupFieldForm_Quarters));
			result.Add(PivotCacheGroupValuesBy.Years, SyvoRiaLocalizer.GetString(SyvoRiaStringId.PivotTableGroupFieldForm_Years));
			return result;
		}
		public void UpdateGroupByBeforeApplyChanges(List<string> selectedTimeTypes)
		{
			// Starts from NumericRanges and ORs in the flag of each selected unit name, so
			// selecting Months and Years gives NumericRanges | Months | Years. An empty list
			// leaves NumericRanges, and an unknown name throws.
			GroupBy = PivotCacheGroupValuesBy.NumericRanges;
			foreach(string t in selectedTimeTypes)
				GroupBy |= GetGroupByEnumValueByString(t);
		}
		#region ConvertDateTime
		/// <summary>
		/// Picks the format from the serial value. Values in [0, 1) are time only, so 0.5 uses
		/// timeNumFmt. A whole number such as 45000 uses dateNumFmt alone. A value such as 45000.25
		/// gives the date text, a space, then the time text.
		/// </summary>
		public string ParseDateTimeDoubleValue(double doubleValue)
		{
			if(doubleValue>=0 && doubleValue<1)
				return GetTextInNumberFormat(doubleValue, timeNumFmt);
			else
				return Math.Floor(doubleValue) == doubleValue ? GetTextInNumberFormat(doubleValue, dateNumFmt) :
							 GetTextInNumberFormat(doubleValue, dateNumFmt) + " " + GetTextInNumberFormat(doubleValue, timeNumFmt);
		}
		/// <summary>
		/// Returns the serial number when the text parses to a numeric date/time value, and -1
		/// otherwise; callers must treat -1 as a parse failure.
		/// </summary>
		public double ParseDateTimeStringValue(string stringValue)
		{
			FormattedVariantValue fValue = Context.TryConvertStringToDateTimeValue(stringValue, false);
			if (!fValue.IsEmpty && fValue.Value.IsNumeric) {
				return fValue.Value.NumericValue;
			}
			return -1;
		}
		#endregion
		string GetTextInNumberFormat(double value, int numFmtId)
		{
			// Needs PivotTable to be set, because the cache and the data context both come from
			// its document model.
			NumberFormat numberFormat = PivotTable.DocumentModel.Cache.NumberFormatCache[numFmtId];
			return numberFormat.Format(value, PivotTable.DocumentModel.DataContext).Text;
		}

		#region Commands

		/// <summary>
		/// Uses the command registered on the control when it is a PivotTableGroupFieldCommand, and
		/// otherwise builds one directly, so a command is always returned.
		/// </summary>
		PivotTableGroupFieldCommand CreateCommand()
		{
			PivotTableGroupFieldCommand command = control.CreateCommand(SpreadsheetCommandId.PivotTableGroupField) as PivotTableGroupFieldCommand;
			if(command == null)
				command = new PivotTableGroupFieldCommand(control);
			return command;
		}

		#endregion

		#region Public API
		/// <summary>
		/// Validate and ApplyChanges each create a fresh command and pass it this whole view model
		/// as the input.
		/// </summary>
		public bool Validate()
		{
			return CreateCommand().Validate(this);
		}
		public void ApplyChanges()
		{
			CreateCommand().ApplyChanges(this);
		}
		#endregion
	}

	#endregion
}
