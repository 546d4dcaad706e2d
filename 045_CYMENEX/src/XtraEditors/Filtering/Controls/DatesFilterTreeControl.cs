/*
 * Shows date values as a tree of years, months and days with check boxes. Rows, visibility,
 * expansion, check states and search filtering are all handed to a date intervals hash tree. The
 * control reaches that tree through the data adapter's list source, which wraps either DateTime or
 * DateOnly data. CreateDataAdapter picks the wrapper from the current template's date type, and
 * each adapter passes its tree's VisualUpdateRequired event on to the control. Overrides guarded
 * by IsValidDataSource return empty results or zero when no usable source is set, while the
 * unguarded ones expect a tree to exist.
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
	public class DatesFilterTreeControl : TreeListBoxBase
	{
		/// <summary>
		/// Search level names.
		/// </summary>
		/// <value>
		/// Search levels.
		/// </value>
		private static readonly string[] SearchLevels = ["Year",
		                                                 "Month",
		                                                 "Day"];

		#region [Props: Internal]
		/// <summary>
		/// Gets a dates hash tree.
		/// </summary>
		/// <value>
		/// Date intervals hash tree.
		/// </value>
		[Browsable(false)]
		public IDateIntervalsHashTree HashTree
		{
			// Returns the tree from whichever of the two wrappers the adapter holds. Any other
			// list source, including none, yields null, so callers below either use the
			// null-forgiving operator or first check IsValidDataSource.
			get =>
				DataAdapter.ListSource is ListIDateTimeIntervalsHashTree dateTimeData ? dateTimeData.HashTree :
				DataAdapter.ListSource is ListIDateOnlyIntervalsHashTree dateOnlyData ? dateOnlyData.HashTree :
				default;
		}
		#endregion // Props: Internal

		#region [Methods: Internal]

		/// <inheritdoc />
		protected sealed override bool IsValidDataSource(object? dataSource) => dataSource is object[] || dataSource is IDateIntervalsHashTree;

		/// <inheritdoc />
		protected sealed override bool IsNotLoadedItem(object item) => Equals(item, DateHash.NotLoaded);

		/// <inheritdoc />
		protected sealed override object GetItemDisplayValue(int index) => HashTree!.GetText(index);

		/// <inheritdoc />
		protected sealed override object GetDataSourceDisplayValue(int index) => HashTree!.GetText(index);

		/// <inheritdoc />
		protected sealed override Func<int, object> InitializeItemDisplayValueGetter() => index =>
																						   index >= 0 && index <= this.ItemCount - 1 ? HashTree!.GetText(index) : string.Empty;

		/// <inheritdoc />
		protected sealed override Func<int, object>
			GetItemDisplayValueGetter() => index => HashTree.GetText(index);

		/// <inheritdoc />
		protected internal sealed override int GetVisibleItemsCount() => IsValidDataSource(DataSource) ?
																		 HashTree.VisibleCount :
																		 0;

		/// <inheritdoc />
		protected internal sealed override int GetVisibleIndex(int itemIndex) => HashTree!.GetVisibleIndex(itemIndex);

		/// <inheritdoc />
		protected internal sealed override int GetIndex(int visibleIndex) => HashTree!.GetIndex(visibleIndex);

		/// <inheritdoc />
		protected internal sealed override IEnumerator<int> GetVisibleIndices(int itemIndex) => IsValidDataSource(DataSource)
																								 ? HashTree.GetVisibleIndices(itemIndex)
																								 : NoIndices;

		/// <inheritdoc />
		protected internal sealed override IEnumerator<int> GetVisibleIndicesInverted(int itemIndex) => IsValidDataSource(DataSource) ?
																										HashTree!.GetVisibleIndicesInverted(itemIndex) :
																										NoIndices;

		/// <inheritdoc />
		protected internal override IEnumerable<int> GetVisibleIndices(IEnumerable<int> indices) => IsValidDataSource(DataSource) ?
																								    HashTree.GetVisibleIndices(indices) :
																									EmptyIndices;

		/// <inheritdoc />
		protected internal override bool EnsureVisibleIndex(int index, out int value) => IsValidDataSource(DataSource) ?
																						 HashTree!.EnsureVisibleIndex(index, out value) :
																						 base.EnsureVisibleIndex(index, out value);

		/// <inheritdoc />
		protected internal sealed override bool IsExpandable(object item) => ((DateHash)item).IsExpandable;

		/// <inheritdoc />
		protected internal sealed override int GetExpandLevel(object item, int index) => ((DateHash)item).ExpandLevel;

		/// <inheritdoc />
		protected internal sealed override bool GetItemExpanded(object item) => HashTree!.IsExpanded((DateHash)item);

		/// <inheritdoc />
		protected internal sealed override bool OnExpandItem(bool expand)
		{
			// The selected row is expected to be a DateHash, and the cast throws for any other
			// item type.
			var item = (DateHash)SelectedItem;

			// Leaf rows cannot be expanded, so the request is refused without touching the tree.
			if (!item.IsExpandable)
			{
				return false;
			}

			// Asking for the state the item already has returns false, so OnChangeExpand runs only
			// when a change is needed. For example, expand = true on an already expanded year does
			// nothing.
			return HashTree!.IsExpanded(item) != expand &&
				   OnChangeExpand(SelectedItem);
		}

		/// <inheritdoc />
		protected internal sealed override bool OnChangeExpand(object item)
		{
			// The caller must pass a DateHash; OnExpandItem passes the selected item.
			var hash = (DateHash)item;

			// Cached item sizes are rebuilt only when the tree reports that Expand changed
			// something, since expanding or collapsing alters which rows are laid out.
			if (HashTree!.Expand(hash))
			{
				// Recalculate view.
				((TreeListBoxViewInfo)this.ViewInfo).ResetItemSizesCacheAndUpdate();
			}

			// Scroll bars are refreshed and true is returned even when Expand reported no change.
			UpdateScrollBars();
			return true;
		}
		#endregion // Methods: Internal

		#region [Methods: Public Override]

		/// <inheritdoc />
		public sealed override CheckState GetItemCheckState(int index)
		{
			// IsChecked is three-valued: null maps to Indeterminate, false to Unchecked and true
			// to Checked.
			var check = HashTree!.IsChecked(index);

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
			// The requested state and source index are ignored. The tree toggles the item at
			// index, so the outcome depends on its current check state.
			HashTree!.Toggle(index);
		}

		/// <inheritdoc />
		protected internal sealed override void SetItemsChecked(bool check)
		{
			// Unchecking all resets the tree and checking all calls ToggleAll. In both cases
			// RaiseResetItemsCheck follows so that listeners re-read every check.
			if (!check)
			{
				HashTree!.Reset();
			}
			else
			{
				HashTree.ToggleAll();
			}

			RaiseResetItemsCheck();
		}

		/// <inheritdoc />
		protected internal sealed override void InvertCheckState(bool raiseChanged) => HashTree!.Invert();

		/// <inheritdoc />
		protected sealed override bool HasChecks()
		{
			// Without a valid data source the tree may be null, so no checks are reported.
			if (!IsValidDataSource(DataSource))
			{
				return false;
			}

			return HashTree.HasChecks;
		}

		/// <inheritdoc />
		protected sealed override IEnumerable<int> GetChecks() =>
			IsValidDataSource(DataSource) ? GetVisibleIndices(HashTree.GetCheckedIndices()) : EmptyIndices;
		#endregion // Methods: Public Override

		#region [Methods: Protected Override]

		/// <inheritdoc />
		protected internal sealed override bool CanSearch => DataAdapter.ListSource is ListIDateTimeIntervalsHashTree ||
															 DataAdapter.ListSource is ListIDateOnlyIntervalsHashTree;

		/// <inheritdoc />
		protected sealed override SearchControlProviderBase CreateSearchControlProviderBase() => new SearchControlProvider(this, SearchLevels);

		/// <inheritdoc />
		protected internal sealed override string GetSearchMember(object item) => ((DateHash)item).SearchMember;

		/// <inheritdoc />
		protected internal sealed override object GetLevelValue(int level, object item) => HashTree!.GetText((DateHash)item, level);

		/// <inheritdoc />
		protected internal sealed override void ApplySearch(Func<object, bool>? predicate)
		{
			// Adapts the control's object predicate to the tree's DateHash predicate. A null
			// predicate stays null.
			Func<DateHash, bool>? newPredicate = predicate != null ? x => { return predicate(x); } : null;

			// Visible indexes are re-ensured and the search event raised only when Filter reports
			// that the filtered set changed.
			if (HashTree!.Filter(newPredicate))
			{
				this.EnsureVisibleIndexes();
				this.RaiseSearch();
			}
		}

		/// <inheritdoc />
		protected internal sealed override int OnItemFound(int index)
		{
			// Before the found row is used, the tree makes sure it is expanded into view. The size
			// cache is reset only if that changed the tree. The index is returned unchanged.
			if (HashTree!.EnsureExpanded((DateHash)GetItem(index)))
			{
				this.ViewInfo.ResetItemSizesCache();
			}

			return index;
		}

		/// <inheritdoc />
		protected sealed override bool HasSearchResult() => IsValidDataSource(DataSource) ? HashTree.FilteredOut : false;

		/// <inheritdoc />
		protected sealed override IEnumerable<int> GetSearchResult() => IsValidDataSource(DataSource) ?
																		GetVisibleIndices(HashTree.GetFilteredIndices()) :
																		EmptyIndices;
		/// <inheritdoc />
		protected sealed override IEnumerable<int> GetFocus() => IsValidDataSource(DataSource) ? base.GetFocus() : EmptyIndices;

		/// <inheritdoc />
		protected override ListDataAdapter CreateDataAdapter()
		{
			// DateTime or DateTime? gets the DateTime adapter, and DateOnly or DateOnly? gets the
			// DateOnly adapter. Any other type, including null, falls back to the DateTime
			// adapter. Either cast of DataSource may be null.
			if (IsDateTime(this.FilterUIEditorTemplateContainer.CurrentTemplateDateType))
			{
				return new DateTimeIntervalsDataAdapter(this,
														DataSource as object[],
														DataSource as IDateIntervalsHashTree<DateTime>);
			}

			if (IsDateOnly(this.FilterUIEditorTemplateContainer.CurrentTemplateDateType))
			{
				return new DateOnlyIntervalsDataAdapter(this,
														DataSource as object[],
														DataSource as IDateIntervalsHashTree<DateOnly>);
			}

			return new DateTimeIntervalsDataAdapter(this,
													DataSource as object[],
													DataSource as IDateIntervalsHashTree<DateTime>);
		}

		/// <summary>
		/// A null type matches neither date check.
		/// </summary>
		static bool IsDateTime(Type? type)
		{
			return type == typeof(DateTime) ||
				   type == typeof(DateTime?);
		}

		static bool IsDateOnly(Type? type)
		{
			return type == typeof(DateOnly) ||
				   type == typeof(DateOnly?);
		}
		#endregion // Methods: Protected Override

		#region [Classes: DateTimeIntervalsDataAdapter]
		/// <summary>
		/// A <see cref="ListDataAdapter"/>.
		/// </summary>
		private sealed class DateTimeIntervalsDataAdapter : ListDataAdapter
		{
			#region [Fields: Private]

			/// <summary>
			/// A control.
			/// </summary>
			private readonly DatesFilterTreeControl treeControl;

			#endregion // Fields: Private

			#region [Constructors: Internal]

			/// <summary>
			/// Initializes a new instance of the <see cref="DateTimeIntervalsDataAdapter"/> class.
			/// </summary>
			/// <param name="treeControl">A tree control.</param>
			/// <param name="dates">An array of dates.</param>
			/// <param name="hashTree">A hash tree.</param>
			public DateTimeIntervalsDataAdapter(DatesFilterTreeControl treeControl,
												object[]? dates,
												IDateIntervalsHashTree<DateTime>? hashTree)
			{
				// The control is stored first so the event relay can reach it. Subscription comes
				// after SetListSource because SubscribeVisualUpdates finds the tree through
				// ListSource.
				this.treeControl = treeControl;
				// The constructor sets the list source and subscribes to visual updates of its tree.
				this.SetListSource(this.CreateList(dates, hashTree));
				this.SubscribeVisualUpdates();
			}

			#endregion // Constructors: Internal

			#region [Methods: Public Override]
			/// <inheritdoc />
			public override void Dispose()
			{
				// Unsubscribes while ListSource still refers to the tree, before the base class
				// releases it.
				this.UnsubscribeVisualUpdates();
				base.Dispose();
			}

			/// <inheritdoc />
			protected override void OnDataSourceChanged()
			{
				// Skips rebuilding when the current wrapper already wraps this same DataSource
				// object.
				if (this.ListSource is ListIDateTimeIntervalsHashTree listData && listData.Source == DataSource)
					return;

				// Must run before SetListSource, because Unsubscribe locates the old tree through
				// the current ListSource. Swapping the order would leave the handler attached to
				// the old tree.
				this.UnsubscribeVisualUpdates();
				this.SetListSource(this.CreateList(DataSource));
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
				// Prefers the wrapper's tree and falls back to DataSource as a tree. With neither,
				// nothing is subscribed.
				var hashTree = this.ListSource is ListIDateTimeIntervalsHashTree listData ? listData.HashTree : DataSource as IDateIntervalsHashTree;

				if (hashTree != null)
				{
					hashTree.VisualUpdateRequired += this.OnVisualUpdateRequired;
				}
			}

			/// <summary>
			/// Unsubscribes visual update events.
			/// </summary>
			private void UnsubscribeVisualUpdates()
			{
				var hashTree = this.ListSource is ListIDateTimeIntervalsHashTree listData ? listData.HashTree : DataSource as IDateIntervalsHashTree;

				if (hashTree != null)
				{
					hashTree.VisualUpdateRequired -= this.OnVisualUpdateRequired;
				}
			}

			/// <summary>
			/// Called when the visual update is required.
			/// </summary>
			private void OnVisualUpdateRequired(object? sender, EventArgs e) => this.treeControl.OnVisualUpdateRequired();

			/// <summary>
			/// Creates a list of data from data source.
			/// </summary>
			/// <param name="dataSource">A data source.</param>
			private IList? CreateList(object? dataSource) => CreateList(dataSource as object[],
																	    dataSource as IDateIntervalsHashTree<DateTime>);

			/// <summary>
			/// Creates a list of data.
			/// </summary>
			/// <param name="dates">An array of dates.</param>
			/// <param name="hashTree">A hash tree.</param>
			private IList? CreateList(object[]? dates, IDateIntervalsHashTree<DateTime>? hashTree)
			{
				// With neither an array nor a tree there is nothing to wrap, so the list source
				// becomes null.
				if (dates == null && hashTree == null)
					return null;

				return new ListIDateTimeIntervalsHashTree(dates, hashTree);
			}
			#endregion // Methods: Private
		}
		#endregion // Classes: DateTimeIntervalsDataAdapter

		#region [Classes: DateOnlyIntervalsDataAdapter]
		/// <summary>
		/// A <see cref="ListDataAdapter"/>.
		/// </summary>
		private sealed class DateOnlyIntervalsDataAdapter : ListDataAdapter
		{
			#region [Fields: Private]

			/// <summary>
			/// A control.
			/// </summary>
			private readonly DatesFilterTreeControl treeControl;

			#endregion // Fields: Private

			#region [Constructors: Internal]

			/// <summary>
			/// Initializes a new instance of the <see cref="DateOnlyIntervalsDataAdapter"/> class.
			/// </summary>
			/// <param name="treeControl">A tree control.</param>
			/// <param name="dates">An array of dates.</param>
			/// <param name="hashTree">A hash tree.</param>
			public DateOnlyIntervalsDataAdapter(DatesFilterTreeControl treeControl,
												object[]? dates,
												IDateIntervalsHashTree<DateOnly>? hashTree)
			{
				// Same order as the DateTime adapter: store the control, set the list source, then
				// subscribe through it.
				this.treeControl = treeControl;
				// The constructor sets the list source and subscribes to visual updates of its tree.
				this.SetListSource(this.CreateList(dates, hashTree));
				this.SubscribeVisualUpdates();
			}

			#endregion // Constructors: Internal

			#region [Methods: Public Override]
			/// <inheritdoc />
			public override void Dispose()
			{
				// Detaches from the tree while ListSource can still locate it.
				this.UnsubscribeVisualUpdates();
				base.Dispose();
			}

			/// <inheritdoc />
			protected override void OnDataSourceChanged()
			{
				// Rebuilds only when DataSource is no longer the object the DateOnly wrapper
				// holds. It unsubscribes from the old tree before replacing the list.
				if (this.ListSource is ListIDateOnlyIntervalsHashTree listData && listData.Source == DataSource)
					return;

				this.UnsubscribeVisualUpdates();
				this.SetListSource(this.CreateList(DataSource));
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
				// Looks for the tree in the DateOnly wrapper first, then in DataSource itself.
				var hashTree = this.ListSource is ListIDateOnlyIntervalsHashTree listData ? listData.HashTree : DataSource as IDateIntervalsHashTree;

				if (hashTree != null)
				{
					hashTree.VisualUpdateRequired += this.OnVisualUpdateRequired;
				}
			}

			/// <summary>
			/// Unsubscribes visual update events.
			/// </summary>
			private void UnsubscribeVisualUpdates()
			{
				var hashTree = this.ListSource is ListIDateOnlyIntervalsHashTree listData ? listData.HashTree : DataSource as IDateIntervalsHashTree;

				if (hashTree != null)
				{
					hashTree.VisualUpdateRequired -= this.OnVisualUpdateRequired;
				}
			}

			/// <summary>
			/// Called when the visual update is required.
			/// </summary>
			private void OnVisualUpdateRequired(object? sender, EventArgs e) => this.treeControl.OnVisualUpdateRequired();

			/// <summary>
			/// Creates a list of data from data source.
			/// </summary>
			/// <param name="dataSource">A data source.</param>
			private IList? CreateList(object? dataSource) => CreateList(dataSource as object[],
																		dataSource as IDateIntervalsHashTree<DateOnly>);

			/// <summary>
			/// Creates a list of data.
			/// </summary>
			/// <param name="dates">An array of dates.</param>
			/// <param name="hashTree">A hash tree.</param>
			private IList? CreateList(object[]? dates, IDateIntervalsHashTree<DateOnly>? hashTree)
			{
				// A null array together with a null tree yields a null list source.
				if (dates == null && hashTree == null)
					return null;

				return new ListIDateOnlyIntervalsHashTree(dates, hashTree);
			}
			#endregion // Methods: Private
		}
		#endregion // Classes: DateOnlyIntervalsDataAdapter
	}
}
