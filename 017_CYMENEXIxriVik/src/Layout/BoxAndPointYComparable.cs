/*
 * Places a fixed y coordinate relative to a box's vertical bounds: 1 above the box, 0 inside, -1
 * below it.
 */
using System;
using System.Drawing;

namespace CYMENEX.IxriVik.Layout {
	#region BoxAndPointYComparable
	public class BoxAndPointYComparable<T> : IComparable<T> where T : Box {
		readonly int y;
		public BoxAndPointYComparable(Point point) {
			this.y = point.Y;
		}
		public int Y { get { return y; } }
		public int CompareTo(T box) {
			Rectangle rec = box.Bounds;
			// Bottom is exclusive: with Y = 20 and Height = 10, y = 29 gives 0 and y = 30 gives
			// -1.
			if(y < rec.Y)
				return 1;
			else if(y < rec.Bottom)
				return 0;
			else
				return -1;
		}
	}
	#endregion
}
