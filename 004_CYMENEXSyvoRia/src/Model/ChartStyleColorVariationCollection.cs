/*
 * Undoable list of transform collections used as color variations. Each inserted collection gets
 * this list's Parent after base insertion handling, and deserializing resolves an int key through
 * the history reader.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model {
	public class ChartStyleColorVariationCollection : ChartBaseUndoableCollection<ColorTransformCollection> {
		public ChartStyleColorVariationCollection(IChartBase parent)
			: base(parent) {
		}
		protected override void ProcessInsertedItem(ColorTransformCollection item) {
			base.ProcessInsertedItem(item);
			item.Parent = Parent;
		}
		public override ColorTransformCollection DeserializeItem(IHistoryReader reader) {
			return reader.GetObject(reader.ReadInt32()) as ColorTransformCollection;
		}
	}
}
