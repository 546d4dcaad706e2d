/*
 * Maps HTML table-cell tags onto table cells in the piece table by tracking which paragraphs each
 * cell spans. When a cell tag opens inside an allowed table, a concrete subclass creates the cell
 * and the opening paragraph index is recorded on the tag and the cell. When the tag is about to
 * leave the importer's tag stack, the start index is read back from the stacked tag and an end
 * index is derived from the importer's position. The last cell of the table's last row is then
 * initialised with that range, and table-level spacing may be applied to its paragraphs.
 */
#region Using Directives

using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Import.Html {
	#region TableCellTag (abstract class)
	public abstract class TableCellTag : SupportRtlParagraphTagBase {
		/// <summary>
		/// Set only by OpenTagProcessCore; stays at its default when tables are disabled at open
		/// time.
		/// </summary>
		ParagraphIndex startParagraphIndex;
		protected TableCellTag(HtmlImporter importer)
			: base(importer) {
		}
		#region Properties
		public ParagraphIndex StartParagraphIndex { get { return this.startParagraphIndex; } set { this.startParagraphIndex = value; } }
		/// <summary>
		/// True when table import is not allowed or the importer is outside a table; both tag
		/// callbacks then do nothing.
		/// </summary>
		public bool TablesDisabled { get { return !Importer.TablesImportHelper.TablesAllowed || !Importer.TablesImportHelper.IsInTable; } }
		#endregion
		#region CreateTableCell
		protected abstract TableCell CreateTableCell();
		#endregion
		protected internal override void OpenTagProcessCore() {
			if (TablesDisabled)
				return;
			TableCell tableCell = CreateTableCell();
			// The helper chooses the start from the current paragraph, so it need not equal the
			// current index.
			this.startParagraphIndex = Importer.TablesImportHelper.FindStartParagraphIndexForCell(Importer.Position.ParagraphIndex);
			tableCell.StartParagraphIndex = StartParagraphIndex;
		}
		protected internal override void BeforeDeleteTagFromStack(int indexOfDeletedTag) {
			if (TablesDisabled)
				return;
			// The start index comes from the tag instance on the stack at that position, not
			// necessarily from this instance.
			TableCellTag tableTag = (TableCellTag)Importer.TagsStack[indexOfDeletedTag].Tag;
			ParagraphIndex startParagraphIndex = GetStartParagraphIndex(tableTag);
			ParagraphIndex endParagraphIndex = GetEndParagraphIndex(tableTag, startParagraphIndex);
			// The cell is always the last row's last cell, so cells are expected to close in
			// document order.
			Importer.TablesImportHelper.InitializeTableCell(Importer.TablesImportHelper.Table.LastRow.LastCell, startParagraphIndex, endParagraphIndex);
			HtmlImportedTableInfo tableInfo = Importer.TablesImportHelper.TableInfo;
			if (tableInfo.ShouldApplyParagraphSpacing) {
				for (ParagraphIndex i = startParagraphIndex; i <= endParagraphIndex; i++) {
					Paragraph paragraph = Importer.PieceTable.Paragraphs[i];
					// An empty paragraph in the table's first cell keeps its own spacing.
					if (paragraph.IsEmpty && paragraph.GetCell().IsFirstCellInTable)
						continue;
					if (tableInfo.SpacingBefore.HasValue)
						paragraph.SpacingBefore = tableInfo.SpacingBefore.Value;
					if (tableInfo.SpacingAfter.HasValue)
						paragraph.SpacingAfter = tableInfo.SpacingAfter.Value;
				}
			}
		}
		#region GetStartParagraghIndex
		protected ParagraphIndex GetStartParagraphIndex(TableCellTag openTag) {
			return openTag.StartParagraphIndex;
		}
		#endregion
		#region GetEndParagraghIndex
		protected ParagraphIndex GetEndParagraphIndex(TableCellTag openTag, ParagraphIndex startParagraphIndex) {
			// If the current paragraph has content, it ends the cell.
			if (Importer.IsEmptyParagraph)
				return GetEndParagraphIndexEmptyLastParagraphCase(openTag, startParagraphIndex);
			else
				return GetEndParagraphIndexNonEmptyLastParagraphCase();
		}
		ParagraphIndex GetEndParagraphIndexNonEmptyLastParagraphCase() {
			return Importer.Position.ParagraphIndex;
		}
		ParagraphIndex GetEndParagraphIndexEmptyLastParagraphCase(TableCellTag openTag, ParagraphIndex startParagraphIndex) {
			ParagraphIndex endParagraphIndex;
			// Count minus 2 is compared with the start; for example, with 5 paragraphs and a start
			// of 3, the cell counts as empty and ends at 3.
			int textPeceSize = Importer.PieceTable.Paragraphs.Count - 2;
			if (startParagraphIndex == new ParagraphIndex(textPeceSize))
				endParagraphIndex = GetEndParagraphIndexForEmptyCell(startParagraphIndex);
			else
				endParagraphIndex = GetEndParagraphIndexForCellWithContent(openTag);
			return endParagraphIndex;
		}
		protected virtual ParagraphIndex GetEndParagraphIndexForCellWithContent(TableCellTag openTag) {
			ParagraphIndex endParagraphIndex;
			ParagraphIndex currentParagraphIndex = Importer.Position.ParagraphIndex;
			// A trailing empty paragraph is excluded from the cell, so the cell ends one paragraph
			// earlier.
			if (DocumentModel.ActivePieceTable.Paragraphs[currentParagraphIndex].IsEmpty) {
				endParagraphIndex = currentParagraphIndex - 1;
			}
			else {
				endParagraphIndex = currentParagraphIndex;
				Importer.SetAppendObjectProperty();
			}
			return endParagraphIndex;
		}
		ParagraphIndex GetEndParagraphIndexForEmptyCell(ParagraphIndex startParagraphIndex) {
			Importer.SetAppendObjectProperty();
			ParagraphIndex endParagraphIndex = startParagraphIndex;
			return endParagraphIndex;
		}
		#endregion
	}
	#endregion
	#region TdFictiveTag (internal class)
	/// <summary>
	/// Behaves as a TdTag and reports the TD tag name.
	/// </summary>
	internal class TdFictiveTag : TdTag {
		public TdFictiveTag(HtmlImporter importer)
			: base(importer) {
		}
		public override HtmlTagNameID Name { get { return HtmlTagNameID.TD; } }
	}
	#endregion
}
