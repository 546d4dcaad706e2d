/*
 * Connects a lookup repository item to the list data controller. It passes selection events on to
 * the item, builds filter criteria from the typed prefix and any cascading criteria, applies the
 * item's sort column, and formats cell text. An optional cache is filled by value reads and
 * consulted by FindValueIndex until it is destroyed. The lockListChanged counter is raised while
 * an auto-search or auto-suggest source is being swapped. During that time list-change
 * notifications are dropped and selection changes are cancelled, unless the new source was
 * accepted. Values the source does not have are supplied as unbound columns through the item's
 * not-in-list event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Data;
using CYMENEX.Data.Access;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Helpers;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
namespace CYMENEX.XtraEditors.ListControls {
	public class LookUpListDataAdapter : ListDataAdapter, ILookUpDataFilter {
		readonly RepositoryItemLookUpEdit item;
		internal string filterPrefix;
		/// <summary>
		/// Null outside a data-source swap; during a swap it holds the result of SetDataSourceCore.
		/// </summary>
		bool? dataSourceChanged;
		int lockListChanged;
		DataController.IFindValueIndexCache findValueIndexCache;
		public LookUpListDataAdapter(RepositoryItemLookUpEdit item) {
			this.item = item;
			this.filterPrefix = string.Empty;
		}
		/// <summary>
		/// Null when ValueMember names no column.
		/// </summary>
		Type ValueType { 
			get { 
				var column = Columns[ValueMember];
				if(column == null) return null;
				return column.Type;
			} 
		}
		/// <summary>
		/// The previous notification setting is restored even if SetRowValue throws.
		/// </summary>
		protected internal void SetIsSelected(int recordIndex, DataColumnInfo column, object invertedValue) {
			bool lastAllowNotifications = AllowNotifications;
			try {
				AllowNotifications = false;
				SetRowValue(recordIndex, column, invertedValue);
			}
			finally { AllowNotifications = lastAllowNotifications; }
		}
		/// <summary>
		/// The checks run in order. First, a change is cancelled while a swap is locked, unless the
		/// swap accepted its new source. Next, row int.MinValue is cancelled when the item keeps
		/// its selection. Otherwise the item decides. The base method is called in every case.
		/// </summary>
		protected override bool RaiseSelectionChanging(SelectionChangingEventArgs e) {
			if(lockListChanged > 0 && !IsAutoSearchOnAutoSuggestDataSourceChanging) {
				e.Cancel = true;
				return base.RaiseSelectionChanging(e);
			}
			if(e.ControllerRow == int.MinValue && Item.ShouldKeepSelection) {
				e.Cancel = true;
				return base.RaiseSelectionChanging(e);
			}
			e.Cancel = !Item.RaiseSelectionChanging(e.ControllerRow, e.Action == CollectionChangeAction.Add);
			return base.RaiseSelectionChanging(e);
		}
		protected override void RaiseSelectionChanged(SelectionChangedEventArgs e) {
			base.RaiseSelectionChanged(e);
			Item.RaiseSelectionChanged(e.ControllerRow, e.Action == CollectionChangeAction.Add);
		}
		bool IsAutoSearchOnAutoSuggestDataSourceChanging { get { return dataSourceChanged ?? false; } }
		/// <summary>
		/// The list source is cleared and then set again to the suggestions, so the list is
		/// rebuilt. The lock makes OnListChanged ignore the events this raises, and filterPrefix is
		/// reset so no old prefix filters the new data.
		/// </summary>
		protected internal bool SetAutoSuggestDataSource(ICollection suggestions, string valueMember, string displayMember) {
			lockListChanged++;
			filterPrefix = string.Empty;
			bool result = SetDataSourceCore(suggestions, valueMember, displayMember);
			dataSourceChanged = result;
			SetListSource(null, null, string.Empty);
			SetListSource(null, suggestions, string.Empty);
			lockListChanged--;
			dataSourceChanged = null;
			return result;
		}
		/// <summary>
		/// Follows the same lock, reset and rebind steps as SetAutoSuggestDataSource, with an
		/// arbitrary data source.
		/// </summary>
		protected internal bool SetAutoSearchDataSource(object dataSource, string valueMember, string displayMember) {
			lockListChanged++;
			filterPrefix = string.Empty;
			bool result = SetDataSourceCore(dataSource, valueMember, displayMember);
			dataSourceChanged = result;
			SetListSource(null, null, string.Empty);
			SetListSource(null, dataSource, string.Empty);
			lockListChanged--;
			dataSourceChanged = null;
			return result;
		}
		protected override void OnListChanged(object sender, ListChangedEventArgs e) {
			if(lockListChanged > 0) return;
			base.OnListChanged(sender, e);
		}
		public override int GetListSourceRowIndex(int controllerRow) {
			// int.MinValue is the answer for any invalid controller row.
			if(!IsControllerRowValid(controllerRow)) return int.MinValue;
			return VisibleListSourceRows.GetListSourceRow(controllerRow);
		}
		protected internal void EnsureFindValueIndexCache(object[] values) {
			Type type;
			// For arrays longer than 128, the key type comes from the first element, or from the
			// second when the first is null; shorter or null input uses the ValueMember column
			// type.
			if(values != null && values.Length > 128) {
				type = (values[0] ?? values[1]).GetType(); 
			} else {
				type = ValueType;
			}
			findValueIndexCache = FindValueIndexCache.Create(ValueMember, type, base.FindValueIndex, values != null ? values.Length : ListSourceRowCount);
		}
		protected internal void EnsureFindValueIndexCache(string propertyName, Type valueType) {
			// An explicit valueType wins; otherwise the type of the named column is used, which is
			// null when there is no such column.
			findValueIndexCache = FindValueIndexCache.Create(propertyName, valueType ?? Columns[propertyName]?.Type, base.FindValueIndex, ListSourceRowCount);
		}
		protected internal void DestroyFindValueIndexCache() {
			findValueIndexCache?.Dispose();
			// Setting the field to null sends FindValueIndex back to the base search.
			findValueIndexCache = null;
		}
		public override int FindValueIndex(string fieldName, object value, int indexFrom) {
			// Invalid keys return -1 without any search.
			if(LookupUtils.IsInvalidKeyValue(value)) return -1;
			if(findValueIndexCache != null) return findValueIndexCache.Get(fieldName, value, indexFrom);
			return base.FindValueIndex(fieldName, value, indexFrom);
		}
		public override object GetValueAtIndex(string fieldName, int index) {
			object value = base.GetValueAtIndex(fieldName, index);
			// Each read records the value with its index, so a later FindValueIndex for the same
			// value can be answered from the cache.
			if(findValueIndexCache != null) findValueIndexCache.Put(fieldName, value, index);
			return value;
		}
		public virtual object GetDisplayValueAtIndex(string displayMember, int index) {
			return base.GetValueAtIndex(displayMember, index);
		}
		/// <summary>
		/// Both the row getter and the value getter are resolved once, so each call of the returned
		/// delegate avoids looking up the column again. An empty field name returns the whole row
		/// object, and an unknown name falls back to GetValueAtIndex on every call.
		/// </summary>
		public override Func<int, object> GetValueAtIndexGetter(string fieldName) {
			DataColumnInfo column = Columns[fieldName];
			if(column != null) {
				Func<int, int> listSourceRowGetter = VisibleListSourceRows.UnsafeGetListSourceRowGetter();
				Func<int, object> valueGetter = (Func<int, object>)(object)Helper.GetGetRowValue(column, typeof(object));
				if (findValueIndexCache != null) {return (index) => {
					object value = valueGetter(listSourceRowGetter(index));
					findValueIndexCache.Put(fieldName, value, index);
					return value;
				};
				}
				return (index) => valueGetter(listSourceRowGetter(index));
			}
			if(string.IsNullOrEmpty(fieldName)) {
				Func<int, int> listSourceRowGetter = VisibleListSourceRows.UnsafeGetListSourceRowGetter();
				return (index) => Helper.GetRow(listSourceRowGetter(index));
			}
			return (index) => GetValueAtIndex(fieldName, index);
		}
		/// <summary>
		/// Unlike GetValueAtIndexGetter, this getter never feeds the find-value cache.
		/// </summary>
		public virtual Func<int, object> GetDisplayValueAtIndexGetter(string displayMember) {
			DataColumnInfo column = Columns[displayMember];
			if(column != null) {
				Func<int, int> listSourceRowGetter = VisibleListSourceRows.UnsafeGetListSourceRowGetter();
				Func<int, object> valueGetter = (Func<int, object>)(object)Helper.GetGetRowValue(column, typeof(object));
				return (index) => valueGetter(listSourceRowGetter(index));
			}
			if(string.IsNullOrEmpty(displayMember)) {
				Func<int, int> listSourceRowGetter = VisibleListSourceRows.UnsafeGetListSourceRowGetter();
				return (index) => Helper.GetRow(listSourceRowGetter(index));
			}
			return (index) => GetDisplayValueAtIndex(displayMember, index);
		}
		public virtual Func<int, string> GetCellStringAtIndexGetter(LookUpColumnInfo column) {
			Func<int, object> displayValueGetter = GetDisplayValueAtIndexGetter(column.FieldName);
			return (index) => GetCellStringCore(column, displayValueGetter(index));
		}
		protected override bool SupportSortedProperty { get { return false; } }
		int ILookUpDataFilter.RowCount { get { return VisibleListSourceRowCount; } }
		public object GetKeyValue(int rowIndex) { 
			return Item.GetKeyValueByIndex(rowIndex);
		}
		public string FilterPrefix {
			get { return filterPrefix; }
			set {
				// A null prefix is stored as an empty string, and setting the current value again
				// does not refilter.
				if(value == null) value = string.Empty;
				if(FilterPrefix == value) return;
				filterPrefix = value;
				if(Item != null) Item.DataAdapterRefilter(Item.ShouldKeepDisplayText, null);
				else Refilter(null);
			}
		}
		public bool CanSortColumn(LookUpColumnInfo column) {
			// AllowSort False always blocks sorting. True overrides the column's own AllowSort,
			// but the base check must still pass. Any other value defers to the data column.
			if(column == null || column.AllowSort == DefaultBoolean.False) return false;
			var ci = Columns[column.FieldName];
			if(ci != null && base.CanSortColumn(ci)) {
				if(column.AllowSort == DefaultBoolean.True) return true;
				return ci.AllowSort;
			}
			return false;
		}
		internal void SortBySortColumn() {
			LookUpColumnInfo sortColumn = null;
			// An index outside the range leaves sortColumn null, and SortByColumn then clears the
			// sorting.
			if(Item.SortColumnIndex > -1 && Item.SortColumnIndex < Item.Columns.Count)
				sortColumn = Item.Columns[Item.SortColumnIndex];
			SortByColumn(sortColumn);
		}
		public void SortByColumn(LookUpColumnInfo column) {
			if(!CanSortColumn(column) || column.SortOrder == ColumnSortOrder.None) {
				SortInfo.Clear();
				return;
			}
			// The new sort replaces any existing one, so at most one column is sorted.
			SortInfo.ClearAndAddRange(new DataColumnSortInfo[] { new DataColumnSortInfo(Columns[column.FieldName], column.SortOrder) });
		}
		protected override void OnRequestSynchronization() {
			SortBySortColumn();
		}
		protected override void OnDataSourceChanged() {
			base.OnDataSourceChanged();
			SortBySortColumn();
		}
		public virtual string FilterField {
			get {
				// Tries DisplayMember, then ValueMember, then the only column, then the second of
				// two columns when the first is a dictionary key; it may still return an empty
				// string.
				string fieldName = Item.DisplayMember;
				if(fieldName == string.Empty) fieldName = Item.ValueMember;
				if(fieldName == string.Empty && Columns.Count == 1) fieldName = Columns[0].Name;
				if(fieldName == string.Empty && Columns.Count == 2 && Item.IsDictionaryKeyMember(Columns[0].PropertyDescriptor)) fieldName = Columns[1].Name;
				return fieldName;
			}
		}
		internal void Refilter(CriteriaOperator criteria) {
			// The Inc/Dec pair, closed in finally, groups the layout updates that setting
			// FilterCriteria causes.
			if(this.Item.OwnerEdit != null) this.Item.OwnerEdit.IncVisualLayoutUpdate();
			try {
				this.FilterCriteria = CreateFilterCriteria(criteria);
			}
			finally {
				if(this.Item.OwnerEdit != null) this.Item.OwnerEdit.DecVisualLayoutUpdate();
			}
		}
		protected override void OnFilterExpressionChanged() {
			base.OnFilterExpressionChanged();
			RaiseFilteredListChanged();
		}
		protected internal bool IsCascadingLookup { get; set; }
		protected virtual CriteriaOperator CreateFilterCriteria(CriteriaOperator criteria) {
			// look is null when there is no prefix; otherwise it applies the item's filter
			// function to FilterField with the prefix.
			CriteriaOperator look = string.IsNullOrEmpty(FilterPrefix) ? null : new FunctionOperator(Item.GetFilterFunction(),
				new OperandProperty(FilterField), new OperandValue(FilterPrefix));
			if (IsCascadingLookup) return Item.RaisePopupFilter(look, CYMENEX.Data.Filtering.CriteriaOperator.And(criteria, Item.CascadingCriteria));
			else return Item.RaisePopupFilter(look, criteria);
		}
		int ILookUpDataFilter.GetRecordIndex(int rowIndex) { 
			return rowIndex; 
		}
		public event EventHandler FilteredListChanged;
		void RaiseFilteredListChanged() {
			var handler = FilteredListChanged;
			if(handler != null) handler(this, EventArgs.Empty);
		}
		public virtual string GetCellString(LookUpColumnInfo column, int recordIndex) {
			return GetCellStringCore(column, GetValueAtIndex(column.FieldName, recordIndex));
		}
		string GetCellStringCore(LookUpColumnInfo column, object value) {
			// Null values give an empty string, or the localized DataEmpty text for image columns.
			if(Item.IsNullValue(value))
				return column.IsImageColumn ? Localizer.Active.GetLocalizedString(StringId.DataEmpty) : string.Empty;
			IFormattable formattable = value as IFormattable;
			if(formattable != null) {
				string enumDisplayText;
				switch(column.FormatType) {
					case FormatType.Numeric:
						// With Numeric format and no format string, an enum display text is used
						// when one exists. Otherwise the format string is applied with the current
						// culture, so 3.5 with "N2" gives "3.50".
						if(string.IsNullOrEmpty(column.FormatString) && column.TryGetEnumDisplayText(value, out enumDisplayText))
							return enumDisplayText;
						return formattable.ToString(column.FormatString, null);
					case FormatType.DateTime:
					case FormatType.Custom:
						return formattable.ToString(column.FormatString, null);
					case FormatType.None:
						if(column.TryGetEnumDisplayText(value, out enumDisplayText))
							return enumDisplayText;
						break;
				}
			}
			return value.ToString();
		}
		protected override object GetUnboundData(string propName, int index, object value) {
			// Values the data source lacks are filled in by handlers of the item's
			// GetNotInListValue event.
			GetNotInListValueEventArgs e = new GetNotInListValueEventArgs(propName, index);
			Item.RaiseGetNotInListValue(e);
			return e.Value;
		}
		DataColumnInfoCollection GetBoundColumns() {
			DataColumnInfoCollection result = new DataColumnInfoCollection();
			// Describes the columns the data source really provides, so they can be left out of
			// the not-in-list set.
			DataColumnInfo[] columns = new MasterDetailHelper().GetDataColumnInfo(null, Item.DataSource, string.Empty, ListSource);
			if(columns != null)
				for(int i = 0; i < columns.Length; i++)
					result.Add(columns[i]);
			return result;
		}
		protected override UnboundColumnInfoCollection GetNotInListColumns() {
			DataColumnInfoCollection boundColumns = GetBoundColumns();
			UnboundColumnInfoCollection unboundColumns = base.GetNotInListColumns();
			// Each lookup column that is not bound becomes an object-typed unbound column.
			// ValueMember and DisplayMember are added too when they are not already among the
			// item's columns.
			for(int i = 0; i < Item.Columns.Count; i++) {
				LookUpColumnInfo columnInfo = Item.Columns[i];
				AddNotInListColumn(boundColumns, unboundColumns, columnInfo.FieldName);
			}
			AddMemberColumn(boundColumns, unboundColumns, ValueMember);
			AddMemberColumn(boundColumns, unboundColumns, DisplayMember);
			return unboundColumns;
		}
		void AddNotInListColumn(DataColumnInfoCollection boundColumns, UnboundColumnInfoCollection unboundColumns, string fieldName) {
			if(boundColumns.GetColumnIndex(fieldName) != -1) return;
			unboundColumns.Add(new UnboundColumnInfo(fieldName, UnboundColumnType.Object, true));
		}
		void AddMemberColumn(DataColumnInfoCollection boundColumns, UnboundColumnInfoCollection unboundColumns, string fieldName) {
			if(fieldName == string.Empty) return;
			if(Item.Columns[fieldName] != null) return;
			AddNotInListColumn(boundColumns, unboundColumns, fieldName);
		}
		internal void ColumnCollectionChanged(CollectionChangeEventArgs e) {
			// A Refresh that carries an element only re-sorts; any other change clears the sort
			// and rebuilds the columns first.
			if(e.Action != CollectionChangeAction.Refresh || e.Element == null) {
				SortInfo.Clear();
				PopulateColumns();
			} 
			SortBySortColumn();
		}
		protected override bool UnboundDataExists { get { return Item.CanRaiseGetNotInListValue; } }
		public RepositoryItemLookUpEdit Item { get { return item; } }
		public override bool AlwaysUsePrimitiveDataSource {
			get {
				var listHelper = Helper as ListDataControllerHelper;
				if(listHelper == null) return false;
				var type = listHelper.GetIndexerPropertyType();
				// When there is no indexer type, the base answer is used; otherwise the source
				// counts as primitive only when that type is primitive.
				if(type == null) return base.AlwaysUsePrimitiveDataSource;
				return type.IsPrimitive;
			}
		}
		protected override PropertyDescriptorCollection GetFilterDescriptorCollection() {
			if(item == null) return Helper.DescriptorCollection;
			// Descriptors are merged by name and the first one wins. One "DxFts_" descriptor is
			// then added for each lookup column that has a data column, so filtering can match
			// formatted display text.
			var dict = new Dictionary<string, PropertyDescriptor>();
			foreach(PropertyDescriptor pd in Helper.DescriptorCollection)
				AddFilterDescriptor(dict, pd);
			foreach (LookUpColumnInfo lookUpColumn in item.Columns) {
				var column = Columns[lookUpColumn.FieldName];
				if(column != null) AddFilterDescriptor(dict, new FtsPropertyDescriptor(this, lookUpColumn, column));
			}
			var descriptors = new PropertyDescriptor[dict.Count];
			dict.Values.CopyTo(descriptors, 0);
			return new PropertyDescriptorCollection(descriptors, true);
		}
		void AddFilterDescriptor(Dictionary<string, PropertyDescriptor> descriptors, PropertyDescriptor pd) {
			if(descriptors.ContainsKey(pd.Name)) return;
			descriptors.Add(pd.Name, pd);
		}
		sealed class FtsPropertyDescriptor : DisplayTextPropertyDescriptor {
			readonly LookUpColumnInfo column;
			/// <summary>
			/// Display text comes from GetCellString, so it follows the lookup column's format and
			/// enum texts.
			/// </summary>
			internal FtsPropertyDescriptor(LookUpListDataAdapter adapter, LookUpColumnInfo column, DataColumnInfo dataColumn) : base(adapter, dataColumn, "DxFts_" + column.FieldName, null) { 
				this.column = column;
			}
			public sealed override string GetDisplayText(int listRowIndex, object value) {
				return ((LookUpListDataAdapter)this.Controller).GetCellString(this.column, listRowIndex);
			}
			protected sealed override bool IsTryGetThreadSafeFuncValid {
				get { return false; }
			}
		}
		/// <summary>
		/// Checks run in order: bool as is, not-loaded and null or DBNull as false, int when
		/// non-zero, and a string that parses as a bool. Anything else goes to the caller's
		/// callback.
		/// </summary>
		internal static bool GetIsSelected(object value, int index, Func<object, int, bool> userGetIsSelected) {
			if(value is bool) return (bool)value;
			if(BaseEdit.IsNotLoadedValue(value)) return false;
			if(value == null || value is DBNull) return false;
			if(value is int) return ((int)value) != 0;
			bool boolValue;
			if(value is string && bool.TryParse(value.ToString(), out boolValue)) return boolValue;
			return userGetIsSelected(value, index);
		}
		/// <summary>
		/// Tries an integer conversion first, so "1" gives true. A bool conversion comes next, and
		/// when both fail, "abc" gives false.
		/// </summary>
		internal static bool DefaultGetIsSelected(object value) {
			try {
				return Convert.ToInt32(value) != 0;
			}
			catch { }
			try {
				return (bool)Convert.ChangeType(value, typeof(bool));
			}
			catch {
				return false;
			}
		}
		/// <summary>
		/// Gives the unselected value for the same kind of value: false for bool, 0 for int, and
		/// null for anything else.
		/// </summary>
		internal static object GetUnselectedValue(object value) {
			if(value is bool) return false;
			if(value is int) return 0;
			return null;
		}
	}
}
