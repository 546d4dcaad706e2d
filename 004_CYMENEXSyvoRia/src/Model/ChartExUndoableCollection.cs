/*
 * Narrows the chart undoable collection to IChartEx owners and adds copying. CopyFrom clears this
 * collection and then adds, in order, a copy of each item of the other, made by the subclass's
 * CreateCopyOf. The integer index subclass copies values unchanged, writes and reads each item as
 * an Int32 for history, and reports no history-object support.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model {
	#region ChartExUndoableCollection<T> (abstract class)
	public abstract class ChartExUndoableCollection<T> : ChartBaseUndoableCollection<T>, ISupportsCopyFrom<ChartExUndoableCollection<T>> {
		protected ChartExUndoableCollection(IChartEx parent)
			: base(parent) {
		}
		/// <summary>
		/// The cast holds because the only constructor takes an IChartEx parent.
		/// </summary>
		protected internal new IChartEx Parent { get { return (IChartEx)base.Parent; } }
		#region ISupportsCopyFrom<ChartExUndoableCollection<T>> Members
		protected abstract T CreateCopyOf(T source);
		public void CopyFrom(ChartExUndoableCollection<T> other) {
			// Clearing first makes CopyFrom replace the current items instead of appending to
			// them.
			Clear();
			foreach (T item in other) {
				T itemCopy = CreateCopyOf(item);
				Add(itemCopy);
			}
		}
		#endregion
	}
	public class ChartExIdxUndoableCollection : ChartExUndoableCollection<int> {
		public ChartExIdxUndoableCollection(IChartEx parent) : base(parent) {
		}
		protected override int CreateCopyOf(int source) {
			// Integers are values, so the copy is the source itself.
			return source;
		}
		protected override void SerializeItem(CYMENEX.Office.History.IHistoryWriter writer, int item) {
			writer.Write(item);
		}
		public override int DeserializeItem(CYMENEX.Office.History.IHistoryReader reader) {
			return reader.ReadInt32();
		}
		protected override bool SupportsHistoryObjects { get { return false; } }
	}
	#endregion
}
