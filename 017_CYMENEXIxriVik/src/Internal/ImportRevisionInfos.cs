/*
 * Resolves the document element at an import position and attaches a tracked-change record to it,
 * carrying an author and an optional time. The abstract layers build on each other. A run is read
 * straight from the piece table's run list, and a paragraph is looked up by position. A cell is
 * taken from that paragraph, and a row from that cell. The four concrete classes each override
 * CreateRevisionCore to set one insert or delete revision on a table row or cell, built from the
 * piece table, author and date given to their constructor.
 */
using System;
using System.Diagnostics;

using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Core.Internal;
using CYMENEX.Utils;
using ModelColor = CYMENEX.Drawing.Color;

namespace CYMENEX.IxriVik.Internal {
	#region ImportRunRevisionInfo (abstract class)
	public abstract class ImportRunRevisionInfo : ImportRevisionInfo {
		protected ImportRunRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		/// <summary>
		/// Reads the run at the position's CurrentRunIndex directly, so that index must lie within
		/// the piece table's run list.
		/// </summary>
		protected TextRunBase GetCurrentRun(ImportInputPositionBase position) {
			return PieceTable.Runs[position.CurrentRunIndex];
		}
	}
	#endregion
	#region ImportParagraphRevisionInfo (abstract class)
	public abstract class ImportParagraphRevisionInfo : ImportRevisionInfo {
		protected ImportParagraphRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		/// <summary>
		/// Looks up the paragraph before ParagraphIndex, not the one at it: for ParagraphIndex 3 it
		/// returns Paragraphs[2], so ParagraphIndex must be at least 1.
		/// </summary>
		protected Paragraph GetCurrentParagraph(ImportInputPositionBase position) {
			return PieceTable.Paragraphs[position.ParagraphIndex - 1];
		}
	}
	#endregion
	#region ImportCellRevisionInfo (abstract class)
	public abstract class ImportCellRevisionInfo : ImportParagraphRevisionInfo {
		protected ImportCellRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		/// <summary>
		/// Returns the cell holding the paragraph from GetCurrentParagraph. If that paragraph is
		/// not in a cell, debug builds stop at Debug.Fail and release builds get null.
		/// </summary>
		protected TableCell GetCurrentCell(ImportInputPositionBase position) {
			TableCell result = GetCurrentParagraph(position).GetCell();
			if (result != null)
				return result;
			Debug.Fail("Invalid revision");
			return null;
		}
	}
	#endregion  
	#region ImportTableRowRevisionInfo (abstract class)
	public abstract class ImportTableRowRevisionInfo : ImportCellRevisionInfo {
		protected ImportTableRowRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		/// <summary>
		/// Goes from the current cell to its row, so it depends on the same paragraph lookup. A
		/// null cell gives null here too, after a second Debug.Fail.
		/// </summary>
		protected TableRow GetCurrentTableRow(ImportInputPositionBase position) {
			TableCell cell = GetCurrentCell(position);
			if (cell != null)
				return cell.Row;
			Debug.Fail("Invalid revision");
			return null;
		}
	}
	#endregion  
	#region ImportTableRowInsertRevisionInfo
	public class ImportTableRowInsertRevisionInfo : ImportTableRowRevisionInfo {
		public ImportTableRowInsertRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		/// <summary>
		/// Marks the row holding the position's paragraph as inserted by setting its
		/// InsertRevision.
		/// </summary>
		protected override void CreateRevisionCore(ImportInputPositionBase position) {
			TableRow row = GetCurrentTableRow(position);
			row.Revisions.InsertRevision = new TableRowInsertRevision(PieceTable, Author, DateTime);
		}
	}
	#endregion
	#region ImportTableRowDeleteRevisionInfo
	public class ImportTableRowDeleteRevisionInfo : ImportTableRowRevisionInfo {
		public ImportTableRowDeleteRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		/// <summary>
		/// Uses the same row lookup as the insert case but sets the row's DeleteRevision instead.
		/// </summary>
		protected override void CreateRevisionCore(ImportInputPositionBase position) {
			TableRow row = GetCurrentTableRow(position);
			row.Revisions.DeleteRevision = new TableRowDeleteRevision(PieceTable, Author, DateTime);
		}
	}
	#endregion  
	#region ImportTableCellInsertRevisionInfo
	public class ImportTableCellInsertRevisionInfo : ImportCellRevisionInfo {
		public ImportTableCellInsertRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		/// <summary>
		/// Sets InsertRevision on the cell found at the position and leaves its row unchanged.
		/// </summary>
		protected override void CreateRevisionCore(ImportInputPositionBase position) {
			TableCell cell = GetCurrentCell(position);
			cell.Revisions.InsertRevision = new TableCellInsertRevision(PieceTable, Author, DateTime);
		}
	}
	#endregion  
	#region ImportTableCellDeleteRevisionInfo
	public class ImportTableCellDeleteRevisionInfo : ImportCellRevisionInfo {
		public ImportTableCellDeleteRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		/// <summary>
		/// Sets DeleteRevision on the cell that contains the position's paragraph.
		/// </summary>
		protected override void CreateRevisionCore(ImportInputPositionBase position) {
			TableCell cell = GetCurrentCell(position);
			cell.Revisions.DeleteRevision = new TableCellDeleteRevision(PieceTable, Author, DateTime);
		}
	}
	#endregion    
}
