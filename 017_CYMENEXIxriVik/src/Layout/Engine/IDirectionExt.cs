/*
 * Extension helpers that route box-collection and rectangle queries through an IDirection, so
 * layout code can ask for first, last, start or end without branching on direction. Other helpers
 * copy bidi data onto a BoxInfo, produce inclusive index ranges in either order, mirror a list of
 * text areas in place, and collect text from boxes and table cells. Rectangle is a struct, so each
 * rectangle helper changes and returns a copy, and callers must use the returned value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Layout.VerticalBorders;


namespace CYMENEX.IxriVik.Layout.Engine {
	static class IDirectionExt {
		public static int FirstIndex(this IBoxCollectionVisualOrder boxes, IDirection direction) {
			return direction.GetFirstBoxIndex(boxes);
		}
		public static int LastIndex(this IBoxCollectionVisualOrder boxes, IDirection direction) {
			return direction.GetLastBoxIndex(boxes);
		}
		public static Box First(this IBoxCollectionVisualOrder boxes, IDirection direction) {
			return direction.GetFirstBox(boxes);
		}
		public static Box Last(this IBoxCollectionVisualOrder boxes, IDirection direction) {
			return direction.GetLastBox(boxes);
		}
		public static int Start(this Rectangle rect, IDirection direction) {
			return direction.GetStart(ref rect);
		}
		public static int End(this Rectangle rect, IDirection direction) {
			return direction.GetEnd(ref rect);
		}
		/// <summary>
		/// Only the start moves to the start of source along the given direction. The width and the
		/// other axis keep their values, as the IDirection implementation defines them.
		/// </summary>
		public static Rectangle SetStartFrom(this Rectangle rect, Rectangle source, IDirection direction) {
			direction.SetStart(ref rect, direction.GetStart(ref source));
			return rect;
		}
		public static Rectangle Offset(this Rectangle rect, int offset, IDirection direction) {
			direction.Offset(ref rect, offset);
			return rect;
		}
		public static Rectangle SetStart(this Rectangle rect, int start, IDirection direction) {
			direction.SetStart(ref rect, start);
			return rect;
		}
		public static Rectangle SetWidth(this Rectangle rect, int width, IDirection direction) {
			direction.SetWidth(ref rect, width);
			return rect;
		}
		/// <summary>
		/// Looks up the run at StartPos.RunIndex in the paragraph's piece table, then copies that
		/// run's bidi level and analyzer run index onto the box info.
		/// </summary>
		public static BoxInfo WithBidiLevel(this BoxInfo boxInfo, Paragraph paragraph) {
			TextRunBase textRun = paragraph.PieceTable.Runs[boxInfo.StartPos.RunIndex];
			boxInfo.BidiLevel = textRun.BidiLevel;
			boxInfo.AnalyzerRunIndex = textRun.AnalyzerRunIndex;
			return boxInfo;
		}
		/// <summary>
		/// These enumerations are lazy, so boxes and text are read only as the caller iterates.
		/// </summary>
		public static IEnumerable<Rectangle> Rects(this IEnumerable<Box> boxes) {
			foreach (Box box in boxes)
				yield return box.Bounds; 
		}
		public static IEnumerable<string> GetText(this IEnumerable<Box> boxes, Paragraph paragraph) {
			foreach (Box box in boxes)
				yield return box.GetText(paragraph.PieceTable);
		}
		public static IEnumerable<string> GetText(this IEnumerable<Box> boxes, PieceTable table) {
			foreach (Box box in boxes)
				yield return box.GetText(table);
		}
		/// <summary>
		/// Yields 0 to count-1, or count-1 down to 0 when reversed. A count of zero yields nothing.
		/// </summary>
		public static IEnumerable<int> Range(int count, bool reversed) {
			if (count == 0)
				return Enumerable.Empty<int>();
			return Range(0, count - 1, reversed);
		}
		/// <summary>
		/// Both ends are inclusive. When reversed, the ends are swapped if needed so counting
		/// always runs from the larger down, so Range(2, 4, true) yields 4, 3, 2. When not reversed
		/// and start &gt; end, nothing is yielded.
		/// </summary>
		public static IEnumerable<int> Range(int start, int end, bool reversed) {
			if (reversed) {
				if (start > end) {
					int tmp = start;
					start = end;
					end = tmp;
				}
				for (int i = end; i >= start; i--)
					yield return i;
			}
			else {
				for (int i = start; i <= end; i++)
					yield return i;
			}
		}
		/// <summary>
		/// Mirrors the areas inside their overall span shifted by offset: the widths and the gaps
		/// between areas are laid out in reverse order. For example, areas [0,10], [15,20], [30,40]
		/// with offset 0 have gaps 5 and 10. They become [0,10], [20,25], [30,40], with gap 10
		/// first and then gap 5. A single area is only shifted by offset; null or empty lists are
		/// left untouched.
		/// </summary>
		public static void ReverseLocations(this List<TextArea> list, int offset) {
			if (list == null || list.Count == 0) return;
			int[] spaces = new int[list.Count - 1];
			for (int j = 0; j < spaces.Length; j++) {
				spaces[j] = list[j + 1].Start - list[j].End;
			}
			// startLoc fills from the left and endLoc from the right, so each pass places one pair
			// from both ends.
			int startLoc = list[0].Start + offset;
			int endLoc = list[list.Count - 1].End + offset;
			for (int i = 0, j = list.Count - 1; i < list.Count / 2; i++, j--) {
				int iWidth = list[i].Width;
				int jWidth = list[j].Width;
				list[i] = new TextArea(startLoc, startLoc + jWidth);
				list[j] = new TextArea(endLoc - iWidth, endLoc);
				startLoc += jWidth + spaces[spaces.Length - 1 - i];
				endLoc -= iWidth + spaces[i];
			}
			// With an odd count the middle area is not visited by the loop, so it is placed at the
			// remaining startLoc.
			if ((list.Count & 0x01) == 0x01) {
				TextArea area = list[list.Count / 2];
				list[list.Count / 2] = new TextArea(startLoc, startLoc + area.Width);
			}
		}
		/// <summary>
		/// Returns the index of the first range whose first and last box indices are both
		/// non-negative, or -1 if there is no such range.
		/// </summary>
		public static int GetFirstValidRangeIndex(this List<RowBoxRange> ranges) {
			for (int i = 0; i < ranges.Count; i++) {
				RowBoxRange range = ranges[i];
				if (range.FirstBoxIndex < 0 || range.LastBoxIndex < 0)
					continue;
				return i;
			}
			return -1;
		}
		/// <summary>
		/// Shifts only X; the width and the vertical position stay the same.
		/// </summary>
		public static void OffsetHorizontal(this RowBoxRange range, int offset) {
			Rectangle bounds = range.Bounds;
			bounds.X += offset;
			range.Bounds = bounds;
		}
		public static void OffsetHorizontal(this Box box, int offset) {
			Rectangle bounds = box.Bounds;
			bounds.X += offset;
			box.Bounds = bounds;
		}
		/// <summary>
		/// Concatenates the text of every paragraph from the cell's start paragraph to its end
		/// paragraph, inclusive, without adding any separator.
		/// </summary>
		public static string GetText(this TableCell cell) {
			PieceTable table = cell.PieceTable;
			StringBuilder sb = new StringBuilder();
			for (var iParagraph = cell.StartParagraphIndex; iParagraph <= cell.EndParagraphIndex; iParagraph++) {
				Paragraph paragraph = table.Paragraphs[iParagraph];
				string text = table.GetParagraphText(paragraph);
				sb.Append(text);
			}
			return sb.ToString();
		}
		public static string GetText(this TableCellViewInfo cellInfo) {
			return cellInfo.Cell.GetText();
		}
	}
}
