/*
 * Places a fixed x coordinate relative to a box's horizontal bounds: 1 left of the box, 0 inside,
 * -1 right of it.
 */
using System;
using System.Drawing;

namespace CYMENEX.IxriVik.Layout {
	#region BoxAndPointXComparable
	public class BoxAndPointXComparable<T> : IComparable<T> where T : Box {
		readonly int x;
		public BoxAndPointXComparable(Point point) {
			this.x = point.X;
		}
		public int X { get { return x; } }
		public int CompareTo(T box) {
			Rectangle rec = box.Bounds;
			// Right is exclusive: with X = 10 and Width = 5, x = 14 gives 0 and x = 15 gives -1.
			if(x < rec.X)
				return 1;
			else if(x < rec.Right)
				return 0;
			else
				return -1;
		}
	}
	#endregion
}
