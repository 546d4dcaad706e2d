/*
 * Keeps a timeline's link to a date field of one or more pivot tables and mirrors pivot-side
 * filter changes into its TimelineState, selection range and TimelinePivotFilter. Pivot events
 * arrive through the internal On... methods. Most of these first check that the pivot table is
 * linked, and the filter handlers also check that its cache is State.PivotCache and that the field
 * name matches FieldName ignoring case. Changes to the filter, the selection dates and the name
 * are applied through items added to the workbook history. TimelineRange uses -1 for both dates as
 * its unset value.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class TimelineCache : CYMENEX.SyvoRia.Utils.ISpreadsheetNamedObject, CYMENEX.Office.ISupportsCopyFrom<TimelineCache> {
		NameChangedEventHandler onNameChanged;

		public TimelineCache(string name, string sourceName, ReferencedPivotTableCollection pivotTables) {
			Name = name;
			FieldName = sourceName;
			PivotTables = pivotTables;
		}

		public string Name { get; private set; }
		public string FieldName { get; }
		public ReferencedPivotTableCollection PivotTables { get; }
		public TimelineState State { get; set; }
		public TimelinePivotFilter Filter { get; set; }

		public event NameChangedEventHandler NameChanged { add { onNameChanged += value; } remove { onNameChanged -= value; } }
		protected internal void RaiseNameChanged(string name, string oldName) {
			if (onNameChanged != null) {
				NameChangedEventArgs args = new NameChangedEventArgs(name, oldName);
				onNameChanged(this, args);
			}
		}
		/// <summary>
		/// True when at most one table is linked or the given table is not linked. With two linked
		/// tables that include this one, the result is false.
		/// </summary>
		internal bool CanChangePivotCache(PivotTable pivotTable) {
			return PivotTables.Count <= 1 || !PivotTables.Contains(pivotTable);
		}
		internal void OnPivotCacheChanged(PivotCache oldCache, PivotCache newCache) {
			State.OnPivotCacheChanged(oldCache, newCache);
		}
		internal void OnUpdateDynamicFilter(PivotTable pivotTable, int fieldIndex, AutoFilterColumn dynamicFilter) {
			if (!PivotTables.Contains(pivotTable))
				return;
			PivotCache cache = pivotTable.Cache;
			string name = cache.CacheFields[fieldIndex].Name;
			// Only a dynamic filter on this timeline's field in its own cache moves the selection,
			// to the filter's dynamic min and max.
			if (cache != State.PivotCache || !FieldName.CompareInvariantCultureIgnoreCase(name).Equals(0) || !dynamicFilter.IsDynamicFilter)
				return;
			State.Selection.SetRange(State.Workbook, dynamicFilter.DynamicMinValue, dynamicFilter.DynamicMaxValue);
		}
		internal void OnPivotFilterChanged(PivotTable pivotTable, int fieldIndex, PivotFilterType newType, PivotFilter pivotFilter) {
			if (!PivotTables.Contains(pivotTable))
				return;
			PivotCache cache = pivotTable.Cache;
			string name = cache.CacheFields[fieldIndex].Name;
			// An unchanged filter type is ignored, so repeating the same filter adds no history.
			if (cache != State.PivotCache || State.FilterType == newType || !FieldName.CompareInvariantCultureIgnoreCase(name).Equals(0))
				return;
			State.SetFilterType(newType);
			SetSelection(newType, pivotFilter);
			// Unknown, DateEqual and DateBetween keep no filter record, so Filter is cleared for
			// them. Other types copy the pivot filter's details, with a missing UseWholeDay read
			// as false.
			TimelinePivotFilter filter = RequirePivotFilter(newType)
				? new TimelinePivotFilter {
					Description = pivotFilter.Description,
					FieldIndex = fieldIndex,
					AutoFilter = pivotFilter.AutoFilter,
					Name = pivotFilter.Name,
					FilterId = pivotFilter.PivotFilterId,
					UseWholeDay = pivotFilter.AutoFilter.UseWholeDay.GetValueOrDefault()
				}
				: null;
			SetFilter(filter);
		}

		internal void OnPivotFieldFiltersClear(PivotTable pivotTable, int fieldIndex, PivotFilterClearType clearType, IErrorHandler errorHandler) {
			if (!ClearTimelineFilters(pivotTable))
				return;
			// The timeline's own filter is already cleared at this point. Each linked table, the
			// caller included, then has its filters on the same field index cleared, but only if
			// it has one.
			foreach (PivotTable related in PivotTables) {
				PivotFilter pivotFilter = related.Filters.FirstOrDefault(x => x.FieldIndex == fieldIndex);
				if (pivotFilter != null)
					related.ClearFieldFilters(fieldIndex, clearType, errorHandler);
			}
		}
		internal void OnPivotFiltersClear(PivotTable pivotTable, bool shouldUnHideItems, IErrorHandler errorHandler) {
			if (!ClearTimelineFilters(pivotTable))
				return;
			foreach (PivotTable related in PivotTables)
				related.ClearFilters(shouldUnHideItems, errorHandler);
		}
		internal void OnPivotCacheRefreshed(PivotTable pivotTable) {
			// Acts only when the given table is the sole linked one, and the result of the cache
			// overload is discarded here.
			if (PivotTables.Count == 1 && PivotTables[0] == pivotTable)
				OnPivotCacheRefreshed(pivotTable.Cache);
		}
		internal bool OnPivotCacheRefreshed(PivotCache cache) {
			return State.OnPivotCacheRefreshed(FieldName, cache);
		}
		/// <summary>
		/// Returns whether any linked table remains after removal. An already empty collection
		/// returns true without a removal.
		/// </summary>
		internal bool OnPivotTableRemoved(PivotTable pivotTable) {
			if (PivotTables.Count == 0)
				return true;
			PivotTables.Remove(pivotTable);
			return PivotTables.Count > 0;
		}
		internal bool OnDefinedNameRemoved(DefinedName name) {
			// False when the removed name matches this cache's name ignoring case.
			return !CurrentDefinedName(name.Name);
		}
		internal void OnDefinedNameRenamed(DefinedName name, string oldName) {
			if (CurrentDefinedName(oldName))
				HistoryHelper.SetValue(name.Workbook, oldName, name.Name, SetNameCore);
		}

		bool ClearTimelineFilters(PivotTable pivotTable) {
			if (!PivotTables.Contains(pivotTable))
				return false;
			State.SetFilterType(PivotFilterType.Unknown);
			SetFilter(null);
			return true;
		}
		void SetSelection(PivotFilterType newType, PivotFilter pivotFilter) {
			if (newType != PivotFilterType.DateBetween)
				return;
			// A DateBetween filter is expected to have exactly two custom filters on its first
			// column, lower bound first. The asserts check this only in debug builds.
			CustomFilterCollection collection = pivotFilter.AutoFilter.FilterColumns[0].CustomFilters;
			Debug.Assert(collection != null);
			Debug.Assert(collection.Count == 2);
			double min = collection[0].NumericValue.NumericValue;
			double max = collection[1].NumericValue.NumericValue;
			Debug.Assert(min <= max);
			State.Selection.SetRange(State.Workbook, min, max);
		}
		bool RequirePivotFilter(PivotFilterType type) {
			switch (type) {
				case PivotFilterType.Unknown:
				case PivotFilterType.DateEqual:
				case PivotFilterType.DateBetween:
					return false;
			}
			return true;
		}
		bool CurrentDefinedName(string name) {
			return Name.CompareInvariantCultureIgnoreCase(name).Equals(0);
		}
		#region History
		void SetNameCore(string value) {
			string oldName = Name;
			Name = value;
			RaiseNameChanged(Name, oldName);
		}
		void SetFilter(TimelinePivotFilter filter) {
			// Compares references, since TimelinePivotFilter does not override Equals, so a
			// freshly built filter counts as a change.
			if (Filter != filter) {
				TimelineFilterHistoryItem item = new TimelineFilterHistoryItem(this, filter);
				State.Workbook.History.Add(item);
				item.Execute();
			}
		}
		#endregion
		#region ISupportsCopyFrom<TimelineCache> Members

		public void CopyFrom(TimelineCache value) {
			// Copies only State and Filter, as shared references, while Name, FieldName and
			// PivotTables stay unchanged.
			State = value.State;
			Filter = value.Filter;
		}
		#endregion
	}

	public class TimelineRange {
		/// <summary>
		/// The -1.0 start and end defaults mark a range that was never set.
		/// </summary>
		public bool IsDefault { get { return StartDate == -1.0 && EndDate == -1.0; } }
		public double StartDate { get; set; } = -1.0;
		public double EndDate { get; set; } = -1.0;
		internal void SetRange(DocumentModel workbook, double minValue, double maxValue) {
			// If either date differs, two history items are added, one per date, even when one of
			// the two is unchanged.
			if (StartDate != minValue || EndDate != maxValue) {
				ActionDoubleHistoryItem item = new ActionDoubleHistoryItem(workbook, StartDate, minValue, SetStartDateCore);
				workbook.History.Add(item);
				item.Execute();
				item = new ActionDoubleHistoryItem(workbook, EndDate, maxValue, SetEndDateCore);
				workbook.History.Add(item);
				item.Execute();
			}
		}
		private void SetStartDateCore(double minValue) {
			StartDate = minValue;
		}
		private void SetEndDateCore(double maxValue) {
			EndDate = maxValue;
		}

		/// <summary>
		/// Hashes the same two fields that Equals compares, so equal ranges get equal hash codes.
		/// </summary>
		public override int GetHashCode() {
			return HashCodeHelper.Combine(StartDate.GetHashCode(), EndDate.GetHashCode());
		}
		public override bool Equals(object obj) {
			TimelineRange value = obj as TimelineRange;
			if (value == null)
				return false;
			return StartDate == value.StartDate && EndDate == value.EndDate;
		}
	}
	public class TimelinePivotFilter {
		public PivotAutoFilter AutoFilter { get; set; }
		public bool UseWholeDay { get; set; }
		public int FieldIndex { get; set; }
		public int FilterId { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
	}
}
