/*
 * Declares an enumerable set of grid intervals with a total extent and a count, which can be
 * extended to a last coordinate.
 */
using System.Collections.Generic;
using System.Collections;
using CYMENEX.SyvoRia.TileLayout;

namespace CYMENEX.SyvoRia.TileLayout {
	public interface IGridInterval : IEnumerable<GridInterval> {
		int Extent { get; }
		int Count { get; }
		void Extend(LayoutCoordinate last, int extent);
	}
}
