/*
 * Presents rows as a bindable list of RangeDataRow items. It combines ITypedList, enumeration and
 * ICancelAddNew with list-style indexing, insert and remove, capability flags and sort state.
 * SetSortingProperties sits beside ApplySort and RemoveSort. ChangeBoundedRange takes a
 * BoundedRangeSender, and OnDataChanged takes ListChangedEventArgs.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.SyvoRia.API.Native.Implementation;
using CYMENEX.Data;
namespace CYMENEX.SyvoRia.Model {
	#region IRangeDataSource
	public interface IRangeDataSource : ITypedList, IEnumerable<RangeDataRow>, ICancelAddNew {
		bool AllowEdit { get; }
		bool AllowNew { get; }
		bool AllowRemove { get; }
		bool IsSorted { get; }
		ListSortDirection SortDirection { get; }
		PropertyDescriptor SortProperty { get; }
		bool SupportsChangeNotification { get; }
		bool SupportsSorting { get; }
		/// <summary>
		/// AddNew returns object, while Add takes a typed RangeDataRow. ICancelAddNew supplies the
		/// EndNew and CancelNew calls for the pending new item.
		/// </summary>
		object AddNew();
		void ApplySort(PropertyDescriptor property, ListSortDirection direction);
		void RemoveSort();
		RangeDataRow this[int index] { get; }
		int IndexOf(RangeDataRow item);
		void Insert(int index, RangeDataRow item);
		void RemoveAt(int index);
		int Count { get; }
		bool IsReadOnly { get; }
		void Add(RangeDataRow item);
		void SetSortingProperties(PropertyDescriptor property, ListSortDirection direction);
		void ChangeBoundedRange(BoundedRangeSender newBoundedRange);
		void OnDataChanged(ListChangedEventArgs args);
	}
	#endregion
}
