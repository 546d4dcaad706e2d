/*
 * Writes tracked-change (revision) keywords into RTF for text runs, move bookmarks, table rows and
 * table cells, and hands paragraph, section and run property changes to three dedicated exporters
 * that are given this helper. Most revisions go through WriteCommonRevisionProperties, which
 * writes an optional type keyword, then an author index keyword, then a date/time keyword when a
 * date is present. Author indices come from AuthorsMap, which is kept for the life of the
 * instance, so one author gets the same number everywhere: null or empty authors map to 0 under
 * "Unknown", and named authors are numbered from 1 in order of first use. All output is appended
 * to the content exporter's RtfBuilder at its current position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Export.Rtf {
	public class RevisionExportHelper {
		#region Dictionary<string, int> AuthorsMap
		/// <summary>
		/// Author name to index. It is filled lazily by GetRevisionAuthorIndex and exposed so other
		/// code can read the numbering.
		/// </summary>
		readonly Dictionary<string, int> _authorsMap = new Dictionary<string, int>();
		public Dictionary<string, int> AuthorsMap { get { return _authorsMap; } }
		#endregion
		readonly RtfRunPropertiesChangeRevisionExporter runPropertiesChangeRevisionExporter;
		readonly RtfParagraphPropertiesChangeRevisionExporter paragraphPropertiesChangeRevisionExporter;
		readonly RtfSectionPropertiesChangeRevisionExporter sectionPropertiesChangeRevisionExporter;
		/// <summary>
		/// DocumentModel and RtfContentExporter are assigned before the three property-change
		/// exporters are built, each of which receives this instance.
		/// </summary>
		public RevisionExportHelper(DocumentModel documentModel, RtfContentExporter contentExporter) {
			this.DocumentModel = documentModel;
			this.RtfContentExporter = contentExporter;
			this.runPropertiesChangeRevisionExporter = new RtfRunPropertiesChangeRevisionExporter(this);
			this.paragraphPropertiesChangeRevisionExporter = new RtfParagraphPropertiesChangeRevisionExporter(this);
			this.sectionPropertiesChangeRevisionExporter = new RtfSectionPropertiesChangeRevisionExporter(this);
		}
		#region Properties
		public RtfBuilder RtfBuilder { get { return RtfContentExporter.RtfBuilder; } }
		public RtfContentExporter RtfContentExporter{ get; private set; }
		public DocumentModel DocumentModel { get; private set; }
		#endregion
		#region Run export
		/// <summary>
		/// Writes keywords in a fixed order: delete, insert, property change, move-from, move-to. A
		/// run with no revisions writes nothing.
		/// </summary>
		public void ExportRunRevisions(TextRunBase run, MergedCharacterProperties mergedCharacterProperties) {
			RunRevisions innerRevisions = run.InnerRevisions;
			if (innerRevisions == null)
				return;
			WriteDeleteRevision(innerRevisions.DeleteRevision);
			WriteInsertRevision(innerRevisions.InsertRevision);
			WriteRunPropertiesChangeRevision(run, mergedCharacterProperties);
			WriteMoveFromRevision(innerRevisions.MoveFromRevision);
			WriteMoveToRevision(innerRevisions.MoveToRevision);
		}
		#region MoveFrom, To
		#region move from
		public void ExportMoveFromBookmarkStart(MoveFromRevisionBookmark moveFromRevisionBookmark) {
			ExportMoveBookmarkStartCore(moveFromRevisionBookmark, RtfExportSR.MoveFromBookmarkStart);
		}
		public void ExportMoveFromBookmarkEnd(MoveFromRevisionBookmark moveFromRevisionBookmark) {
			ExportMoveBookmarkEndCore(moveFromRevisionBookmark, RtfExportSR.MoveFromBookmarkEnd);
		}
		#endregion
		#region move to
		public void ExportMoveToBookmarkStart(MoveToRevisionBookmark moveToRevisionBookmark) {
			ExportMoveBookmarkStartCore(moveToRevisionBookmark, RtfExportSR.MoveToBookmarkStart);
		}
		public void ExportMoveToBookmarkEnd(MoveToRevisionBookmark moveToRevisionBookmark) {
			ExportMoveBookmarkEndCore(moveToRevisionBookmark, RtfExportSR.MoveToBookmarkEnd);
		}
		#endregion
		/// <summary>
		/// Emits a group holding the keyword, the bookmark name and a six-byte hex payload. Bytes
		/// 0-1 hold the author index as a little-endian 16-bit value, and bytes 2-5 hold the DTTM
		/// date as a little-endian int, or stay zero when there is no date. Example: author 3 with
		/// no date gives 03 00 00 00 00 00.
		/// </summary>
		void ExportMoveBookmarkStartCore(RevisionBookmark revisionBookmark, string keyword) {
			RtfBuilder.OpenGroup();
			// The finally block closes the group even if a write throws, so the braces stay
			// balanced.
			try {
				RtfBuilder.WriteCommand(keyword);
				RtfBuilder.WriteCommand(" " + revisionBookmark.Name);
				byte[] dwUser = new byte[6];
				int authorIndex = GetRevisionAuthorIndex(revisionBookmark.Author);
				byte[] authorIndexBytes = BitConverter.GetBytes((short)authorIndex);
				// BitConverter uses the machine's byte order, so bytes are reversed on big-endian
				// hosts to keep the payload little-endian.
				if (!BitConverter.IsLittleEndian)
					Array.Reverse(authorIndexBytes);
				Array.Copy(authorIndexBytes, dwUser, 2);
				DateTime? dateTime = revisionBookmark.DateTime;
				if (dateTime.HasValue) {
					int dttm = DateTimeUtils.ToDateTimeDTTM(dateTime.Value);
					byte[] dttmBytes = BitConverter.GetBytes(dttm);
					if (!BitConverter.IsLittleEndian)
						Array.Reverse(dttmBytes);
					Array.Copy(dttmBytes, 0, dwUser, 2, 4);
				}
				RtfBuilder.WriteByteArrayAsHex(dwUser);
			}
			finally {
				RtfBuilder.CloseGroup();
			}
		}
		/// <summary>
		/// The end marker carries only the name, with no author or date payload.
		/// </summary>
		void ExportMoveBookmarkEndCore(RevisionBookmark revisionBookmark, string keyword) {
			RtfBuilder.OpenGroup();
			try {
				RtfBuilder.WriteCommand(keyword);
				RtfBuilder.WriteCommand(" " + revisionBookmark.Name);
			}
			finally {
				RtfBuilder.CloseGroup();
			}
		}
		#endregion //MoveFrom, To
		#region Insert
		void WriteInsertRevision(InsertRevision insertRevision) {
			if (insertRevision == null)
				return;
			WriteInsertRevisionCore(insertRevision);
		}
		void WriteInsertRevisionCore(RevisionBase revision) {
			WriteCommonRevisionProperties(revision, RtfExportSR.InsertRevision, RtfExportSR.InsertRevisionAuthorIndex, RtfExportSR.InsertRevisionDateTime);
		}
		#endregion
		#region Delete
		void WriteDeleteRevision(DeleteRevision deleteRevision) {
			if (deleteRevision == null)
				return;
			WriteDeleteRevisionCore(deleteRevision);
		}
		void WriteDeleteRevisionCore(RevisionBase revision) {
			WriteCommonRevisionProperties(revision, RtfExportSR.DeleteRevision, RtfExportSR.DeleteRevisionAuthorIndex, RtfExportSR.DeleteRevisionDateTime);
		}
		#endregion
		#region RunPropertiesChange
		void WriteRunPropertiesChangeRevision(TextRunBase run, MergedCharacterProperties mergedCharacterProperties) {
			runPropertiesChangeRevisionExporter.Export(run, mergedCharacterProperties);
		}
		#endregion
		#region MoveFrom
		void WriteMoveFromRevision(MoveFromRevision moveFromRevision) {
			if (moveFromRevision == null)
				return;
			// A move-from is written first as a deletion and then again with move keywords, so its
			// author and date appear twice under different keywords.
			WriteDeleteRevisionCore(moveFromRevision);
			WriteCommonRevisionProperties(moveFromRevision, RtfExportSR.MoveFromRevision, RtfExportSR.MoveRevisionAuthorIndex, RtfExportSR.MoveRevisionDateTime);
		}
		#endregion
		#region MoveTo
		void WriteMoveToRevision(MoveToRevision moveToRevision) {
			if (moveToRevision == null)
				return;
			// This mirrors move-from: the insertion keywords come first, followed by the move-to
			// keywords.
			WriteInsertRevisionCore(moveToRevision);
			WriteCommonRevisionProperties(moveToRevision, RtfExportSR.MoveToRevision, RtfExportSR.MoveRevisionAuthorIndex, RtfExportSR.MoveRevisionDateTime);
		}
		#endregion
		#endregion
		#region Paragraph export
		public void ExportParagraphRevisions(Paragraph paragraph) {
			paragraphPropertiesChangeRevisionExporter.Export(paragraph);
		}
		#endregion
		#region Section export
		public void ExportSectionRevisions(Section section) {
			sectionPropertiesChangeRevisionExporter.Export(section);
		}
		#endregion
		#region Table row export
		public void ExportRowRevisions(TableRow row) {
			if (row.InnerRevisions == null)
				return;
			WriteTableRowDeleteRevision(row.InnerRevisions.DeleteRevision);
			WriteTableRowInsertRevision(row.InnerRevisions.InsertRevision);
		}
		void WriteTableRowDeleteRevision(TableRowDeleteRevision tableRowDeleteRevision) {
			if (tableRowDeleteRevision == null)
				return;
			WriteDeleteRevisionCore(tableRowDeleteRevision);
		}
		void WriteTableRowInsertRevision(TableRowInsertRevision tableRowInsertRevision) {
			if (tableRowInsertRevision == null)
				return;
			WriteInsertRevisionCore(tableRowInsertRevision);
		}
		#endregion
		#region Table cell export
		public void ExportTableCellRevisions(TableCell cell) {
			if (cell.InnerRevisions == null)
				return;
			// Order within a cell: merge, split, insert, delete. A cell with no revisions writes
			// nothing.
			WriteTableCellMergeRevision(cell.InnerRevisions.MergeRevision);
			WriteTableCellSplitRevision(cell.InnerRevisions.SplitRevision);
			WriteTableCellInsertRevision(cell.InnerRevisions.InsertRevision);
			WriteTableCellDeleteRevision(cell.InnerRevisions.DeleteRevision);
		}
		void WriteTableCellMergeRevision(TableCellMergeRevision revision) {
			if (revision == null)
				return;
			// A revision whose merge type is Restart merges with the cell below; any other state
			// merges with the cell above.
			string type = revision.VerticalMergeType == MergingState.Restart ? RtfExportSR.TableCellMergeWithBelow : RtfExportSR.TableCellMergeWithAbove;
			WriteTableCellMergeSplitRevisionCore(revision, type);
		}
		void WriteTableCellSplitRevision(TableCellSplitRevision revision) {
			if (revision == null)
				return;
			// Split direction is based on the merge type the cell had before the split.
			string type = revision.VerticalMergeOriginalType == MergingState.Restart ? RtfExportSR.TableCellSplitWithBelow : RtfExportSR.TableCellSplitWithAbove;
			WriteTableCellMergeSplitRevisionCore(revision, type);
		}
		void WriteTableCellMergeSplitRevisionCore(RevisionBase revision, string type) {
			WriteCommonRevisionProperties(revision, type, RtfExportSR.TableCellMergeSplitAuthorIndex, RtfExportSR.TableCellMergeSplitDateTime);
		}
		void WriteTableCellInsertRevision(TableCellInsertRevision revision) {
			if (revision == null)
				return;
			WriteCommonRevisionProperties(revision, RtfExportSR.TableCellInsertRevision, RtfExportSR.TableCellInsertAuthorIndex, RtfExportSR.TableCellInsertDateTime);
		}
		void WriteTableCellDeleteRevision(TableCellDeleteRevision revision) {
			if (revision == null)
				return;
			WriteCommonRevisionProperties(revision, RtfExportSR.TableCellDeleteRevision, RtfExportSR.TableCellDeleteAuthorIndex, RtfExportSR.TableCellDeleteDateTime);
		}
		#endregion
		#region Common export
		/// <summary>
		/// This overload writes the type keyword first. The overload below omits it, for callers
		/// that have already written their own type keyword.
		/// </summary>
		public void WriteCommonRevisionProperties(RevisionBase revision, string type, string authorKeyword, string dateTimeKeyword) {
			WriteRevisionType(type);
			WriteCommonRevisionProperties(revision, authorKeyword, dateTimeKeyword);
		}
		public void WriteCommonRevisionProperties(RevisionBase revision, string authorKeyword, string dateTimeKeyword) {
			WriteRevisionAuthorIndex(revision, authorKeyword);
			WriteRevisionDateTime(revision, dateTimeKeyword);
		}
		void WriteRevisionType(string keyword) {
			this.RtfBuilder.WriteCommand(keyword);
		}
		void WriteRevisionAuthorIndex(RevisionBase revision, string authorKeyword) {
			int index = GetRevisionAuthorIndex(revision.Author);
			// The index is appended directly to the keyword, so index 2 produces the keyword
			// followed by "2".
			this.RtfBuilder.WriteCommand(authorKeyword + index.ToString());
		}
		void WriteRevisionDateTime(RevisionBase revision, string dateTimeKeyword) {
			DateTime? dateTime = revision.DateTime;
			if (!dateTime.HasValue)
				return;
			this.RtfBuilder.WriteCommand(dateTimeKeyword + DateTimeUtils.ToDateTimeDTTM(dateTime.Value).ToString());
		}
		#endregion
		/// <summary>
		/// Starts at 0 so that the first named author gets 1, leaving 0 for the unknown author.
		/// </summary>
		int nextId = 0;
		int GetRevisionAuthorIndex(string author) {
			// Example: the authors null, "A", "B", "A" get 0, 1, 2, 1, and the map ends as
			// Unknown=0, A=1, B=2.
			if (string.IsNullOrEmpty(author)) {
				AuthorsMap["Unknown"] = 0;
				return 0;
			}
			int result;
			if (AuthorsMap.TryGetValue(author, out result))
				return result;
			else {
				nextId++;
				AuthorsMap[author] = nextId;
				return nextId;
			}
		}
	}
}
