/*
 * Lays a table's leading rows out again at the top of a given table fragment. TableHeader walks
 * the table's fragments from the first one, building one TableHeaderPart per fragment and stacking
 * each part below the previous by passing the running height as its vertical offset. Each part
 * works out a drawing offset that maps its source rows onto the destination column, and applies
 * that offset to the paragraph frames, floating objects and comments it copies from those rows.
 * Also here are a row list with range removal and forward shifting, and sorted border X positions
 * that move together.
 */
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CYMENEX.IxriVik.Layout.TableLayout {
	#region TableRowViewInfoCollection

	/// <summary>
	/// Row list bound to a single table view info. Its slots may hold null, for example after
	/// ShiftForward.
	/// </summary>
	public class TableRowViewInfoCollection : List<TableRowViewInfoBase> {
		readonly TableViewInfo tableViewInfo;
		public TableRowViewInfoCollection(TableViewInfo tableViewInfo) {
			Guard.ArgumentNotNull(tableViewInfo, nameof(tableViewInfo));
			this.tableViewInfo = tableViewInfo;
		}

		public TableViewInfo TableViewInfo { get { return tableViewInfo; } }

		/// <summary>
		/// Returns null on an empty list instead of throwing.
		/// </summary>
		public TableRowViewInfoBase Last { get { return Count > 0 ? this[Count - 1] : null; } }
		public TableRowViewInfoBase First { get { return Count > 0 ? this[0] : null; } }

		/// <summary>
		/// Removes from the highest index down so lower indices stay valid; start 2, count 3
		/// removes 4, 3, 2. A count of 0 removes nothing.
		/// </summary>
		public void RemoveRows(int startRowIndex, int rowCount) {
			for (int i = startRowIndex + rowCount - 1; i >= startRowIndex; i--)
				RemoveAt(i);
		}
		/// <summary>
		/// Grows the list by delta slots and moves every row delta places later, leaving nulls in
		/// front: [A, B] with delta 2 becomes [null, null, A, B].
		/// </summary>
		public void ShiftForward(int delta) {
			Guard.ArgumentNonNegative(delta, nameof(delta));
			int originalCount = Count;
			for (int i = 0; i < delta; i++)
				Add(null);
			// Copies backward because each target index is above its source, so no row is
			// overwritten before it has moved.
			for (int i = originalCount - 1; i >= 0; i--) {
				this[i + delta] = this[i];
			}
			for (int i = 0; i < delta; i++)
				this[i] = null;
		}
	}
	#endregion

	#region VerticalPositionsSortedList
	/// <summary>
	/// MoveHorizontally adds the same delta to every stored value directly in the inner list. A
	/// uniform shift keeps the list sorted, so no re-sort is needed.
	/// </summary>
	public class VerticalPositionsSortedList : SortedList<int> {
		public void MoveHorizontally(int deltaX) {
			for (int i = 0; i < InnerList.Count; i++)
				InnerList[i] += deltaX;
		}

		/// <summary>
		/// Returns the derived type, so lists created through this factory keep MoveHorizontally.
		/// </summary>
		protected override SortedList<int> CreateEmptyList() {
			return new VerticalPositionsSortedList();
		}
	}
	#endregion

	#region VerticalBorderPositions
	/// <summary>
	/// Holds two position lists, and MoveHorizontally shifts both by the same delta.
	/// </summary>
	public class VerticalBorderPositions : ICloneable<VerticalBorderPositions> {
		readonly VerticalPositionsSortedList initialPositions;
		readonly VerticalPositionsSortedList alignmentedPositions;

		public VerticalBorderPositions(VerticalPositionsSortedList initialPositions, VerticalPositionsSortedList alignmentedPositions) {
			Guard.ArgumentNotNull(initialPositions, nameof(initialPositions));
			Guard.ArgumentNotNull(alignmentedPositions, nameof(alignmentedPositions));

			this.initialPositions = initialPositions;
			this.alignmentedPositions = alignmentedPositions;
		}

		public VerticalPositionsSortedList InitialPositions { get { return initialPositions; } }
		public VerticalPositionsSortedList AlignmentedPosition { get { return alignmentedPositions; } }

		public VerticalBorderPositions Clone() {
			// The casts rely on each list's Clone returning a VerticalPositionsSortedList.
			return new VerticalBorderPositions((VerticalPositionsSortedList)this.initialPositions.Clone(), (VerticalPositionsSortedList)this.alignmentedPositions.Clone());
		}
		public void MoveHorizontally(int deltaX) {
			InitialPositions.MoveHorizontally(deltaX);
			AlignmentedPosition.MoveHorizontally(deltaX);
		}
	}
	#endregion

	#region TableHeader
	public class TableHeader {
		readonly List<TableHeaderPart> parts = new List<TableHeaderPart>();

		public TableHeader(TableViewInfo destinationTable, int endRowIndex) {
			this.DestinationTable = destinationTable;

			// Part 0 always comes from the first fragment. The do-while adds at least one part and
			// stops once the next fragment starts below endRowIndex.
			TableViewInfo tableViewInfo = destinationTable.GetFirstTableViewInfo();
			int height = 0;
			do {
				int lastRowIndex = CalculateLastRowIndex(tableViewInfo);
				Debug.Assert(lastRowIndex >= 0);
				// endRowIndex is table-wide, so it is turned into an index local to this fragment.
				// With endRowIndex 3, TopRowIndex 0 and last full row 5, rows 0..3 are used.
				int rowIndex = Math.Min(lastRowIndex, endRowIndex - tableViewInfo.TopRowIndex);
				TableHeaderPart part = new TableHeaderPart(tableViewInfo, destinationTable, rowIndex, height);
				// The running height becomes the next part's verticalOffset, which stacks the
				// parts vertically.
				height += part.Bounds.Height;
				Parts.Add(part);
				tableViewInfo = tableViewInfo.NextTableViewInfo;
			} while (tableViewInfo.TopRowIndex <= endRowIndex);
			var bounds = Parts[0].Bounds;
			// X, Y and Width come from the first part, and the height is the sum over all parts.
			Bounds = new System.Drawing.Rectangle(bounds.X, bounds.Y, bounds.Width, height);
		}

		public List<TableHeaderPart> Parts { get { return parts; } }
		public System.Drawing.Rectangle Bounds { get; }
		public TableViewInfo DestinationTable { get; }

		public void CollectFloatingObjects(IDocumentFormattingContext context) {
			foreach (TableHeaderPart part in Parts)
				part.CollectFloatingObjects(context);
		}

		public void CollectComments(DocumentLayout documentLayout) {
			foreach (TableHeaderPart part in Parts)
				part.CollectComments(documentLayout);

		}

		/// <summary>
		/// Finds the last row with no empty cell. It returns -1 when every row has one, which the
		/// constructor asserts never happens.
		/// </summary>
		int CalculateLastRowIndex(TableViewInfo table) {
			for (int i = table.Rows.Count - 1; i >= 0; i--) {
				TableRowViewInfoBase row = table.Rows[i];
				if (!row.ContainsEmptyCell())
					return i;
			}
			return -1;
		}
	}
	#endregion

	#region TableHeaderPart
	public class TableHeaderPart {
		public TableHeaderPart(TableViewInfo sourceTable, TableViewInfo destinationTable, int endRowIndex, int verticalOffset) {
			this.SourceTable = sourceTable;
			this.DestinationTable = destinationTable;
			this.StartRowIndex = 0;
			this.EndRowIndex = endRowIndex;
			System.Drawing.Rectangle srcColumnBounds = SourceTable.Column.Bounds;
			var destColumnLocation = DestinationTable.Column.Bounds.Location;
			// First row's distance below the top of its source column.
			int firstSrcRowOffset = SourceTable.Rows[StartRowIndex].GetBounds().Y - srcColumnBounds.Y;
			int firstDestRowOffset = destColumnLocation.Y - srcColumnBounds.Y;
			// X maps the source column onto the destination column. Y also removes the first row's
			// offset and adds verticalOffset. With source column Y 100, first row Y 120,
			// destination column Y 50 and verticalOffset 0, Y = 0 - 20 - 50 = -70, so the row at
			// 120 lands at 50.
			this.DrawingOffset = new System.Drawing.Point(destColumnLocation.X - srcColumnBounds.X, verticalOffset - firstSrcRowOffset + firstDestRowOffset);

			// Bounds uses the smallest row X and the widest row width, not a union of the row
			// rectangles.
			int minX = int.MaxValue, maxWidth = 0, height = 0;
			for (int i = StartRowIndex; i <= EndRowIndex; i++) {
				System.Drawing.Rectangle rowBounds = SourceTable.Rows[i].GetBounds();
				minX = Math.Min(minX, rowBounds.X);
				maxWidth = Math.Max(maxWidth, rowBounds.Width);
				height += rowBounds.Height;
			}
			this.Bounds = new System.Drawing.Rectangle(minX + DrawingOffset.X, destColumnLocation.Y + verticalOffset, maxWidth, height);
			this.ParagraphFrames = CollectParagraphFrames();
		}

		public TableViewInfo SourceTable { get; }
		public TableViewInfo DestinationTable { get; }
		public int StartRowIndex { get; }
		public int EndRowIndex { get; }
		public System.Drawing.Point DrawingOffset { get; }
		public System.Drawing.Rectangle Bounds { get; }
		public ParagraphFrameBoxCollection ParagraphFrames { get; }
		/// <summary>
		/// Returns null when the source column has no paragraph frames. Otherwise it keeps the
		/// frames whose paragraph lies in the inclusive range from the start row's first cell to
		/// the end row's last cell.
		/// </summary>
		ParagraphFrameBoxCollection CollectParagraphFrames() {
			Column column = SourceTable.Column;
			if (column.InnerParagraphFrames == null)
				return null;
			ParagraphFrameBoxCollection result = new ParagraphFrameBoxCollection();
			ParagraphIndex firstParagraphIndex = SourceTable.Rows[StartRowIndex].Row.FirstCell.StartParagraphIndex;
			ParagraphIndex lastParagraphIndex = SourceTable.Rows[EndRowIndex].Row.LastCell.EndParagraphIndex;
			for (int i = 0; i < column.ParagraphFrames.Count; i++) {
				ParagraphFrameBox frame = column.ParagraphFrames[i];
				if (frame.ParagraphIndex >= firstParagraphIndex && frame.ParagraphIndex <= lastParagraphIndex)
					result.Add(frame);
			}
			return result;
		}

		/// <summary>
		/// Does nothing when the destination has no floating-object layout. Otherwise it scans the
		/// source page's background, normal and foreground lists for objects anchored in the header
		/// rows' run range.
		/// </summary>
		public void CollectFloatingObjects(IDocumentFormattingContext context) {
			if (DestinationTable.AssociatedFloatingObjectsLayout == null)
				return;
			RunIndex firstRunIndex = SourceTable.Rows[StartRowIndex].Row.FirstRunIndex;
			RunIndex lastRunIndex = SourceTable.Rows[EndRowIndex].Row.LastRunIndex;
			Page page = context.DocumentLayout.Pages[SourceTable.PageIndex];
			CollectFloatingObjectsForTableHeader(page.BackgroundFloatingObjects, DestinationTable.AssociatedFloatingObjectsLayout, firstRunIndex, lastRunIndex);
			CollectFloatingObjectsForTableHeader(page.FloatingObjects, DestinationTable.AssociatedFloatingObjectsLayout, firstRunIndex, lastRunIndex);
			CollectFloatingObjectsForTableHeader(page.ForegroundFloatingObjects, DestinationTable.AssociatedFloatingObjectsLayout, firstRunIndex, lastRunIndex);
		}
		/// <summary>
		/// Each match is rebuilt as a new box that is marked formatted and position-locked, shifted
		/// by DrawingOffset, and registered in the destination layout under its drawing-object run.
		/// </summary>
		void CollectFloatingObjectsForTableHeader(List<DrawingObjectBox> source, FloatingObjectsLayout destination, RunIndex from, RunIndex to) {
			foreach (DrawingObjectBox drawingObjectBox in source) {
				RunIndex runIndex = drawingObjectBox.StartPos.RunIndex;
				if (runIndex >= from && runIndex <= to) {
					DrawingObjectBox clone = new DrawingObjectBox(drawingObjectBox.PieceTable, drawingObjectBox.TableCellViewInfo, drawingObjectBox.IsInlineObject);
					clone.DocumentLayout = drawingObjectBox.DocumentLayout;
					clone.StartPos = drawingObjectBox.StartPos;
					clone.CopyFrom(drawingObjectBox);
					clone.Formatted = true;
					clone.LockPosition = true;
					clone.MoveHorizontally(DrawingOffset.X);
					clone.MoveVertically(DrawingOffset.Y);
					destination.Add(clone.GetDrawingObjectRun(), clone);
				}
			}
		}
		/// <summary>
		/// Skips when the source page has no comments or the destination is on the same page. Only
		/// comments lying wholly within the header rows' document positions are copied to the
		/// destination page.
		/// </summary>
		public void CollectComments(DocumentLayout documentLayout) {
			Page page = documentLayout.Pages[SourceTable.PageIndex];
			Page destinationPage = documentLayout.Pages[DestinationTable.PageIndex];
			if (page.InnerComments == null || page.PageIndex == destinationPage.PageIndex)
				return;
			CommentLayoutCollection comments = page.InnerComments;
			ParagraphCollection paras = SourceTable.Table.PieceTable.Paragraphs;
			DocumentLogPosition firstPos = paras[SourceTable.Rows[StartRowIndex].Row.FirstCell.StartParagraphIndex].LogPosition;
			DocumentLogPosition lastPos = paras[SourceTable.Rows[EndRowIndex].Row.LastCell.EndParagraphIndex].EndLogPosition;
			foreach (CommentViewInfo comment in comments) {
				if (comment.Comment.NormalizedStart >= firstPos && comment.Comment.NormalizedEnd <= lastPos) {
					CommentViewInfo newComment = CreateCommentCopy(comment, destinationPage);
					destinationPage.Comments.Add(newComment);
				}
			}
		}
		/// <summary>
		/// Every rectangle is shifted by DrawingOffset. Other members, including the comment itself
		/// and its layout, are assigned straight from the source.
		/// </summary>
		CommentViewInfo CreateCommentCopy(CommentViewInfo comment, Page destinationPage) {
			CommentViewInfo result = new CommentViewInfo();
			result.ActualSize = comment.ActualSize;
			result.Bounds = OffsetRectangle(comment.Bounds, DrawingOffset);

			CharacterBox character = new CharacterBox();
			character.StartPos = comment.Character.StartPos;
			character.EndPos = comment.Character.EndPos;
			character.Bounds = OffsetRectangle(comment.Bounds, DrawingOffset);
			character.TightBounds = OffsetRectangle(comment.Character.TightBounds, DrawingOffset);

			result.Character = character;
			result.Comment = comment.Comment;
			result.CommentContainsTableInFirstRow = comment.CommentContainsTableInFirstRow;
			result.CommentDocumentLayout = comment.CommentDocumentLayout;
			result.CommentHeading = comment.CommentHeading;
			result.CommentHeadingBounds = OffsetRectangle(comment.CommentHeadingBounds, DrawingOffset);
			result.CommentHeadingFontInfo = comment.CommentHeadingFontInfo;
			result.CommentHeadingOffset = comment.CommentHeadingOffset;
			result.CommentMoreButtonBounds = OffsetRectangle(comment.CommentMoreButtonBounds, DrawingOffset);
			result.CommentViewInfoPage = destinationPage;
			result.ContentBounds = OffsetRectangle(comment.ContentBounds, DrawingOffset);
			result.LastVisiblePosition = comment.LastVisiblePosition;
			result.OriginalHeight = comment.OriginalHeight;
			result.RightToLeft = comment.RightToLeft;
			return result;
		}
		/// <summary>
		/// Rectangle is a struct, so Offset changes only the local copy and the caller's value
		/// stays unchanged.
		/// </summary>
		System.Drawing.Rectangle OffsetRectangle(System.Drawing.Rectangle rect, System.Drawing.Point offset) {
			System.Drawing.Rectangle result = rect;
			result.Offset(offset);
			return result;
		}
	}
	#endregion
}
