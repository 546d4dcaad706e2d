/*
 * Undoable list of palette colors. Deserializing reads an int key from the history reader,
 * resolves it, and yields null unless the object is a DrawingColor.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Model {
	public class ChartStyleColorCollection : ChartBaseUndoableCollection<DrawingColor> {
		public ChartStyleColorCollection(IChartBase parent)
			: base(parent) {
		}
		public override DrawingColor DeserializeItem(IHistoryReader reader) {
			return reader.GetObject(reader.ReadInt32()) as DrawingColor;
		}
	}
}
