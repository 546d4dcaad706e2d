/*
 * Specialises table import for HTML. It creates HtmlImportedTableInfo for new tables and builds
 * covered cells backed by a single empty paragraph. After broken cells are fixed and the table is
 * normalised, it moves the importer's log position and paragraph index back by whatever that work
 * removed.
 */
#region Using Directives
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Characters;
using System.Diagnostics;
#endregion

namespace CYMENEX.IxriVik.Import.Html {
#region HtmlTablesImportHelper
	public class HtmlTablesImportHelper : TablesImportHelper {
		readonly HtmlImporter importer;
		public HtmlTablesImportHelper(PieceTable pieceTable, HtmlImporter importer) : base(pieceTable) {
			this.importer = importer;
		}
		public HtmlImporter Importer { get { return importer; } }
		/// <summary>
		/// Returns null when the base has no table info yet.
		/// </summary>
		new public HtmlImportedTableInfo TableInfo { get { return base.TableInfo == null ? null : (HtmlImportedTableInfo)base.TableInfo; } }
		protected override ImportedTableInfo CreateTableInfo(Table newTable) {
			return new HtmlImportedTableInfo(newTable);
		}
		protected internal override TableCell CreateCoveredCellWithEmptyParagraph(TableRow row) {
			TableCell result = new TableCell(row);
			result.Row.Cells.AddInternal(result);
			// The cell is added to the row first, and both its start and end paragraph are the
			// importer's current paragraph, so it spans exactly one paragraph.
			InsertEmptyParagraph();
			ParagraphIndex startParIndex = Importer.Position.ParagraphIndex;
			ParagraphIndex endParIndex = Importer.Position.ParagraphIndex;
			Debug.Assert(row == Table.LastRow);
			InitializeTableCell(result, startParIndex, endParIndex);
			return result;
		}
		private void InsertEmptyParagraph() {
			// If an empty paragraph is already pending, only the flag is cleared. Otherwise, the
			// tag at index 0 of the tags stack closes the current paragraph first.
			if (Importer.IsEmptyParagraph)
				Importer.IsEmptyParagraph = false;
			else {
				Importer.TagsStack[0].Tag.ParagraphFunctionalProcess();
				Importer.IsEmptyParagraph = false;
			}
		}
		public override void FixBrokenCells(Table currentTable) {
			DocumentLogPosition beforeNormalizeLastParagraphEndLogPosition = Importer.PieceTable.Paragraphs.Last.EndLogPosition;
			int beforeNormalizeParagraphsCount = Importer.PieceTable.Paragraphs.Count;
			base.FixBrokenCells(currentTable);
			currentTable.NormalizeRows();
			currentTable.NormalizeCellColumnSpans();
			DocumentLogPosition afterNormalizeLastParagraphEndLogPosition = importer.PieceTable.Paragraphs.Last.EndLogPosition;
			int afterNormalizeParagraphsCount = Importer.PieceTable.Paragraphs.Count;
			// Each amount is the drop in the last paragraph's end position or in the paragraph
			// count, clamped at zero so growth never moves the position forward. For example, an
			// end position falling from 120 to 110 and a count falling from 8 to 7 move the
			// position back 10 and the paragraph index back 1.
			int removedLogPositions = System.Math.Max(0, beforeNormalizeLastParagraphEndLogPosition - afterNormalizeLastParagraphEndLogPosition);
			int removedParagraphsCount = System.Math.Max(0, beforeNormalizeParagraphsCount - afterNormalizeParagraphsCount);
			Importer.Position.LogPosition -= removedLogPositions;
			Importer.Position.ParagraphIndex -= removedParagraphsCount;
		}
	}
	#endregion
}
