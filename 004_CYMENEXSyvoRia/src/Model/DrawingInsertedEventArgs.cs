/*
 * Drawing-insertion payload: the drawing goes to the base collection-changed class first, then the
 * insertion index is Guard-checked and exposed.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class DrawingInsertedEventArgs : DrawingObjectsCollectionChangedEventArgs {
		public DrawingInsertedEventArgs(int index, IDrawingObject drawing)
			: base(drawing) {
			Guard.ArgumentNonNegative(index, "index");
			Index = index;
		}
		public int Index { get; }
	}
}
