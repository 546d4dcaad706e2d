/*
 * Sorts border line boxes into a grid set, for the two hair grid line styles, and a cell set for
 * every other style; Count sums both sets.
 */
using CYMENEX.Export.Xl;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public class BordersInfo {
		readonly IBorderLineBoxes cellBorders = new BorderLineBoxes();
		readonly IBorderLineBoxes gridBorders = new BorderLineBoxes();
		public IBorderLineBoxes CellBorders { get { return cellBorders; } }
		public IBorderLineBoxes GridBorders { get { return gridBorders; } }
		public int Count { get { return CellBorders.Count + GridBorders.Count; } }
		public void AddBorderLineBox(BorderLineBox box) {
			if (HasGridStyle(box))
				gridBorders.Add(box);
			else
				cellBorders.Add(box);
		}
		/// <summary>
		/// A grid box is dropped when the previous box is also grid-styled and has the same last
		/// grid index. A cell box is kept after a grid box, when the style or color changes, or
		/// when it starts beyond the previous box's last grid index.
		/// </summary>
		public void AddBorderLineBox(BorderLineBox addedBox, BorderLineBox lastBox) {
			bool lastHasGridStyle = HasGridStyle(lastBox);
			if (HasGridStyle(addedBox)) {
				if (!lastHasGridStyle || !CheckEqualsGridLine(addedBox, lastBox))
					gridBorders.Add(addedBox);
			}
			else {
				if (lastHasGridStyle || CheckCellDifferences(addedBox, lastBox))
					cellBorders.Add(addedBox);
			}
		}
		bool HasGridStyle(BorderLineBox box) {
			return box.LineStyle == XlBorderLineStyle.HairFrameGrid || box.LineStyle == XlBorderLineStyle.HairGrid;
		}
		bool CheckEqualsGridLine(BorderLineBox addedBox, BorderLineBox lastBox) {
			return (addedBox.LastGridIndex == lastBox.LastGridIndex);
		}
		bool CheckCellDifferences(BorderLineBox addedBox, BorderLineBox lastBox) {
			return !(addedBox.LineStyle == lastBox.LineStyle && addedBox.ColorIndex == lastBox.ColorIndex) || addedBox.FirstGridIndex > lastBox.LastGridIndex;
		}
	}
}
