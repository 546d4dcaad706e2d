/*
 * Keeps paragraph frame boxes, exports and shifts them as a group, and removes or shortens them
 * when a paragraph range is invalidated.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Layout;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout.Export;
namespace CYMENEX.IxriVik.Layout {
	#region ParagraphFrameBoxCollection
	public class ParagraphFrameBoxCollection : List<ParagraphFrameBox> {
		public void ExportTo(IDocumentLayoutExporter exporter) {
			int count = Count;
			for (int i = 0; i < count; i++)
				exporter.ExportParagraphFrameBox(this[i]);
		}
		public void MoveVertically(int deltaY) {
			int count = Count;
			for (int i = 0; i < count; i++)
				this[i].MoveVertically(deltaY);
		}
		public void MoveHorizontally(int deltaX) {
			int count = Count;
			for (int i = 0; i < count; i++)
				this[i].MoveHorizontally(deltaX);
		}
		public void ClearInvalidatedParagraphFrames(ParagraphIndex from, ParagraphIndex to) {
			int fromBoxIndex = Algorithms.BinarySearchReverseOrder(this, new ParagraphFrameBoxAndParagraphIndexComparable(from));
			// When no box starts at from, the complement gives the insertion point. Past the end,
			// only the previous box is trimmed. If the box there starts after to, nothing is
			// invalidated.
			if (fromBoxIndex < 0) {
				fromBoxIndex = ~fromBoxIndex;
				if (fromBoxIndex >= Count) {
					TrimParagraphFrame(fromBoxIndex - 1, from - 1);
					return;
				}
				else
					if (this[fromBoxIndex].ParagraphIndex > to)
						return;
			}
			if (to == ParagraphIndex.MaxValue) {
				RemoveRange(fromBoxIndex, Count - fromBoxIndex);
				TrimParagraphFrame(fromBoxIndex - 1, from - 1);
			}
			else {
				// Walks backwards so RemoveAt does not shift boxes that are still to be checked.
				for (int i = Count - 1; i >= fromBoxIndex; i--) {
					if (this[i].ParagraphIndex <= to)
						RemoveAt(i);
				}
				TrimParagraphFrame(fromBoxIndex - 1, from - 1);
			}
		}
		/// <summary>
		/// Makes the box before the removed ones end just before the invalidated range. For
		/// example, a box ending at 8 with from 5 ends at 4. Skipped when there is no such box or
		/// the original from was zero.
		/// </summary>
		void TrimParagraphFrame(int index, ParagraphIndex from) {
			if (index < 0)
				return;
			if (from < ParagraphIndex.Zero)
				return;
			ParagraphFrameBox box = this[index];
			if (box.LastParagraphIndex > from) 
				box.LastParagraphIndex = from;
		}
	}
	#endregion
}
