/*
 * Shows grouped values as an expandable, checkable tree, where the data source itself provides the
 * grouping behaviour. IGroupValues supplies items, text, levels and check state. IExpandableGroups
 * maps item indices to visible indices and tracks which groups are expanded, and
 * ICheckedGroupValues supplies checked indices and delayed filters. All three properties are casts
 * of the same DataSource, and the members here use them together, so a source is expected to
 * implement all three even though IsValidDataSource checks only IGroupValues.
 * GroupValuesDataAdapter wraps the source in a ListIGroupValues and passes its
 * VisualUpdateRequired event on to the control.
 */
namespace CYMENEX.XtraEditors.Filtering.Controls
{
	using Data.Helpers;
	using ListControls;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Utils;
	using Utils.Filtering.Internal;
	using XtraEditors;

	/// <summary>
	/// Represents a filter tree.
	/// </summary>
	[ToolboxItem(false)]
	public class FilterGroupValuesControl : TreeListBoxBase
	{
		#region [Props: Internal]
		/// <summary>
		/// Gets a data.
		/// </summary>
		/// <value>
		/// Group values to show.
		/// </value>
		[Browsable(false)]
		public IGroupValues? GroupValues => DataSource as IGroupValues;

		/// <summary>
		/// Gets a data.
		/// </summary>
		/// <value>
		/// Expandable groups.
		/// </value>
		[Browsable(false)]
		public IExpandableGroups? ExpandableGroups => DataSource as IExpandableGroups;

		/// <summary>
		/// Gets a data.
		/// </summary>
		/// <value>
		/// Checked group values.
		/// </value>
		[Browsable(false)]
		public ICheckedGroupValues? CheckedGroupValues => DataSource as ICheckedGroupValues;
		#endregion // Props: Internal

		#region [Methods: Internal]

		/// <inheritdoc />
		protected sealed override bool IsValidDataSource(object? dataSource) => dataSource is IGroupValues;

		/// <inheritdoc />
		protected sealed override bool IsNotLoadedItem(object item)
		{
			// A group item is unwrapped to its Value before the not-loaded test. Any other item is
			// tested as it is.
			var groupValue = item as IGroupValue;
			return BaseEdit.IsNotLoadedValue(groupValue != null ? groupValue.Value : item);
		}

		/// <inheritdoc />
		protected internal sealed override bool HasDataItemsLookup
		{
			get
			{
				// A lookup counts as present only when DataItemsLookup is a non-empty dictionary
				// keyed by int.
				var lookup = this.DataItemsLookup as IDictionary<int, object>;
				return lookup != null && lookup.Count > 0;
			}
		}

		/// <summary>
		/// Gets a data item lookup.
		/// </summary>
		/// <value>
		/// A data item lookup.
		/// </value>
		protected IDictionary<int, object>? GroupDataItemsLookup => this.DataItemsLookup as IDictionary<int, object>;

		/// <inheritdoc />
		protected internal sealed override ExcelFilterDataItem? GetDataItemsLookupItem(int index)
		{
			// The lookup is keyed by level, and each entry is itself looked up by value. For
			// example, an item at level 1 is found as lookup[1][value].
			object value = this.GroupValues!.GetValue(index, out int level);
			object lookup;

			// A level with no entry yields no data item.
			if (!this.GroupDataItemsLookup.TryGetValue(level, out lookup))
			{
				return null;
			}

			// An entry that is not an IExcelFilterDataItemLookup also yields no data item.
			IExcelFilterDataItemLookup? items = lookup as IExcelFilterDataItemLookup;

			if (items == null)
			{
				return null;
			}

			return items[value];
		}

		/// <inheritdoc />
		protected sealed override object GetItemDisplayValue(int index) => this.GroupValues![index].ToString()!;

		/// <inheritdoc />
		protected sealed override object GetDataSourceDisplayValue(int index) => this.GroupValues![index].ToString()!;

		/// <inheritdoc />
		protected sealed override Func<int, object> InitializeItemDisplayValueGetter() => index =>
																						   index >= 0 && index <= this.ItemCount - 1 ? this.GroupValues![index].ToString()! : string.Empty;

		/// <inheritdoc />
		protected sealed override Func<int, object>
			GetItemDisplayValueGetter() => index => this.GroupValues![index].ToString()!;

		/// <inheritdoc />
		protected internal sealed override int GetVisibleItemsCount() => this.ExpandableGroups!.VisibleItemsCount;

		/// <inheritdoc />
		protected internal sealed override int GetVisibleIndex(int itemIndex) => this.ExpandableGroups!.GetVisibleIndex(itemIndex);

		/// <inheritdoc />
		protected internal sealed override int GetIndex(int visibleIndex) => this.ExpandableGroups!.GetIndex(visibleIndex);

		/// <inheritdoc />
		protected internal sealed override IEnumerable<int> GetVisibleIndices(IEnumerable<int> indices) => this.GroupValues == null ?
																										   EmptyIndices :
																										   this.ExpandableGroups!.GetVisibleIndices(indices);

		/// <inheritdoc />
		protected internal sealed override IEnumerator<int> GetVisibleIndices(int itemIndex) =>
			this.GroupValues == null ? NoIndices : this.ExpandableGroups!.GetVisibleIndices(itemIndex);

		/// <inheritdoc />
		protected internal sealed override IEnumerator<int> GetVisibleIndicesInverted(int itemIndex) => this.GroupValues == null ?
																										NoIndices : this.ExpandableGroups!.GetVisibleIndicesInverted(itemIndex);

		/// <inheritdoc />
		protected internal sealed override bool IsExpandable(object item) => item is IGroupValue;

		/// <inheritdoc />
		protected internal sealed override bool GetItemExpanded(object item)
		{
			// Expansion state is tracked by the group's Key rather than by its index.
			var group = item as IGroupValue;
			return this.ExpandableGroups!.IsExpanded(group!.Key);
		}

		/// <inheritdoc />
		protected internal sealed override int GetExpandLevel(object item, int index)
		{
			// Non-group items are leaves placed one level below the deepest group. For example,
			// with Depth 2 a leaf gets level 3.
			var group = item as IGroupValue;

			if (group == null)
			{
				// Leaves have no level of their own, so it is derived from the source's depth.
				return this.GroupValues!.Depth + 1;
			}

			return group.Level;
		}

		/// <inheritdoc />
		protected internal sealed override bool OnExpandItem(bool expand)
		{
			// Only group items can expand, and only when their current state differs from the one
			// requested.
			var group = this.SelectedItem as IGroupValue;
			return group != null
				   && this.GetItemExpanded(group) != expand
				   && this.OnChangeExpand(group);
		}

		/// <inheritdoc />
		protected internal sealed override bool OnChangeExpand(object item)
		{
			var group = item as IGroupValue;

			// The state change is made by key, then scroll bars are refreshed for the new visible
			// count. The result reports whether the item was a group.
			if (group != null)
			{
				ExpandableGroups!.ChangeState(group.Key);

				UpdateScrollBars();
			}

			return group != null;
		}
		#endregion // Methods: Internal

		#region [Methods: Public Override]

		/// <inheritdoc />
		public sealed override CheckState GetItemCheckState(int index)
		{
			int level;
			// GetValue turns the index into a value and its level, and check state is asked for
			// that pair. Null maps to Indeterminate, false to Unchecked and true to Checked.
			var value = GroupValues!.GetValue(index, out level);

			var check = GroupValues.IsChecked(value, level);

			if (check == null)
			{
				return CheckState.Indeterminate;
			}

			if (check == false)
			{
				return CheckState.Unchecked;
			}

			return CheckState.Checked;
		}

		/// <inheritdoc />
		protected sealed override void SetItemCheckStateCore(int index, int? sourceIndex, CheckState state)
		{
			// The requested state is ignored. The value at index is toggled at its level, so the
			// result depends on its current state.
			int level;
			var value = GroupValues!.GetValue(index, out level);
			GroupValues.Toggle(value, level);
		}

		/// <inheritdoc />
		protected internal sealed override void SetItemsChecked(bool check)
		{
			// Unchecking all resets the values and checking all toggles them all. Listeners are
			// then told to re-read every check.
			if (check == false)
			{
				GroupValues!.Reset();
			}
			else
			{
				GroupValues.ToggleAll();
			}

			this.RaiseResetItemsCheck();
		}

		/// <inheritdoc />
		protected internal sealed override void InvertCheckState(bool raiseChanged)
		{
			// After inverting, a visual update is requested directly so the view redraws.
			GroupValues!.Invert();
			this.OnVisualUpdateRequired();
		}

		/// <inheritdoc />
		protected sealed override bool HasChecks() => this.GroupValues != null && this.GroupValues.HasValue ||
													  CheckedGroupValues?.HasDelayedFilters == true;

		/// <inheritdoc />
		protected sealed override IEnumerable<int> GetChecks() => this.GroupValues == null ?
																  EmptyIndices :
																  this.ExpandableGroups!.GetVisibleIndices(this.CheckedGroupValues!.GetIndices());
		#endregion // Methods: Public Override

		#region [Methods: Protected Override]
		/// <inheritdoc />
		protected sealed override ListDataAdapter CreateDataAdapter() => new GroupValuesDataAdapter(this, this.GroupValues!);
		#endregion // Methods: Protected Override

		#region [Classes: GropuValuesDataAdapter]
		/// <summary>
		/// A <see cref="ListDataAdapter"/>.
		/// </summary>
		private sealed class GroupValuesDataAdapter : ListDataAdapter
		{
			#region [Fields: Private]

			/// <summary>
			/// A control.
			/// </summary>
			private readonly FilterGroupValuesControl treeControl;

			#endregion // Fields: Private

			#region [Constructors: Internal]

			/// <summary>
			/// Initializes a new instance of the <see cref="GroupValuesDataAdapter"/> class.
			/// </summary>
			/// <param name="treeControl">A tree control.</param>
			/// <param name="values">Group values.</param>
			public GroupValuesDataAdapter(FilterGroupValuesControl treeControl, IGroupValues values)
			{
				// The list source is set before subscribing, because SubscribeVisualUpdates finds
				// the values through ListSource.
				this.treeControl = treeControl;
				this.SetListSource(this.CreateList(values));
				this.SubscribeVisualUpdates();
			}

			#endregion // Constructors: Internal

			#region [Methods: Public Override]
			/// <inheritdoc />
			public override void Dispose()
			{
				// Detaches while ListSource still refers to the values.
				this.UnsubscribeVisualUpdates();
				base.Dispose();
			}

			/// <inheritdoc />
			protected override void OnDataSourceChanged()
			{
				// Skips rebuilding when the wrapper already holds this DataSource. Otherwise it
				// unsubscribes from the old values before replacing the list, so the handler is
				// not left on them.
				if (this.ListSource is ListIGroupValues listData && listData.Source == DataSource)
					return;

				this.UnsubscribeVisualUpdates();
				this.SetListSource(this.CreateList(DataSource as IGroupValues));
				this.SubscribeVisualUpdates();
				this.RaiseDataSourceChanged();
			}
			#endregion // Methods: Public Override

			#region [Methods: Private]

			/// <summary>
			/// Subscribes visual update events.
			/// </summary>
			private void SubscribeVisualUpdates()
			{
				// The event comes from the IGroupValues itself, taken from the wrapper's Source or
				// else from DataSource.
				var values = this.ListSource is ListIGroupValues listData ? listData.Source : DataSource as IGroupValues;

				if (values != null)
				{
					values.VisualUpdateRequired += this.OnVisualUpdateRequired;
				}
			}

			/// <summary>
			/// Unsubscribes visual update events.
			/// </summary>
			private void UnsubscribeVisualUpdates()
			{
				var values = this.ListSource is ListIGroupValues listData ? listData.Source : DataSource as IGroupValues;

				if (values != null)
				{
					values.VisualUpdateRequired -= this.OnVisualUpdateRequired;
				}
			}

			/// <summary>
			/// Called when the visual update is required.
			/// </summary>
			private void OnVisualUpdateRequired(object? sender, EventArgs e) => this.treeControl.OnVisualUpdateRequired();

			/// <summary>
			/// Creates a list of data.
			/// </summary>
			/// <param name="values">Group values.</param>
			private IList? CreateList(IGroupValues? values) => values == null ? null : new ListIGroupValues(values);
			#endregion // Methods: Private
		}
		#endregion // Classes: GropuValuesDataAdapter
	}
}
