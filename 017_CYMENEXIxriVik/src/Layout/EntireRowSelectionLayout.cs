/*
 * A selection rectangle that covers a whole row, from the left edge of the row's first visual box
 * to the right edge of its last box, at full row height. Start and end must lie in the same row.
 * They are kept for their log positions, and Update reads the row from Start.
 */
namespace CYMENEX.IxriVik.Layout {
	using System.Diagnostics;
	using System.Drawing;
	using CYMENEX.IxriVik.Internal;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.Utils;

	public class EntireRowSelectionLayout : RowSelectionLayoutBase {
		readonly DocumentLayoutPosition start;
		readonly DocumentLayoutPosition end;
		public EntireRowSelectionLayout(DocumentLayoutPosition start, DocumentLayoutPosition end, Page page)
			: base(page, start.TableCell, start.PieceTable.ContentType) {
			Guard.ArgumentNotNull(start, "start");
			Guard.ArgumentNotNull(end, "end");
			// Both positions must be resolved at least to row level and share one row, but these
			// checks run only in debug builds.
			Debug.Assert(start.IsValid(DocumentLayoutDetailsLevel.Row));
			Debug.Assert(end.IsValid(DocumentLayoutDetailsLevel.Row));
			Debug.Assert(start.Row == end.Row);
			this.start = start;
			this.end = end;
		}
		public DocumentLayoutPosition Start { get { return start; } }
		public DocumentLayoutPosition End { get { return end; } }
		internal override DocumentLogPosition StartLogPosition { get { return Start.LogPosition; } }
		internal override DocumentLogPosition EndLogPosition { get { return End.LogPosition; } }
		#region ISelectionLayoutItem Members
		public override bool Update() {
			IBoxCollectionVisualOrder boxes = Start.Row.Boxes;
			Rectangle startBounds = boxes.First.Bounds;
			Rectangle endBounds = boxes.Last.Bounds;
			Rectangle rowBounds = Start.Row.Bounds;
			// If the first box starts at x=10 and the last box ends at x=200, the rectangle starts
			// at x=10 with width 190, and its top and height come from the row.
			Bounds = new Rectangle(startBounds.Left, rowBounds.Top, endBounds.Right - startBounds.Left, rowBounds.Height);
			// Runs after Bounds is assigned so the vertical-cell adjustment works on the new
			// rectangle.
			UpdateBoundsInVerticalCell();
			return true;
		}
		#endregion
	}
}
