/*
 * Finds which layout elements lie under a point and returns them as a chain of
 * RichEditHitTestResult nodes, innermost element first, each Next leading outward toward the page.
 * The public HitTest overloads set the shared strictHitTest flag, then descend through page areas,
 * columns, rows, tables, cells, boxes and characters, each level wrapping the result so far in a
 * new node. Exact search keeps only elements whose bounds contain the point; the other option
 * snaps to the nearest element by binary search along Y or X, ordered by HitTestComparableAxisX
 * and HitTestComparableAxisY. Reverse flips a chain to run outermost first.
 */
using System;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.Drawing;
using CYMENEX.IxriVik;
using System.Linq;

namespace CYMENEX.IxriVik {
    public class HitTestManager {
        /// <summary>
        /// Used only to split plain text boxes into character boxes when the descent reaches
        /// character level.
        /// </summary>
        readonly DocumentLayout documentLayout;
        public HitTestManager(DocumentLayout documentLayout) {
            this.documentLayout = documentLayout;
        }

		/// <summary>
		/// Set at the start of each public HitTest and read by the descent methods below, so those
		/// methods only give meaningful results when reached through a public HitTest call.
		/// </summary>
		bool strictHitTest = false;

		/// <summary>
		/// Layers are tested back to front and each hit wraps the chain so far, so whatever is
		/// tested last (foreground objects, floating tables, comments) ends up at the head. In
		/// exact mode a point outside the page starts with an empty chain, yet comments or floating
		/// objects can still add nodes.
		/// </summary>
		public RichEditHitTestResult HitTest(LayoutPage page, Point point, HitTestSearchOption findOption = HitTestSearchOption.Exact) {
			Guard.ArgumentNotNull(page, "page");
			this.strictHitTest = findOption == HitTestSearchOption.Exact;
			RichEditHitTestResult result;
			if (strictHitTest && !page.Bounds.Contains(point))
				result = null;
			else
				result = new RichEditHitTestResult(page);
			LayoutCommentsArea commentsArea = page.CommentsArea;
			// Inside the comments area the remaining page layers are searched in exact mode so
			// nothing snaps toward page content; the caller's option is restored before the
			// comments themselves are searched.
			if (commentsArea != null && commentsArea.Bounds.Contains(point)) {
				result = new RichEditHitTestResult(commentsArea, result);
				this.strictHitTest = true;
			}
			result = HitTestFloatingObjects(page.BackgroundFloatingObjects, point, result);
			bool shouldHitTestHeaderAndFooter = false;
			LayoutHeader header = page.Header;
			// In nearest mode any point above the header's bottom counts, even one above the page;
			// exact mode also requires the point at or below the header's top. The footer test
			// mirrors this from the footer's top.
			if (header != null && header.Bounds.Bottom > point.Y && (!strictHitTest || header.Bounds.Top <= point.Y)) {
				shouldHitTestHeaderAndFooter = true;
				result = HitTestPageArea(header, point, result);
			}
			LayoutFooter footer = page.Footer;
			if (footer != null && footer.Bounds.Top <= point.Y && (!strictHitTest || footer.Bounds.Bottom > point.Y)) {
				shouldHitTestHeaderAndFooter = true;
				result = HitTestPageArea(footer, point, result);
			}
			LayoutFrameCollection frames = page.Frames;
			if (frames != null)
				result = HitTestFrames(frames, point, result);
			// A header or footer hit replaces the main page areas and also skips the comments
			// search further down.
			if (!shouldHitTestHeaderAndFooter) {
				result = HitTestPageAreas(page, point, result);
			}
			result = HitTestNotes(page.Footnotes, point, result);
			result = HitTestNotes(page.Endnotes, point, result);
			result = HitTestFloatingObjects(page.FloatingObjects, point, result);
			result = HitTestFloatingObjects(page.ForegroundFloatingObjects, point, result);
			result = HitTestFloatingTables(page.FloatingTables, point, result);
			if (!shouldHitTestHeaderAndFooter && page.CommentsArea != null) {
				this.strictHitTest = findOption == HitTestSearchOption.Exact;
				result = HitTestComments(page, point, findOption, result);
			}
			return result;
		}

		/// <summary>
		/// Every frame containing the point is descended, not just the first, so overlapping frames
		/// all join the chain with the last one in the collection at the head.
		/// </summary>
		private RichEditHitTestResult HitTestFrames(LayoutFrameCollection frames, Point point, RichEditHitTestResult result) {
			int count = frames.Count;
			for (int i = 0; i < count; i++) {
				if (frames[i].Bounds.Contains(point)) {
					result = HitTestFrame(frames[i], point, result);
				}
			}
			return result;
		}

		private RichEditHitTestResult HitTestFrame(LayoutFrame frame, Point point, RichEditHitTestResult result) {
			result = new RichEditHitTestResult(frame, result);
			return HitTestTableAndRowCollection(frame.Tables, frame.Rows, point, result);
		}
		/// <summary>
		/// Same pattern as frames: each floating table holding the point adds itself and then its
		/// content.
		/// </summary>
		private RichEditHitTestResult HitTestFloatingTables(LayoutFloatingTableCollection tables, Point point, RichEditHitTestResult result) {
			foreach (LayoutFloatingTable item in tables) {
				if (item.Bounds.Contains(point))
					result = HitTestFloatingTable(item, point, result);
			}
			return result;
		}

		private RichEditHitTestResult HitTestFloatingTable(LayoutFloatingTable table, Point point, RichEditHitTestResult  result) {
			result = new RichEditHitTestResult(table, result);
			return HitTestTableAndRowCollection(table.Content.Tables, table.Content.Rows, point, result);
		}

		private RichEditHitTestResult HitTestNotes(LayoutNoteCollection notes, Point point, RichEditHitTestResult result) {
			foreach (LayoutNote item in notes) {
				if (item.Bounds.Contains(point))
					result = HitTestNote(item, point, result);
			}
			return result;
		}

		private RichEditHitTestResult HitTestNote(LayoutNote note, Point point, RichEditHitTestResult result) {
			result = new RichEditHitTestResult(note, result);
			return HitTestTableAndRowCollection(note.Tables, note.Rows, point, result);
		}


		public RichEditHitTestResult HitTest(LayoutPageAreaBase pageArea, Point point, HitTestSearchOption findOption = HitTestSearchOption.Exact) {
			Guard.ArgumentNotNull(pageArea, "pageArea");
			RichEditHitTestResult result = null;
			this.strictHitTest = findOption == HitTestSearchOption.Exact;
			return HitTestPageArea(pageArea, point, result);
		}

		/// <summary>
		/// Tests the object's corner polygon rather than its bounds, so rotated shapes are hit by
		/// their real outline. For a text box the point is mapped through the inverted rotation
		/// matrix into the box's unrotated space and truncated to whole units before its tables and
		/// rows are searched.
		/// </summary>
		RichEditHitTestResult HitTestFloatingObjects(LayoutFloatingObjectCollection floatingObjects, Point point, RichEditHitTestResult result = null) {
			int count = floatingObjects.Count;
			for (int i = 0; i < count; i++) {
				LayoutFloatingObject fObject = floatingObjects[i];
				if (PointInFloatingObject(fObject.GetCoordinates(), point)) {
					LayoutTextBox textBox = fObject as LayoutTextBox;
					result = new RichEditHitTestResult(fObject, result);
					if (fObject.Type == LayoutType.TextBox) {
						DXMatrix matrix = fObject.GetRotationMatrix();
						matrix.Invert();
						PointF[] points = new PointF[] { point };
						matrix.TransformPoints(points);
						Point tempPoint = new Point((int)points[0].X, (int)points[0].Y);
						result = HitTestTableAndRowCollection(textBox.Tables, textBox.Rows, tempPoint, result);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Expects four corners in order and checks which side of each edge the point lies on via a
		/// 2D cross product; inside when all four signs agree in either winding, with zero (on an
		/// edge line) counting as inside. Corners (0,0),(10,0),(10,10),(0,10): point (5,5) gives 50
		/// for every term, inside; point (15,5) gives 50 then -50, outside.
		/// </summary>
		internal bool PointInFloatingObject(Point[] polygon, Point point) {
			double abc = (double)((polygon[0].X - point.X) * (polygon[1].Y - polygon[0].Y) - (polygon[1].X - polygon[0].X) * (polygon[0].Y - point.Y));
			double bcd = (double)((polygon[1].X - point.X) * (polygon[2].Y - polygon[1].Y) - (polygon[2].X - polygon[1].X) * (polygon[1].Y - point.Y));
			double cda = (double)((polygon[2].X - point.X) * (polygon[3].Y - polygon[2].Y) - (polygon[3].X - polygon[2].X) * (polygon[2].Y - point.Y));
			double dab = (double)((polygon[3].X - point.X) * (polygon[0].Y - polygon[3].Y) - (polygon[0].X - polygon[3].X) * (polygon[3].Y - point.Y));

			if ((abc >= (double)0 && bcd >= (double)0 && cda >= (double)0 && dab >= (double)0) || (abc <= (double)0 && bcd <= (double)0 && cda <= (double)0 && dab <= (double)0)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only the first comment whose bounds hold the point is used, and within it the first
		/// column holding the point is searched like a page column.
		/// </summary>
		RichEditHitTestResult HitTestComments(LayoutPage page, Point point, HitTestSearchOption findOption, RichEditHitTestResult result) {
			LayoutCommentCollection comments = page.CommentsArea.Comments;
			foreach (LayoutComment comment in comments) {
				if (comment.Bounds.Contains(point)) {
					result = new RichEditHitTestResult(comment, result);
					return HitTestComment(comment, point, findOption, result);
				}
			}
			return result;
		}

		RichEditHitTestResult HitTestComment(LayoutComment comment, Point point, HitTestSearchOption findOption, RichEditHitTestResult result) {
			LayoutColumnCollection columns = comment.Columns;
			foreach (LayoutColumn column in columns) {
				if (column.Bounds.Contains(point)) {
					return HitTestColumn(column, point, result);
				}
			}
			return result;
		}


		/// <summary>
		/// The area search always runs in nearest mode, so a page with any areas always picks one:
		/// the area spanning the point's Y, else the next one below it, else the last.
		/// </summary>
		RichEditHitTestResult HitTestPageAreas(LayoutPage page, Point point, RichEditHitTestResult result) {
			LayoutPageAreaCollection pageAreas = page.PageAreas;
			int pageAreaIndex = BinarySearch(pageAreas, 0, pageAreas.Count, new HitTestComparableAxisY(point.Y), false);
			if (pageAreaIndex < 0)
				return result;
			result = HitTestPageArea(pageAreas[pageAreaIndex], point, result);
			return result;
		}

		/// <summary>
		/// The area node is added only in nearest mode or when the point lies inside it, while the
		/// column is always chosen by nearest X: a point in a gap goes to the column on its right,
		/// or to the last column if it lies past them all.
		/// </summary>
		RichEditHitTestResult HitTestPageArea(LayoutPageAreaBase pageArea, Point point, RichEditHitTestResult result) {
			if (!strictHitTest || pageArea.Bounds.Contains(point))
				result = new RichEditHitTestResult(pageArea, result);
			LayoutColumn column = (LayoutColumn)HitTestLayoutElementCollection(pageArea.Columns, point, new HitTestComparableAxisX(point.X), false);
			if (column != null) {
				result = HitTestColumn(column, point, result);
			}
			return result;
		}

		/// <summary>
		/// A line-number box under the point ends the descent there, with nothing added beneath it;
		/// otherwise the column's tables and rows are searched.
		/// </summary>
		RichEditHitTestResult HitTestColumn(LayoutColumn column, Point point, RichEditHitTestResult result) {
			if (!strictHitTest || column.Bounds.Contains(point))
				result = new RichEditHitTestResult(column, result);
			int posY = point.Y;
			LayoutElementBase item;
			item = HitTestLayoutElementCollection(column.LineNumbers, point, new HitTestComparableAxisY(posY), strictHitTest);
			if (item != null) {
				return new RichEditHitTestResult(item, result);
			}
			result = HitTestTableAndRowCollection(column.Tables, column.Rows, point, result);
			return result;
		}
		/// <summary>
		/// Chooses between the paragraph rows and tables of one container. The rows' overall top
		/// and bottom are recorded; with no rows they become int.MaxValue and int.MinValue, so in
		/// nearest mode the first table always qualifies.
		/// </summary>
		RichEditHitTestResult HitTestTableAndRowCollection(LayoutTableCollection tables, LayoutRowCollection rows, Point point, RichEditHitTestResult result) {
			int posY = point.Y;
			int firstYSearchIndex;
			int lastYSearchIndex;
			LayoutRow movePosNearestRow = null;
			if (rows != null && rows.Count > 0) {
				firstYSearchIndex = rows[0].Bounds.Top;
				lastYSearchIndex = rows[rows.Count - 1].Bounds.Bottom;
				int index = BinarySearch(rows, 0, rows.Count, new HitTestComparableAxisY(posY), strictHitTest);
				if (index >= 0) {
					// In exact mode a row spanning the point's Y wins outright and tables are
					// never examined; the row node is added only when its full bounds hold the
					// point, but its boxes are searched either way.
					if (strictHitTest) {
						if (rows[index].Bounds.Contains(point))
							result = new RichEditHitTestResult(rows[index], result);
						return HitTesLayoutRow(rows[index], point, result);
					}
					// In nearest mode the nearest row is kept as a fallback, used only if no table
					// qualifies.
					movePosNearestRow = rows[index];
				}
			}
			else {
				firstYSearchIndex = int.MaxValue;
				lastYSearchIndex = int.MinValue;
			}
			int count = tables.Count;
			bool stillProcessing = false;
			// The first qualifying table wins. Exact mode needs its bounds to contain the point;
			// nearest mode also accepts a table whose top-to-bottom span includes the point's Y,
			// one starting above the first row with the point above it, or one ending below the
			// last row with the point at or below its top. Rows spanning Y 100 to 300 and a table
			// from 300 to 400 with the point at Y 450 pick the table.
			for (int i = 0; i < count; i++) {
				if (stillProcessing && !tables[i].Bounds.Contains(point))
					continue;
				if (!stillProcessing && strictHitTest && !tables[i].Bounds.Contains(point))
					continue;
				var tableBoundsTop = tables[i].Bounds.Top;
				var tableBoundsBottom = tables[i].Bounds.Bottom;
				bool isInBoudns = posY >= tableBoundsTop && posY <= tableBoundsBottom;
				bool tableAboveTheRow = firstYSearchIndex > tableBoundsTop && tableBoundsTop > point.Y;
				bool tableBelowTheRow = lastYSearchIndex < tableBoundsBottom && point.Y >= tableBoundsTop;
				if (!stillProcessing && !strictHitTest && !isInBoudns && !tableAboveTheRow && !tableBelowTheRow)
					continue;
				result = new RichEditHitTestResult(tables[i], result);
				return HitTestLayoutTable(tables[i], point, result);
			}
			if (movePosNearestRow != null) {
				result = new RichEditHitTestResult(movePosNearestRow, result);
				return HitTesLayoutRow(movePosNearestRow, point, result);
			}
			return result;
		}

		/// <summary>
		/// The table row is found by Y in the current mode; a miss leaves the chain ending at the
		/// table.
		/// </summary>
		RichEditHitTestResult HitTestLayoutTable(LayoutTable table, Point point, RichEditHitTestResult result) {
			LayoutTableRow tableRow = (LayoutTableRow)HitTestLayoutElementCollection(table.TableRows, point, new HitTestComparableAxisY(point.Y), strictHitTest);
			if (tableRow != null) {
				result = new RichEditHitTestResult(tableRow, result);
				return HitTestLayoutTableRow(tableRow, point, result);
			}
			return result;
		}

		/// <summary>
		/// A cell is taken when the point's X lies inside it, or when the X lies outside the row's
		/// horizontal extent so nearest snapping applies. When the X is inside the row but the
		/// found cell does not cover it, or no cell is found while the point is inside the table,
		/// the same point is retried on the row above, recursively up to the first row, with the
		/// chain passed on unchanged.
		/// </summary>
		RichEditHitTestResult HitTestLayoutTableRow(LayoutTableRow tableRow, Point point, RichEditHitTestResult result) {
			LayoutElementBase item = (LayoutElementBase)HitTestLayoutElementCollection(tableRow.TableCells, point, new HitTestComparableAxisX(point.X), strictHitTest);
			LayoutTable parentTable = (LayoutTable)tableRow.Parent;
			if (item == null) {
				if (!parentTable.Bounds.Contains(point))
					return result;
			}
			else {
				// Each Contains call fixes Y at the element's own top, so only X is tested.
				if (!tableRow.Bounds.Contains(point.X, tableRow.Bounds.Y) || item.Bounds.Contains(point.X, item.Bounds.Y)) {
					result = new RichEditHitTestResult(item, result);
					return HitTestTableCell((LayoutTableCell)item, point, result);
				}
			}
			int ind = parentTable.TableRows.IndexOf(tableRow);
			if(ind > 0)
				return HitTestLayoutTableRow(parentTable.TableRows[ind - 1], point, result);
			return result;
		}

		/// <summary>
		/// Calling back into HitTestTableAndRowCollection lets tables nest to any depth.
		/// </summary>
		RichEditHitTestResult HitTestTableCell(LayoutTableCell tableCell, Point point, RichEditHitTestResult result) {
			return HitTestTableAndRowCollection(tableCell.NestedTables, tableCell.Rows, point, result);
		}

		/// <summary>
		/// A numbering mark under the point is returned directly and the row's boxes are not
		/// searched.
		/// </summary>
		RichEditHitTestResult HitTesLayoutRow(LayoutRow row, Point point, RichEditHitTestResult result) {
			NumberingListMarkBox numberingBox = row.NumberingListBox;
			if (numberingBox != null && numberingBox.Bounds.Contains(point))
				return new RichEditHitTestResult(numberingBox, result);
			LayoutElementBase item;
			item = HitTestLayoutElementCollection(row.Boxes, point, new HitTestComparableAxisX(point.X), strictHitTest);
			if (item != null) {
				result = new RichEditHitTestResult(item, result);
				return HitTestBox((Box)item, point, result);
			}
			return result;
		}

		/// <summary>
		/// Only plain text boxes are split into characters, through the document layout; a
		/// character found by X becomes the head. Other box types end the chain at the box.
		/// </summary>
		RichEditHitTestResult HitTestBox(Box box, Point point, RichEditHitTestResult result) {
			PlainTextBox plainTextBox = box as PlainTextBox;
			if (plainTextBox != null) {
				CharacterBoxCollection characters = documentLayout.Split(plainTextBox);
				LayoutElementBase item = HitTestLayoutElementCollection(characters, point, new HitTestComparableAxisX(point.X), strictHitTest);
				if (item != null) {
					return new RichEditHitTestResult(item, result);
				}
			}
			return result;
		}

		/// <summary>
		/// A null collection gives null. In exact mode the element found along the axis must also
		/// contain the point in both directions; in nearest mode any non-empty collection yields an
		/// element.
		/// </summary>
		LayoutElementBase HitTestLayoutElementCollection<T>(LayoutElementCollection<T> collection, Point point, IComparable<T> predicate, bool strictHitTest) where T : LayoutElementBase {
			if (collection != null) {
				int index = BinarySearch<T>(collection, 0, collection.Count, predicate, strictHitTest);
				if (index >= 0) {
					if (!strictHitTest || (strictHitTest && collection[index].Bounds.Contains(point)))
						return collection[index];
				}
			}
			return null;
		}

		RichEditHitTestResult HitTestParagraphFrame(ParagraphFrameBox paragraphFrameBox, Point point, HitTestSearchOption findOption, RichEditHitTestResult result) {
			return new RichEditHitTestResult(paragraphFrameBox, result);
		}

		RichEditHitTestResult HitTestLineNumberBox(LineNumberBox item, Point point, RichEditHitTestResult result) {
			return new RichEditHitTestResult(item, result);
		}

		/// <summary>
		/// Returns the matching index, or -1 for an empty collection or an exact-mode miss. In
		/// nearest mode a miss gives the first element beyond the position, clamped to the last
		/// when the position lies past them all. Rows spanning Y 0–10, 10–20 and 30–40: Y 25 gives
		/// index 2, and Y 50 also gives 2.
		/// </summary>
		internal int BinarySearch<T>(ISimpleCollection<T> collection, int startIndex, int count, IComparable<T> predicate, bool strictHitTest) {
			if (collection.Count <= 0)
				return -1;
			int result = this.BinarySearchCore<T>(collection, predicate, startIndex, count - 1);
			if (result >= 0)
				return result;
			if (strictHitTest)
				return -1;
			if (result == ~collection.Count) {
				return (collection.Count - 1);
			}
			return ~result;
		}

		/// <summary>
		/// The collection must be sorted along the axis. A negative comparison means the element
		/// lies before the position, so the search moves right; a miss returns the bitwise
		/// complement of the insertion index.
		/// </summary>
		internal int BinarySearchCore<T>(ISimpleCollection<T> list, IComparable<T> predicate, int startIndex, int endIndex) {
			int lo = startIndex;
			int hi = endIndex;
			while (lo <= hi) {

				int i = lo + ((hi - lo) >> 1);
				int c = predicate.CompareTo(list[i]);

				if (c == 0)
					return i;
				if (c < 0)
					lo = i + 1;
				else
					hi = i - 1;
			}
			return ~lo;
		}

		bool PageOrCommentAreaContainsPoint(LayoutPage page, LayoutCommentsArea commentsArea, Point point) {
			if (page != null && page.Bounds.Contains(point))
				return true;
			if (commentsArea != null && commentsArea.Bounds.Contains(point))
				return true;
			return false;
		}
	}
    /// <summary>
    /// Treats each element as the half-open span from Left up to but excluding Right, so a position
    /// on a shared edge belongs to the element starting there.
    /// </summary>
    internal class HitTestComparableAxisX : IComparable<LayoutElement> {
        readonly int pos;
        public HitTestComparableAxisX(int pos) {
            this.pos = pos;
        }
        public int CompareTo(LayoutElement element) {
            if (element.Bounds.Left > pos)
                return +1;
            if (element.Bounds.Right <= pos)
                return -1;
            return 0;
        }
    }
    /// <summary>
    /// Same half-open rule on the vertical axis: Top inclusive, Bottom exclusive.
    /// </summary>
    internal class HitTestComparableAxisY : IComparable<LayoutElement> {
        readonly int pos;
        public HitTestComparableAxisY(int pos) {
            this.pos = pos;
        }
        public int CompareTo(LayoutElement element) {
            if (element.Bounds.Top > pos)
                return +1;
            if (element.Bounds.Bottom <= pos)
                return -1;
            return 0;
        }
    }
    #region RichEditHitTestResult
    /// <summary>
    /// Immutable singly linked node; chains are built by wrapping, so the head is the most recently
    /// found element.
    /// </summary>
    public class RichEditHitTestResult {
        /// <summary>
        /// Walks the chain once, wrapping each element around the reversed chain built so far:
        /// character, row, column, page comes back as page, column, row, character. A null input
        /// returns null.
        /// </summary>
        public static RichEditHitTestResult Reverse(RichEditHitTestResult originalResult) {
            if (originalResult == null)
                return null;
            RichEditHitTestResult reversedResult = new RichEditHitTestResult(originalResult.LayoutElement);
            while (originalResult.Next != null) {
                originalResult = originalResult.Next;
                reversedResult = new RichEditHitTestResult(originalResult.LayoutElement, reversedResult);
            }
            return reversedResult;
        }

        readonly RichEditHitTestResult nextResult;
        readonly LayoutElement layoutElement;

        internal RichEditHitTestResult(LayoutElement layoutElement, RichEditHitTestResult nextResult = null) {
            this.layoutElement = layoutElement;
            this.nextResult = nextResult;
        }

        public RichEditHitTestResult Next { get { return this.nextResult; } }
        public LayoutElement LayoutElement { get { return layoutElement; } }
    }
    #endregion
}
