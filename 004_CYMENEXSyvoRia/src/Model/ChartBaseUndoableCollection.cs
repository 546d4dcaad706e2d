/*
 * Undoable collection base tied to a parent chart. Its core add, insert, remove-at and non-empty
 * clear overrides each call Invalidate on that chart after the base change. Only inserted items
 * pass through the ProcessInsertedItem hook, and they do so before invalidation. The parent is
 * fixed at construction and is also exposed through the spreadsheet child-object interface.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model {
	#region ChartBaseUndoableCollection<T> (abstract class)
	public abstract class ChartBaseUndoableCollection<T> : UndoableCollection<T>, CYMENEX.SyvoRia.Utils.ISpreadsheetChildObject {
		protected ChartBaseUndoableCollection(IChartBase parent)
			: base(parent.DocumentModel) {
			this.Parent = parent;
		}
		protected internal IChartBase Parent { get; private set; }
		object CYMENEX.SyvoRia.Utils.ISpreadsheetChildObject.Parent { get { return Parent; } }
		#region ModifierCore
		public override int AddCore(T item) {
			int index = base.AddCore(item);
			ProcessInsertedItem(item);
			Parent.Invalidate();
			return index;
		}
		protected override void InsertCore(int index, T item) {
			base.InsertCore(index, item);
			ProcessInsertedItem(item);
			Parent.Invalidate();
		}
		public override void RemoveAtCore(int index) {
			base.RemoveAtCore(index);
			Parent.Invalidate();
		}
		public override void ClearCore() {
			// An empty collection returns early, so clearing nothing never invalidates the chart.
			if (Count == 0)
				return;
			base.ClearCore();
			Parent.Invalidate();
		}
		public override bool Remove(T item) {
			// Remove goes through RemoveAt rather than a core method, and returns false without
			// touching the collection or chart when the item is absent.
			int itemIndex = IndexOf(item);
			if (itemIndex != -1) RemoveAt(itemIndex);
			return itemIndex != -1;
		}
		#endregion
		/// <summary>
		/// Hook for subclasses to react to added or inserted items; the base does nothing.
		/// </summary>
		protected virtual void ProcessInsertedItem(T item) {
		}
	}
	#endregion
}
