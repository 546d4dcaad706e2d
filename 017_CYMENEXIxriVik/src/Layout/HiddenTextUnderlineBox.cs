/*
 * Holds the horizontal start and end of one underline drawn beneath hidden text, plus its offset
 * from the bottom, with a plain list type for a group of them.
 */
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Layout {
	public class HiddenTextUnderlineBox {
		readonly int start;
		readonly int end;
		readonly int bottomOffset;
		#region Properties
		public int Start { get { return start; } }
		public int End { get { return end; } }
		public int BottomOffset { get { return bottomOffset; } }
		#endregion
		/// <summary>
		/// The bottom argument is stored as the bottom offset unchanged.
		/// </summary>
		public HiddenTextUnderlineBox(int start, int end, int bottom) {
			this.start = start;
			this.end = end;
			this.bottomOffset = bottom;
		}
	}
	public class HiddenTextUnderlineBoxCollection : List<HiddenTextUnderlineBox> {
	}
}
