/*
 * Holds a chart's axes in an undoable, ordered collection and passes range-insert, range-remove
 * and sheet-remove notifications on to each axis. It also looks axes up by type or index and swaps
 * a pair of axes. Copying clones each axis onto this group's chart, then relinks each clone's
 * CrossesAxis by position. History writes each axis's crossed-axis id before its own id and
 * restores that link when reading.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.Office.History;
using CYMENEX.Office;
namespace CYMENEX.SyvoRia.Model {
	#region AxisGroup
	public class AxisGroup : UndoableCollection<AxisBase>, ISupportsCopyFrom<AxisGroup>, Utils.ISpreadsheetChildObject {
		readonly IChart parent;
		public AxisGroup(IChart parent)
			: base(parent.DocumentModel) {
			this.parent = parent;
		}
		#region ISpreadsheetChildObject implementation
		object Utils.ISpreadsheetChildObject.Parent { get { return parent; } }
		#endregion
		/// <summary>
		/// Returns the first axis of the given type, or null when none matches.
		/// </summary>
		public AxisBase Find(AxisDataType type) {
			foreach (AxisBase axis in InnerList)
				if (axis.AxisType == type)
					return axis;
			return null;
		}
		/// <summary>
		/// An out-of-range index yields null instead of throwing.
		/// </summary>
		public AxisBase GetItem(int index) {
			if (index < 0 || index >= Count)
				return null;
			return InnerList[index];
		}
		/// <summary>
		/// Moving the second axis to the front swaps a pair; any other count leaves the order
		/// unchanged.
		/// </summary>
		public void Reverse() {
			if (Count != 2)
				return;
			AxisBase axis = this[1];
			RemoveAt(1);
			Insert(0, axis);
		}
		public void OnRangeInserting(InsertRangeNotificationContext context) {
			foreach (AxisBase axis in InnerList)
				axis.OnRangeInserting(context);
		}
		public void OnRangeRemoving(RemoveRangeNotificationContext context) {
			foreach (AxisBase axis in InnerList)
				axis.OnRangeRemoving(context);
		}
		public void OnSheetRemoving(SheetRemovedFormulaWalker visitor) {
			foreach (AxisBase axis in InnerList)
				axis.OnSheetRemoving(visitor);
		}
		public void CopyFrom(AxisGroup value) {
			Guard.ArgumentNotNull(value, "value");
			Clear();
			int count = value.Count;
			for (int i = 0; i < count; i++) {
				AxisBase newAxis = value[i].CloneTo(parent);
				Add(newAxis);
			}
			// This runs after all clones exist: a source axis crossing source index 1 gets clone
			// 1. Crossed axes outside the source group are skipped.
			for (int i = 0; i < count; i++) {
				int indexOfCrossesAxis = value.IndexOf(value[i].CrossesAxis);
				if (indexOfCrossesAxis == -1)
					continue;
				this[i].CrossesAxis = this[indexOfCrossesAxis];
			}
		}
		#region History support
		protected override bool SupportsHistoryObjects { get { return true; } }
		protected override void RegisterItem(IHistoryWriter writer, AxisBase item) {
			base.RegisterItem(writer, item.CrossesAxis);
			base.RegisterItem(writer, item);
		}
		protected override void SerializeItem(IHistoryWriter writer, AxisBase item) {
			writer.Write(writer.GetObjectId(item.CrossesAxis));
			writer.Write(writer.GetObjectId(item));
		}
		/// <summary>
		/// Reads the two ids in the order SerializeItem wrote them; a null item is returned without
		/// setting a link.
		/// </summary>
		public override AxisBase DeserializeItem(IHistoryReader reader) {
			AxisBase crossesAxis = reader.GetObject(reader.ReadInt32()) as AxisBase;
			AxisBase item = reader.GetObject(reader.ReadInt32()) as AxisBase;
			if (item != null)
				item.CrossesAxis = crossesAxis;
			return item;
		}
		#endregion
	}
	#endregion
}
