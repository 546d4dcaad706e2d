/*
 * Places a fixed formatter position relative to a box's span. It returns 1 when the box starts
 * after the position, 0 when the position falls inside the inclusive span from the box's first to
 * last position, and -1 when the box ends before it.
 */
using System;

namespace CYMENEX.IxriVik.Layout {
	using CYMENEX.IxriVik.Layout.Engine;
	#region BoxAndFormatterPositionComparable
	public class BoxAndFormatterPositionComparable<T> : IComparable<T> where T : Box {
		readonly FormatterPosition formatterPosition;
		public BoxAndFormatterPositionComparable(FormatterPosition formatterPosition) {
			this.formatterPosition = formatterPosition;
		}
		public FormatterPosition FormatterPosition { get { return formatterPosition; } }
		public int CompareTo(T box) {
			IxriVik.Layout.Engine.FormatterPosition firstPosition = box.GetFirstFormatterPosition();
			if(formatterPosition < firstPosition)
				return 1;
			else if(formatterPosition > firstPosition) {
				// The last position is read only once the position is known to lie past the box's
				// start.
				IxriVik.Layout.Engine.FormatterPosition lastPosition = box.GetLastFormatterPosition();
				if(formatterPosition <= lastPosition)
					return 0;
				else
					return -1;
			}
			else
				return 0;
		}
	}
	#endregion
}
