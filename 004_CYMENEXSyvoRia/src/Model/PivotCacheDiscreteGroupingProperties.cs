/*
 * Holds a pivot cache field's discrete grouping as undoable collections. One maps each shared item
 * position to a group item index. The other holds the group item values. Both copy from a source
 * without recording history.
 */
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.Office;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model {
	public class PivotCacheDiscreteGroupingProperties : UndoableIntCollection, IDiscreteGroupingProperties {
		public PivotCacheDiscreteGroupingProperties(IDocumentModelPart documentModel) : base(documentModel) { }
		/// <summary>
		/// Copies the source indices in order into a target that must already be empty, which the
		/// assert checks in debug builds, without history or notifications.
		/// </summary>
		public void CopyFrom(PivotCacheDiscreteGroupingProperties source) {
			Capacity = source.Count;
			Debug.Assert(Count == 0);
			foreach (int item in source)
				this.AddWithoutHistoryAndNotifications(item);
		}
		#region GetSharedItemsReferredToThisGroupItem
		/// <summary>
		/// Lazily yields every position whose stored group index equals groupItemIndex; e.g. values
		/// [1, 0, 1] with index 1 yield 0 then 2, and no match yields nothing.
		/// </summary>
		public IEnumerable<int> GetSharedItemsReferredToThisGroupItem(int groupItemIndex) {
			for (int i = 0; i < Count; i++)
				if (this[i] == groupItemIndex)
					yield return i;
		}
		#endregion
		#region IDiscreteGroupingProperties Members
		int IDiscreteGroupingProperties.this[int index] { get { return this[index]; } }
		#endregion
	}
	public class PivotCacheGroupItems : UndoableCollection<IPivotCacheRecordValue> {
		public PivotCacheGroupItems(IDocumentModelPart documentModel) : base(documentModel) { }
		public void CopyFromNoHistory(PivotCacheGroupItems source) {
			InnerList.Capacity = source.Count;
			foreach (IPivotCacheRecordValue item in source) {
				// The list takes the result of Clone, not the source item.
				IPivotCacheRecordValue itemClone = item.Clone();
				this.AddWithoutHistoryAndNotifications(itemClone);
			}
		}
		#region AddFromHistoryTransaction
		public override IPivotCacheRecordValue DeserializeItem(IHistoryReader reader) {
			// Reads an int key and resolves it through the reader; an object that is not an
			// IPivotCacheRecordValue becomes null through the as cast.
			return reader.GetObject(reader.ReadInt32()) as IPivotCacheRecordValue;
		}
		#endregion
	}
}
