/*
 * Writes revision markup for runs, paragraphs, sections, tables and styles through an exporter,
 * and leaves element writing to subclasses through the abstract start and end primitives.
 * Run-level insert and delete wrappers span consecutive runs: TryExportRevisions opens, keeps or
 * closes them by comparing each run's revisions with the ones still open, so runs must come in
 * document order. Table property changes flow downward: ExportTableRevision records the table's
 * revision, and row and cell exports later derive revisions from it, so a table must be exported
 * before its rows and cells.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.Office;
using CYMENEX.Office.NumberConverters;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.OpenXml {
	#region WordProcessingMLBaseExporterRevisionHelper
	public abstract class WordProcessingMLBaseExporterRevisionHelper {
		#region Fields
		/// <summary>
		/// Insert wrapper open across runs, or null when none is open. Each new run's insert
		/// revision is compared with it by Equals.
		/// </summary>
		InsertRevision previousInsertRevision;
		/// <summary>
		/// Delete wrapper open across runs. It is started after the insert wrapper, so it is the
		/// inner one and must close first.
		/// </summary>
		DeleteRevision previousDeleteRevision;
		/// <summary>
		/// Holds the revision written by ExportTableRevision for each table. Row and cell lookups
		/// fall back to it to derive their own revisions.
		/// </summary>
		readonly Dictionary<Table, TablePropertiesChangeRevision> tableRevisionsMap;
		#endregion

		public WordProcessingMLBaseExporterRevisionHelper(WordProcessingMLBaseExporter exporter) {
			Debug.Assert(exporter != null);
			this.Exporter = exporter;
			// Starts at zero, and nothing in this class changes it.
			this.RevisionCounter = 0;
			tableRevisionsMap = new Dictionary<Table, TablePropertiesChangeRevision>();
		}

		#region Properties
		protected WordProcessingMLBaseExporter Exporter { get; }
		protected int RevisionCounter { get; set; }
		/// <summary>
		/// Element name used when a paragraph style's character-properties change is written,
		/// supplied by the concrete subclass.
		/// </summary>
		protected abstract string RunPropertiesChangeKeyword { get; }
		#endregion

		/// <summary>
		/// A row also counts as revised when it has no revision of its own but its table's revision
		/// was recorded, because a derived row revision is then returned unless the row sets no
		/// properties.
		/// </summary>
		public bool HasRevision(TableRow tableRow) {
			return (tableRow.InnerRevisions != null && tableRow.InnerRevisions.HasRevisions()) || GetTableRowPropertiesChangeRevision(tableRow) != null;
		}

		public void TryExportRevisions(TextRunBase run) {
			// Runs without revisions are still processed while a wrapper is open, so that they can
			// close it.
			if(!ShouldProcessRevisions(run))
				return;
			TryExportRevisionsCore(run);
		}
		/// <summary>
		/// Picks the text element from two facts: whether a delete wrapper is open and whether the
		/// exporter is inside a field code. For example, delete open with FieldCodeDepth 2 gives
		/// delInstrText, and neither gives t.
		/// </summary>
		public string GetTextTag() {
			bool isDeleteRevision = previousDeleteRevision != null;
			if(isDeleteRevision && Exporter.FieldCodeDepth == 0)
				return "delText";
			else
				if(isDeleteRevision && Exporter.FieldCodeDepth != 0)
				return "delInstrText";
			else
				if(!isDeleteRevision && Exporter.FieldCodeDepth != 0)
				return "instrText";
			else
				return "t";
		}

		/// <summary>
		/// Closes before it opens so end tags stay nested. The inner delete wrapper closes when its
		/// revision changes or ends, and also whenever the outer insert wrapper must close. Trace:
		/// run A has insert I1 and opens it; run B has I1 and delete D1, so it keeps I1 and opens
		/// D1; run C has neither, so it closes D1, then I1, and opens nothing.
		/// </summary>
		protected virtual void TryExportRevisionsCore(TextRunBase run) {
			DeleteRevision deleteRevision = GetDeleteRevision(run);
			InsertRevision insertRevision = GetInsertRevision(run);
			bool isParagraphRun = run is ParagraphRun;
			// True when the open insert wrapper must close. It is reused below for the delete
			// decision.
			bool startedtInsertRevision = ShouldCloseInsertRevision(insertRevision, isParagraphRun);
			if(ShouldCloseDeleteRevision(deleteRevision, isParagraphRun) || (previousDeleteRevision != null && startedtInsertRevision))
				CloseDeleteRevision();
			if(startedtInsertRevision)
				CloseInsertRevision();
			// A paragraph run only closes wrappers; its own insert and delete marks go through
			// ExportParagraphRunRevision.
			if(isParagraphRun)
				return;
			// Closing resets the matching field to null. So when the revision changes from I1 to
			// I2, the old wrapper closes above and the new one starts here.
			if(ShouldStartNewInsertRevision(insertRevision))
				StartNewInsertRevision(insertRevision);
			if(ShouldStartNewDeleteRevision(deleteRevision))
				StartNewDeleteRevision(deleteRevision);
		}

		protected internal virtual bool ShouldProcessRevisions(TextRunBase run) {
			if(run.InnerRevisions != null)
				return true;
			if(previousDeleteRevision != null)
				return true;
			if(previousInsertRevision != null)
				return true;
			return false;
		}
		/// <summary>
		/// Only the properties-change revision is written here; a run's insert and delete are
		/// handled by TryExportRevisions.
		/// </summary>
		public void ExportRunRevision(TextRunBase run) {
			if(run.InnerRevisions == null)
				return;
			RunPropertiesChangeRevision revision = run.InnerRevisions.PropertiesChangeRevision;
			if(revision != null)
				WriteRunPropertiesChangeRevision(revision);
		}
		public void ExportParagraphRunRevision(ParagraphRun paragraphRun) {
			if(paragraphRun.InnerRevisions == null)
				return;
			ExportParagraphRunRevisionCore(paragraphRun);
		}
		protected virtual void ExportParagraphRunRevisionCore(ParagraphRun paragraphRun) {
			// The schema wants the insert mark before the delete mark.
			InsertRevision insertRevision = paragraphRun.InnerRevisions.InsertRevision;
			if(insertRevision != null)
				WriteParagraphInsertRevision(insertRevision);
			DeleteRevision deleteRevision = paragraphRun.InnerRevisions.DeleteRevision;
			if(deleteRevision != null)
				WriteParagraphDeleteRevision(deleteRevision);
			ExportRunRevision(paragraphRun);
		}

		public void ExportParagraphRevision(Paragraph paragraph) {
			if(paragraph.InnerRevisions == null)
				return;
			ParagraphPropertiesChangeRevision revision = paragraph.InnerRevisions.PropertiesChangeRevision;
			if(revision != null)
				WriteParagraphPropertiesChangeRevision(revision);
		}
		public void ExportSectionRevision(Section section) {
			if(section.InnerRevisions == null)
				return;
			SectionPropertiesChangeRevision revision = section.InnerRevisions.PropertiesChangeRevision;
			if(revision != null)
				WriteSectionPropertiesChangeRevision(revision);
		}

		/// <summary>
		/// Recording the revision before the table's rows and cells are exported lets their lookups
		/// derive matching revisions. A later call for the same table overwrites the entry.
		/// </summary>
		public void ExportTableRevision(Table table) {
			TablePropertiesChangeRevision revision = GetTablePropertiesChangeRevision(table);
			if(revision != null) {
				tableRevisionsMap[table] = revision;
				WriteTablePropertiesChangeRevision(revision);
			}
		}

		/// <summary>
		/// Writes insert, then delete, then the properties change. The properties change may be
		/// derived from the table's recorded revision.
		/// </summary>
		public void ExportTableRowRevision(TableRow tableRow) {
			TableRowInsertRevision insertRevision = tableRow.InnerRevisions?.InsertRevision;
			if(insertRevision != null)
				WriteTableRowInsertRevision(insertRevision);
			TableRowDeleteRevision deleteRevision = tableRow.InnerRevisions?.DeleteRevision;
			if(deleteRevision != null)
				WriteTableRowDeleteRevision(deleteRevision);
			TableRowPropertiesChangeRevision propertiesChangeRevision = GetTableRowPropertiesChangeRevision(tableRow);
			if(propertiesChangeRevision != null)
				WriteTableRowPropertiesChangeRevision(propertiesChangeRevision);
		}

		/// <summary>
		/// Writes merge, then split, then the properties change. All three writers are empty in
		/// this class, so output depends on a subclass.
		/// </summary>
		public virtual void ExportTableCellRevision(TableCell tableCell) {
			TableCellMergeRevision mergeRevision = tableCell.InnerRevisions?.MergeRevision;
			if(mergeRevision != null)
				WriteTableCellMergeChangeRevision(mergeRevision);
			TableCellSplitRevision splitRevision = tableCell.InnerRevisions?.SplitRevision;
			if(splitRevision != null)
				WriteTableCellSplitChangeRevision(splitRevision);
			TableCellPropertiesChangeRevision propertiesChangeRevision = GetTableCellPropertiesChangeRevision(tableCell);
			if(propertiesChangeRevision != null)
				WriteTableCellPropertiesChangeRevision(propertiesChangeRevision);
		}
		public void ExportCharacterStyleRevision(CharacterStyle characterStyle) {
			if(characterStyle.InnerRevisions == null)
				return;
			CharacterStylePropertiesChangeRevision revision = characterStyle.InnerRevisions.PropertiesChangeRevision;
			if(revision != null)
				WriteCharacterStylePropertiesChangeRevision(revision);
		}
		public void ExportParagraphStyleRevisionParagraphProperties(ParagraphStyle paragraphStyle) {
			if(paragraphStyle.InnerRevisions == null)
				return;
			ParagraphStylePropertiesChangeRevision revision = paragraphStyle.InnerRevisions.PropertiesChangeRevision;
			if(revision != null)
				WriteParagraphStyleParagraphPropertiesChangeRevision(revision);
		}
		public void ExportParagraphStyleRevisionCharacterProperties(ParagraphStyle paragraphStyle) {
			if(paragraphStyle.InnerRevisions == null)
				return;
			ParagraphStylePropertiesChangeRevision revision = paragraphStyle.InnerRevisions.PropertiesChangeRevision;
			if(revision != null)
				WriteParagraphStyleCharacterPropertiesChangeRevision(revision);
		}

		#region GetRevision
		/// <summary>
		/// The row's own revision wins. Otherwise one is derived from the table's recorded
		/// revision, copying the row's current properties with that revision's author and date.
		/// </summary>
		TableRowPropertiesChangeRevision GetTableRowPropertiesChangeRevision(TableRow tableRow) {
			TableRowPropertiesChangeRevision result = tableRow.InnerRevisions?.PropertiesChangeRevision;
			if(result != null)
				return result;
			if(tableRevisionsMap.TryGetValue(tableRow.Table, out TablePropertiesChangeRevision value))
				return CreateFakeTableRowPropertiesChangeRevision(tableRow, value);

			return null;
		}

		/// <summary>
		/// When the table has no revision but a row or cell has one, a table revision is built from
		/// the table's current properties and style index. It borrows the author and date of that
		/// child revision.
		/// </summary>
		TablePropertiesChangeRevision GetTablePropertiesChangeRevision(Table table) {
			TablePropertiesChangeRevision result = table.InnerRevisions?.PropertiesChangeRevision;
			if(result != null)
				return result;
			RevisionBase revision = GetChildElementPropertiesChangeRevision(table);
			if(revision != null)
				return CreateFakeTablePropertiesChangeRevision(table, revision);

			return null;
		}
		TablePropertiesChangeRevision CreateFakeTablePropertiesChangeRevision(Table table, RevisionBase revision) {
			TablePropertiesChangeRevision result = new TablePropertiesChangeRevision(revision.PieceTable, revision.Author, revision.DateTime);
			result.Properties.CopyFrom(table.TableProperties);
			result.StyleIndex = table.StyleIndex;
			return result;
		}
		/// <summary>
		/// Scans rows from last to first and, within a row, checks the row revision before its
		/// cells, which are also scanned last to first. For example, if row 1 has a row revision
		/// and row 2 a cell revision, row 2's cell revision is returned.
		/// </summary>
		RevisionBase GetChildElementPropertiesChangeRevision(Table table) {
			for(int i = table.Rows.Count - 1; i >= 0; i--) {
				TableRow row = table.Rows[i];
				TableRowPropertiesChangeRevision rowElement = row.InnerRevisions?.PropertiesChangeRevision;
				if(rowElement != null)
					return rowElement;
				TableCellPropertiesChangeRevision cellElement = GetLastTableCellPropertiesChangeRevision(row);
				if(cellElement != null)
					return cellElement;
			}
			return null;
		}
		TableRowPropertiesChangeRevision CreateFakeTableRowPropertiesChangeRevision(TableRow tableRow, RevisionBase revision) {
			// A row with no properties set gets no derived revision, so it adds no row change.
			if(tableRow.Properties.Info.Value == TableRowPropertiesOptions.Mask.UseNone)
				return null;

			TableRowPropertiesChangeRevision result = new TableRowPropertiesChangeRevision(revision.PieceTable, revision.Author, revision.DateTime);
			result.Properties.CopyFrom(tableRow.Properties);
			return result;
		}
		TableCellPropertiesChangeRevision GetLastTableCellPropertiesChangeRevision(TableRow tableRow) {
			for(int i = tableRow.Cells.Count - 1; i >= 0; i--) {
				TableCell cell = tableRow.Cells[i];
				TableCellPropertiesChangeRevision cellElement = cell.InnerRevisions?.PropertiesChangeRevision;
				if(cellElement != null)
					return cellElement;
			}
			return null;
		}
		/// <summary>
		/// Same fallback as for rows but with no check for unset properties, so each cell of a
		/// recorded table gets a derived revision.
		/// </summary>
		TableCellPropertiesChangeRevision GetTableCellPropertiesChangeRevision(TableCell tableCell) {
			TableCellPropertiesChangeRevision result = tableCell.InnerRevisions?.PropertiesChangeRevision;
			if(result != null)
				return result;
			if(tableRevisionsMap.TryGetValue(tableCell.Table, out TablePropertiesChangeRevision value))
				return CreateFakeTableCellPropertiesChangeRevision(tableCell, value);

			return null;
		}

		TableCellPropertiesChangeRevision CreateFakeTableCellPropertiesChangeRevision(TableCell tableCell, RevisionBase revision) {
			TableCellPropertiesChangeRevision result = new TableCellPropertiesChangeRevision(revision.PieceTable, revision.Author, revision.DateTime);
			result.Properties.CopyFrom(tableCell.Properties);
			return result;
		}
		#endregion

		#region WriteRevisions
		void WriteRunInsertRevisionStart(InsertRevision revision) {
			WriteRevisionStart(revision);
		}
		void WriteRunDeleteRevisionStart(DeleteRevision revision) {
			WriteRevisionStart(revision);
		}
		void WriteRunInsertRevisionEnd() {
			WriteRevisionEnd();
		}
		void WriteRunDeleteRevisionEnd() {
			WriteRevisionEnd();
		}
		/// <summary>
		/// Starts only when the run has a delete revision that differs from the open one. A
		/// differing open one has already been closed by this point.
		/// </summary>
		bool ShouldStartNewDeleteRevision(DeleteRevision deleteRevision) {
			if(deleteRevision == null)
				return false;
			if(previousDeleteRevision == null)
				return true;
			if(deleteRevision.Equals(previousDeleteRevision))
				return false;
			return true;
		}
		/// <summary>
		/// Closes when the run has no delete revision, has a different one, or is a paragraph run.
		/// Returns false when nothing is open.
		/// </summary>
		bool ShouldCloseDeleteRevision(DeleteRevision deleteRevision, bool isParagraphRun) {
			if(previousDeleteRevision == null)
				return false;
			if(deleteRevision == null || isParagraphRun)
				return true;
			if(deleteRevision.Equals(previousDeleteRevision))
				return false;
			return true;
		}
		bool ShouldStartNewInsertRevision(InsertRevision insertRevision) {
			if(insertRevision == null)
				return false;
			if(previousInsertRevision == null)
				return true;
			if(insertRevision.Equals(previousInsertRevision))
				return false;
			return true;
		}
		/// <summary>
		/// Same rules as ShouldCloseDeleteRevision, applied to the insert wrapper.
		/// </summary>
		bool ShouldCloseInsertRevision(InsertRevision insertRevision, bool isParagraphRun) {
			if(previousInsertRevision == null)
				return false;
			if(insertRevision == null || isParagraphRun)
				return true;
			if(insertRevision.Equals(previousInsertRevision))
				return false;
			return true;
		}
		/// <summary>
		/// The start tag is written before the revision is recorded. The field must match what is
		/// open so the next run can compare against it.
		/// </summary>
		void StartNewDeleteRevision(DeleteRevision deleteRevision) {
			WriteRunDeleteRevisionStart(deleteRevision);
			this.previousDeleteRevision = deleteRevision;
		}
		void StartNewInsertRevision(InsertRevision insertRevision) {
			WriteRunInsertRevisionStart(insertRevision);
			this.previousInsertRevision = insertRevision;
		}
		/// <summary>
		/// Clearing the field after the end tag lets GetTextTag and ShouldProcessRevisions see that
		/// no delete wrapper is open.
		/// </summary>
		void CloseDeleteRevision() {
			WriteRunDeleteRevisionEnd();
			this.previousDeleteRevision = null;
		}
		void CloseInsertRevision() {
			WriteRunInsertRevisionEnd();
			this.previousInsertRevision = null;
		}
		/// <summary>
		/// Paragraph marks and row insert and delete marks are leaf revisions: a start immediately
		/// followed by an end, with no content.
		/// </summary>
		void WriteParagraphInsertRevision(InsertRevision revision) {
			WriteLeafRevision(revision);
		}
		void WriteParagraphDeleteRevision(DeleteRevision revision) {
			WriteLeafRevision(revision);
		}
		void WriteTableRowDeleteRevision(TableRowDeleteRevision revision) {
			WriteLeafRevision(revision);
		}
		void WriteTableRowInsertRevision(TableRowInsertRevision revision) {
			WriteLeafRevision(revision);
		}
		void WriteRunPropertiesChangeRevision(RunPropertiesChangeRevision revision) {
			WritePropertiesChangeRevision(revision,
				delegate() {
					Exporter.WriteWpStartElement("rPr");
					Exporter.ExportCharacterStyleIndex(revision.StyleIndex);
					Exporter.CreateCharacterPropertiesExportHelper(false).ExportRunPropertiesCore(revision.Properties, false);
					Exporter.WriteWpEndElement();
				});
		}
		void WriteParagraphPropertiesChangeRevision(ParagraphPropertiesChangeRevision revision) {
			WritePropertiesChangeRevision(revision,
				delegate() {
					Exporter.WriteWpStartElement("pPr");
					// Stays null unless the revision's numbering list should be exported, so the
					// list reference is written only in that case.
					Action exportParagraphListReference = null;
					if(Exporter.ShouldExportParagraphNumbering(revision.NumberingListIndex)) {
						exportParagraphListReference = delegate() { Exporter.ExportParagraphListReference(revision.NumberingListIndex, revision.ListLevelIndex); };
					}
					Exporter.ExportParagraphPropertiesCore(revision.StyleIndex, revision.FrameProperties, revision.TabProperties.Info,
						revision.Properties, exportParagraphListReference);
					Exporter.WriteWpEndElement();
				});
		}
		void WriteSectionPropertiesChangeRevision(SectionPropertiesChangeRevision revision) {
			WritePropertiesChangeRevision(revision,
				delegate() {
					Exporter.WriteWpStartElement("sectPr");
					Exporter.ExportSectionPropertiesCore(revision.FootNote, revision.EndNote, revision.GeneralSettings, revision.Page, revision.Margins,
						revision.LineNumbering, revision.PageNumbering, revision.Columns, true);
					Exporter.WriteWpEndElement();
				});
		}

		void WriteCharacterStylePropertiesChangeRevision(CharacterStylePropertiesChangeRevision revision) {
			WritePropertiesChangeRevision(revision,
				delegate() {
					Exporter.WriteWpStartElement("rPr");
					Exporter.CreateCharacterPropertiesExportHelper(false).ExportRunPropertiesCore(revision.Properties, false);
					Exporter.WriteWpEndElement();
				});
		}
		void WriteParagraphStyleParagraphPropertiesChangeRevision(ParagraphStylePropertiesChangeRevision revision) {
			WritePropertiesChangeRevision(revision,
				delegate() {
					// Unlike WriteParagraphPropertiesChangeRevision, no pPr start and end are
					// written here. ListIndexNotSetted is passed as the last argument.
					Exporter.ExportStyleParagraphProperties(revision.Properties, revision.TabProperties.Info, revision.NumberingListIndex, revision.ListLevelIndex, NumberingListIndex.ListIndexNotSetted);
				});
		}
		void WriteParagraphStyleCharacterPropertiesChangeRevision(ParagraphStylePropertiesChangeRevision revision) {
			// Named with RunPropertiesChangeKeyword instead of GetType(revision), so this
			// paragraph-style revision is written as a run-properties change carrying its
			// CharacterProperties.
			WriteRevisionStart(revision, RunPropertiesChangeKeyword);
			Exporter.WriteWpStartElement("rPr");
			Exporter.CreateCharacterPropertiesExportHelper(false).ExportRunPropertiesCore(revision.CharacterProperties, false);
			Exporter.WriteWpEndElement();
			WriteRevisionEnd();
		}

		/// <summary>
		/// These table-level writers do nothing in this class. A subclass must override them for
		/// table, row-properties, cell-properties, merge and split revisions to appear in the
		/// output.
		/// </summary>
		protected virtual void WriteTablePropertiesChangeRevision(TablePropertiesChangeRevision revision) {
		}
		protected virtual void WriteTableRowPropertiesChangeRevision(TableRowPropertiesChangeRevision revision) {
		}
		protected virtual void WriteTableCellPropertiesChangeRevision(TableCellPropertiesChangeRevision revision) {
		}
		protected virtual void WriteTableCellMergeChangeRevision(TableCellMergeRevision revision) {
		}
		protected virtual void WriteTableCellSplitChangeRevision(TableCellSplitRevision revision) {
		}
		#endregion

		#region GetRevision
		DeleteRevision GetDeleteRevision(TextRunBase run) {
			return run.InnerRevisions?.DeleteRevision;
		}
		InsertRevision GetInsertRevision(TextRunBase run) {
			return run.InnerRevisions?.InsertRevision;
		}
		#endregion

		#region WriteRevisionHelpers
		protected void WriteLeafRevision(RevisionBase revision) {
			WriteLeafRevisionStart(revision);
			WriteLeafRevisionEnd();
		}
		/// <summary>
		/// The callback runs between start and end, so anything it writes becomes the content of
		/// the revision element.
		/// </summary>
		protected void WritePropertiesChangeRevision(Revision revision, Action propertiesExportAction) {
			WriteRevisionStart(revision);
			propertiesExportAction();
			WriteRevisionEnd();
		}
		protected void WriteRevisionStart(Revision revision) {
			// The element name comes from the subclass's GetType mapping for the revision.
			WriteRevisionStart(revision, GetType(revision));
		}
		#region Abstract
		/// <summary>
		/// Each start written through these primitives is paired with its end by the callers in
		/// this class.
		/// </summary>
		protected abstract void WriteLeafRevisionStart(RevisionBase revision);
		protected abstract void WriteLeafRevisionEnd();
		protected abstract void WriteRevisionStart(RevisionBase revision, string type);
		protected abstract void WriteRevisionEnd();
		protected abstract string GetType(RevisionBase revision);
		#endregion
		#endregion
	}
	#endregion
}
