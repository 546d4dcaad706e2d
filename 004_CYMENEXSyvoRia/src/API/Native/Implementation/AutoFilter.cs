/*
 * Wraps spreadsheet model objects behind the public spreadsheet interfaces for conditional
 * formatting values, filter criteria and color filters. Each wrapper keeps a reference to its
 * model object and computes the answer on every property read. The filter and color wrappers call
 * CheckValid first. NativeFilterCriteria turns model date groupings and filter values into API
 * values, giving each filter value the workbook's data context. NativeColorFilter uses
 * IsColorFilter and FilterByCellFill to choose between fill and font color, and returns
 * Color.Empty or null for the one that does not apply.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using CYMENEX.SyvoRia.Model;
using CYMENEX.Spreadsheet;
using FilterCriteria = CYMENEX.Spreadsheet.FilterCriteria;
using DateGrouping = CYMENEX.Spreadsheet.DateGrouping;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeConditionalFormattingValue
	class NativeConditionalFormattingValue : ConditionalFormattingValue {
		readonly ConditionalFormattingValueType valueType;
		readonly string value;
		public NativeConditionalFormattingValue(ConditionalFormattingValueType valueType, string value) {
			this.valueType = valueType;
			this.value = value;
		}
		public NativeConditionalFormattingValue(ConditionalFormattingValueObjectType modelValueType, string value) {
			this.value = value;
			this.valueType = ConvertValueType(modelValueType);
		}
		/// <summary>
		/// Max and Min both become MinMax, and AutoMin and AutoMax both become Auto, so the API
		/// cannot tell the two ends apart. Any kind not listed becomes Unknown.
		/// </summary>
		static ConditionalFormattingValueType ConvertValueType(ConditionalFormattingValueObjectType valueObjectType) {
			switch (valueObjectType) {
				case ConditionalFormattingValueObjectType.Formula: return ConditionalFormattingValueType.Formula;
				case ConditionalFormattingValueObjectType.Num: return ConditionalFormattingValueType.Number;
				case ConditionalFormattingValueObjectType.Percent: return ConditionalFormattingValueType.Percent;
				case ConditionalFormattingValueObjectType.Percentile: return ConditionalFormattingValueType.Percentile;
				case ConditionalFormattingValueObjectType.Max:
				case ConditionalFormattingValueObjectType.Min:
					return ConditionalFormattingValueType.MinMax;
				case ConditionalFormattingValueObjectType.AutoMin:
				case ConditionalFormattingValueObjectType.AutoMax:
					return ConditionalFormattingValueType.Auto;
				default: return ConditionalFormattingValueType.Unknown;
			}
		}
		protected NativeConditionalFormattingValue() {
		}
		public ConditionalFormattingValueType ValueType { get { return valueType; } }
		/// <summary>
		/// For MinMax and Auto kinds this returns string.Empty whatever was stored. For example, a
		/// model Max with value "10" gives ValueType MinMax and an empty Value.
		/// </summary>
		public string Value { get { return ValueType == ConditionalFormattingValueType.MinMax || ValueType == ConditionalFormattingValueType.Auto ? string.Empty : value; } }
	}
	#endregion
	#region NativeFilterCriteria
	class NativeFilterCriteria : NativeObjectBase, FilterCriteria {
		readonly SyvoRia.Model.FilterCriteria modelFilterCriteria;
		public NativeFilterCriteria(SyvoRia.Model.FilterCriteria modelFilterCriteria) {
			this.modelFilterCriteria = modelFilterCriteria;
		}
		public IList<DateGrouping> DateGroupings {
			get {
				CheckValid();
				// Each read builds a new list, so adding to or removing from the returned list
				// does not change the model's collection.
				return CreateDateGroupings(modelFilterCriteria.DateGroupings);
			}
		}
		public FilterValue Filters {
			get {
				CheckValid();
				return CreateFilters(modelFilterCriteria.Filters);
			}
		}
		public bool FilterByBlanks {
			get {
				CheckValid();
				return modelFilterCriteria.FilterByBlank;
			}
		}
		List<DateGrouping> CreateDateGroupings(SyvoRia.Model.DateGroupingCollection modelDateGroupings) {
			List<DateGrouping> result = new List<DateGrouping>();
			int count = modelDateGroupings.Count;
			for (int i = 0; i < count; i++)
				result.Add(CreateDateGrouping(modelDateGroupings[i]));
			return result;
		}
		DateGrouping CreateDateGrouping(SyvoRia.Model.DateGrouping modelDateGrouping) {
			DateTime dateTime = modelDateGrouping.CreateDateTime();
			// The grouping type is converted by a numeric cast, so the two enums are matched by
			// their underlying values, not by name.
			return new DateGrouping(dateTime, (DateTimeGroupingType)modelDateGrouping.DateTimeGrouping);
		}
		FilterValue CreateFilters(SyvoRia.Model.FilterCollection filters) {
			int count = filters.Count;
			// An empty filter collection returns null rather than an empty array, so callers must
			// check for null.
			if (count == 0)
				return null;
			CellValue[] result = new CellValue[count];
			WorkbookDataContext context = modelFilterCriteria.Workbook.DataContext;
			for (int i = 0; i < count; i++) {
				CellValue value = (CellValue)filters[i];
				// Each value gets the workbook's data context before it is returned.
				value.ModelDataContext = context;
				result[i] = value;
			}
			return result;
		}
	}
	#endregion
	#region NativeColorFilter
	class NativeColorFilter : NativeObjectBase, ColorFilter {
		readonly AutoFilterColumn modelFilterColumn;
		public NativeColorFilter(AutoFilterColumn modelFilterColumn) {
			this.modelFilterColumn = modelFilterColumn;
		}
		public ColorFilterType ColorFilterType { get { CheckValid(); return GetColorFilterType(); } }
		public Color FontColor { get { CheckValid(); return GetFontColor(); } }
		/// <summary>
		/// A fill color exists only for a color filter that filters by cell fill. For a font color
		/// filter or no color filter, this returns Color.Empty.
		/// </summary>
		public Color FillColor {get { CheckValid(); return modelFilterColumn.IsColorFilter && modelFilterColumn.FilterByCellFill ? GetFillColor() : Color.Empty; } }
		/// <summary>
		/// Returns null in the same cases in which FillColor returns Color.Empty.
		/// </summary>
		public Fill Fill {get { CheckValid(); return modelFilterColumn.IsColorFilter && modelFilterColumn.FilterByCellFill ? new NativeFilterFill(modelFilterColumn.FormatInfo, modelFilterColumn.DocumentModel)  : null; } }
		/// <summary>
		/// A color filter that does not filter by fill is treated as a font color filter. Anything
		/// other than a color filter gives None.
		/// </summary>
		ColorFilterType GetColorFilterType() {
			if(modelFilterColumn.IsColorFilter) {
				if(modelFilterColumn.FilterByCellFill)
					return ColorFilterType.FillFilter;
				else
					return ColorFilterType.FontColorFilter;
			}
			else
				return ColorFilterType.None;
		}
		Color GetFontColor() {
			// This is the reverse of the fill check: the font color applies only to a color filter
			// that does not filter by cell fill.
			return modelFilterColumn.IsColorFilter && !modelFilterColumn.FilterByCellFill ? modelFilterColumn.GetFontColor() : Color.Empty;
		}
		Color GetFillColor() {
			return modelFilterColumn.IsColorFilter && modelFilterColumn.FilterByCellFill ? modelFilterColumn.GetFillColor() : Color.Empty;
		}
	}
	#endregion
}
