/*
 * A selection rectangle within a row between two character-level positions, ordered by x so that
 * either position can be the leftmost. Update takes the left character's left edge and top and the
 * right character's right edge and bottom. When the row holds hyphenation and the end character
 * ends where the row's last box begins, it widens to that last box.
 */
namespace CYMENEX.IxriVik.Layout {
	using System.Diagnostics;
	using System.Drawing;
	using CYMENEX.IxriVik.Export;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Internal;
	using CYMENEX.Utils;

	public class RowSelectionLayout : RowSelectionLayoutBase {
		readonly DocumentLayoutPosition start;
		readonly DocumentLayoutPosition end;
		public RowSelectionLayout(DocumentLayoutPosition start, DocumentLayoutPosition end, Page page)
			: base(page, start.TableCell, start.PieceTable.ContentType) {
			Guard.ArgumentNotNull(start, "start");
			Guard.ArgumentNotNull(end, "end");
			Debug.Assert(start.IsValid(DocumentLayoutDetailsLevel.Character));
			Debug.Assert(end.IsValid(DocumentLayoutDetailsLevel.Character));
			this.start = start;
			this.end = end;
		}
		public DocumentLayoutPosition Start { get { return start; } }
		public DocumentLayoutPosition End { get { return end; } }
		internal override DocumentLogPosition StartLogPosition { get { return Start.LogPosition; } }
		internal override DocumentLogPosition EndLogPosition { get { return End.LogPosition; } }
		#region ISelectionLayoutItem Members
		public override bool Update() {
			// The character with the smaller x gives the left edge, and when x is equal the end
			// character is used.
			Rectangle startBounds = start.Character.Bounds.X < end.Character.Bounds.X ? start.Character.Bounds : end.Character.Bounds;
			Rectangle endBounds = GetEndCharacterBounds();
			// With the start character at x=40..50 and the end character at x=20..30, the left
			// edge is 20 from the end, the right edge is 50 from the start, and the width is 30.
			Bounds = new Rectangle(startBounds.Left, startBounds.Top, endBounds.Right - startBounds.Left, endBounds.Bottom - startBounds.Top);
			UpdateBoundsInVerticalCell();
			return true;
		}
		#endregion
		Rectangle GetEndCharacterBounds() {
			// This mirrors the left-edge choice, so when x is equal the start character gives the
			// right edge.
			Rectangle endBounds = start.Character.Bounds.X >= end.Character.Bounds.X ? start.Character.Bounds : end.Character.Bounds;
			if (ShouldExtendSelectionForHyphenation())
				endBounds = end.Row.Boxes.Last.Bounds;
			return endBounds;
		}
		bool ShouldExtendSelectionForHyphenation() {
			if (!end.Row.ContainsHyphenation)
				return false;
			// True only when the end character ends exactly at the start of the row's last box, so
			// the selection then reaches across that box.
			return end.Character.EndPos == end.Row.Boxes.Last.StartPos;
		}
	}
}
