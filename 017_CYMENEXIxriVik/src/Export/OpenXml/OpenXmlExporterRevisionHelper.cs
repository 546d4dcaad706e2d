/*
 * Writes the revision markup for an OpenXML document export as elements through the exporter's
 * WriteWp methods: inserts, deletes, property changes, table cell changes and moved text. Moves
 * are written as open ranges. For each run, TryExportRevisionsCore ends any moveFrom or moveTo
 * element that no longer applies. It then writes any pending move range bookmark starts and ends,
 * and opens a new move element if the run carries a move revision that differs from the open one.
 * The bookmark Export methods only record the bookmark, and its range element is written at the
 * next run or paragraph boundary. Ids come from the shared RevisionCounter, and a bookmark's id is
 * kept in a map from its range start until its range end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Export.OpenXml {
    public class OpenXmlExporterRevisionHelper : WordProcessingMLBaseExporterRevisionHelper {
        /// <summary>
        /// Holds the moveFrom revision whose element is currently open, or null when none is open;
        /// set by StartNewMoveFromRevision, cleared by CloseMoveFromRevision, and compared against
        /// each later run's revision.
        /// </summary>
        MoveRevision previousMoveFromRevision;
        MoveRevision previousMoveToRevision;
        /// <summary>
        /// Maps a bookmark to the id written on its range start, so the range end can repeat that
        /// id; GetRevisionBookmarkId removes the entry, while the last-paragraph path reads the
        /// first value without removing it.
        /// </summary>
        readonly Dictionary<RevisionBookmark, int> revisionBookmarkIdMap;

        #region RevisionBookmark
        /// <summary>
        /// Pending range starts recorded by the Export...Start methods;
        /// TryCloseRevisionBookmarkStart writes them at the next run and sets them back to null.
        /// </summary>
        MoveFromRevisionBookmark openingMoveFromRevisionBookmark;
        MoveToRevisionBookmark openingMoveToRevisionBookmark;

        /// <summary>
        /// Pending range ends recorded by the Export...End methods; TryCloseRevisionBookmarkEnd
        /// writes them at the next run or paragraph start and clears them.
        /// </summary>
        MoveFromRevisionBookmark closingMoveFromRevisionBookmark;
        MoveToRevisionBookmark closingMoveToRevisionBookmark;
        #endregion RevisionBookmark

        public OpenXmlExporterRevisionHelper(WordProcessingMLBaseExporter exporter) : base(exporter) {
            this.revisionBookmarkIdMap = new Dictionary<RevisionBookmark, int>();
        }

        /// <summary>
        /// The constructor accepts any WordProcessingMLBaseExporter, but this cast requires an
        /// OpenXmlExporter and throws InvalidCastException for any other type.
        /// </summary>
        OpenXmlExporter Exporter { get { return (OpenXmlExporter)base.Exporter; } }
        protected override string RunPropertiesChangeKeyword { get { return "rPrChange"; } }

        #region Export
        /// <summary>
        /// Has the exporter handle revisions at the paragraph's first run and offset 0, then writes
        /// any still-pending range end before the paragraph's content.
        /// </summary>
        public void BeforeExportParagraph(Paragraph paragraph) {
            Exporter.TryToExportRevisions(paragraph.FirstRunIndex, 0);
            TryCloseRevisionBookmarkEnd();
        }
        /// <summary>
        /// Only the last paragraph gets range ends here, taken from the move revisions on its
        /// paragraph run.
        /// </summary>
        public void AfterExportParagraph(Paragraph paragraph) {
            if (paragraph.IsLast)
                TryCloseRevisionBookmarkEndForLastParagraph(paragraph);
        }

        /// <summary>
        /// Records the bookmark only; the range start element is written by
        /// TryCloseRevisionBookmarkStart during the next TryExportRevisionsCore.
        /// </summary>
        public void ExportMoveFromRevisionBookmarkStart(MoveFromRevisionBookmark revisionBookmark) {
            openingMoveFromRevisionBookmark = revisionBookmark;
        }
        public void ExportMoveToRevisionBookmarkStart(MoveToRevisionBookmark revisionBookmark) {
            openingMoveToRevisionBookmark = revisionBookmark;
        }
        public void ExportMoveFromRevisionBookmarkEnd(MoveFromRevisionBookmark revisionBookmark) {
            closingMoveFromRevisionBookmark = revisionBookmark;
        }
        public void ExportMoveToRevisionBookmarkEnd(MoveToRevisionBookmark revisionBookmark) {
            closingMoveToRevisionBookmark = revisionBookmark;
        }

        /// <summary>
        /// Also returns true while a move element is open, so that a run with no revisions of its
        /// own still reaches TryExportRevisionsCore, where the open element can be closed.
        /// </summary>
        protected internal override bool ShouldProcessRevisions(TextRunBase run) {
            if (base.ShouldProcessRevisions(run))
                return true;
            else if (previousMoveFromRevision != null)
                return true;
            else if (previousMoveToRevision != null)
                return true;
            return false;
        }
        protected override void TryExportRevisionsCore(TextRunBase run) {
            base.TryExportRevisionsCore(run);

            // Stale move elements are ended before pending bookmark starts are written and before
            // a new move element opens, so consecutive move elements follow one another instead of
            // nesting.
            TryCloseMoveRevision(run);
            TryCloseRevisionBookmarkStart();
            TryCloseRevisionBookmarkEnd();

            // A paragraph run never opens a move element; its move revisions are written as leaf
            // elements by ExportParagraphRunRevisionCore, and ShouldCloseMoveRevisionCore has
            // already closed any open one.
            if (run is ParagraphRun)
                return;

            TryOpenMoveRevision(run);
        }
        /// <summary>
        /// On a paragraph run, moveFrom and moveTo are each written as a self-contained element
        /// (start, common attributes, end), with moveFrom first.
        /// </summary>
        protected override void ExportParagraphRunRevisionCore(ParagraphRun paragraphRun) {
            base.ExportParagraphRunRevisionCore(paragraphRun);

            MoveRevision moveFromRevision = GetMoveFromRevision(paragraphRun);
            if (moveFromRevision != null)
                WriteLeafRevision(moveFromRevision);

            MoveRevision moveToRevision = GetMoveToRevision(paragraphRun);
            if (moveToRevision != null)
                WriteLeafRevision(moveToRevision);
        }
        /// <summary>
        /// The element name comes from GetType, and WriteCommonRevisionProperties takes a fresh id
        /// from RevisionCounter.
        /// </summary>
        protected override void WriteLeafRevisionStart(RevisionBase revision) {
            Exporter.WriteWpStartElement(GetType(revision));
            WriteCommonRevisionProperties(revision);           
        }
        protected override void WriteLeafRevisionEnd() {
            Exporter.WriteWpEndElement();
        }

        protected override void WriteRevisionStart(RevisionBase revision, string type) {
            Exporter.WriteWpStartElement(type);
            WriteCommonRevisionProperties(revision);
        }
        protected override void WriteRevisionEnd() {
            Exporter.WriteWpEndElement();
        }

        /// <summary>
        /// The change element contains a tblPr child holding the revision's style index and
        /// properties.
        /// </summary>
        protected override void WriteTablePropertiesChangeRevision(TablePropertiesChangeRevision revision) {
            WritePropertiesChangeRevision(revision, () => {
                Exporter.WriteWpStartElement("tblPr");
                Exporter.ExportTableStyleIndex(revision.StyleIndex);
                Exporter.ExportTablePropertiesCore(revision.Properties);
                Exporter.WriteWpEndElement();
            });
        }
        protected override void WriteTableRowPropertiesChangeRevision(TableRowPropertiesChangeRevision revision) {
            WritePropertiesChangeRevision(revision, () => {
                // Passes null as the second argument to the exporter's row property writer.
                Exporter.ExportTableRowProperties(revision.Properties, null);
            });
        }
        protected override void WriteTableCellPropertiesChangeRevision(TableCellPropertiesChangeRevision revision) {
            WritePropertiesChangeRevision(revision, () => {
                Exporter.ExportTableCellProperties(revision.Properties);
            });
        }
        /// <summary>
        /// Both merge and split revisions use the cellMerge element name; a merge writes its state
        /// in vMerge, while a split writes it in vMergeOrig.
        /// </summary>
        protected override void WriteTableCellMergeChangeRevision(TableCellMergeRevision revision) {
            Exporter.WriteWpStartElement(GetType(revision));
            WriteCommonRevisionProperties(revision);
            Exporter.WriteWpStringAttr("vMerge", GetMergeState(revision));
            WriteRevisionEnd();
        }
        protected override void WriteTableCellSplitChangeRevision(TableCellSplitRevision revision) {
            Exporter.WriteWpStartElement(GetType(revision));
            WriteCommonRevisionProperties(revision);
            Exporter.WriteWpStringAttr("vMergeOrig", GetMergeState(revision));
            WriteRevisionEnd();
        }
        /// <summary>
        /// A cell's insert revision is written after the base revisions and before its delete
        /// revision. The null-conditional access means that a cell without inner revisions adds
        /// nothing.
        /// </summary>
        public override void ExportTableCellRevision(TableCell tableCell) {
            base.ExportTableCellRevision(tableCell);

            TableCellInsertRevision insertRevision = tableCell.InnerRevisions?.InsertRevision;
            if (insertRevision != null)
                WriteTableCellPropertiesInsertRevision(insertRevision);
            TableCellDeleteRevision deleteRevision = tableCell.InnerRevisions?.DeleteRevision;
            if (deleteRevision != null)
                WriteTableCellPropertiesDeleteRevision(deleteRevision);
        }
        #endregion

        /// <summary>
        /// Maps a revision type to an element local name. Several types share a name:
        /// TableRowInsert writes "ins", character style changes reuse the run properties keyword,
        /// and both merge and split write "cellMerge". An unknown type fails a debug assertion and
        /// yields an empty string.
        /// </summary>
        protected override string GetType(RevisionBase revision) {
            switch (revision.Type) {
                case RevisionType.Insert:
                case RevisionType.TableRowInsert:
                    return "ins";
                case RevisionType.Delete:
                case RevisionType.TableRowDelete:
                    return "del";
                case RevisionType.RunPropertiesChange:
                case RevisionType.CharacterStylePropertiesChange:
                    return RunPropertiesChangeKeyword;
                case RevisionType.ParagraphPropertiesChange:
                case RevisionType.ParagraphStylePropertiesChange:
                    return "pPrChange";
                case RevisionType.SectionPropertiesChange:
                    return "sectPrChange";
                case RevisionType.TablePropertiesChange:
                    return "tblPrChange";
                case RevisionType.TableRowPropertiesChange:
                    return "trPrChange";
                case RevisionType.TableCellPropertiesChange:
                    return "tcPrChange";
                case RevisionType.MoveFrom:
                    return "moveFrom";
                case RevisionType.MoveTo:
                    return "moveTo";
                case RevisionType.TableCellInsert:
                    return "cellIns";
                case RevisionType.TableCellDelete:
                    return "cellDel";
                case RevisionType.TableCellMerge:
                case RevisionType.TableCellSplit:
                    return "cellMerge";
                default:
                    Debug.Assert(false);
                    return string.Empty;
            }
        }

        #region RevisionBookmark
        /// <summary>
        /// Each pending end is written once and then cleared, so a later call does not repeat it.
        /// </summary>
        void TryCloseRevisionBookmarkEnd() {
            if (closingMoveFromRevisionBookmark != null) {
                WriteMoveFromRevisionBookmarkEnd(closingMoveFromRevisionBookmark);
                closingMoveFromRevisionBookmark = null;
            }
            if (closingMoveToRevisionBookmark != null) {
                WriteMoveToRevisionBookmarkEnd(closingMoveToRevisionBookmark);
                closingMoveToRevisionBookmark = null;
            }
        }
        void TryCloseRevisionBookmarkStart() {
            if (openingMoveFromRevisionBookmark != null) {
                WriteMoveFromRevisionBookmarkStart(openingMoveFromRevisionBookmark);
                openingMoveFromRevisionBookmark = null;
            }
            if (openingMoveToRevisionBookmark != null) {
                WriteMoveToRevisionBookmarkStart(openingMoveToRevisionBookmark);
                openingMoveToRevisionBookmark = null;
            }
        }
        /// <summary>
        /// The paragraph run is the run at the paragraph's LastRunIndex; a range end is written for
        /// each move type it carries.
        /// </summary>
        void TryCloseRevisionBookmarkEndForLastParagraph(Paragraph paragraph) {
            TextRunBase paragraphRun = GetParagraphRun(paragraph);
            if (GetMoveFromRevision(paragraphRun) != null)
                WriteLastParagraphMoveFromRevisionBookmarkEnd();
            if (GetMoveToRevision(paragraphRun) != null)
                WriteLastParagraphMoveToRevisionBookmarkEnd();
        }
        #endregion RevisionBookmark

        #region Move Revision
        void TryOpenMoveRevision(TextRunBase run) {
            MoveRevision moveFromRevision = GetMoveFromRevision(run);
            MoveRevision moveToRevision = GetMoveToRevision(run);

            if (ShouldStartNewMoveFromRevision(moveFromRevision))
                StartNewMoveFromRevision(moveFromRevision);
            if (ShouldStartNewMoveToRevision(moveToRevision))
                StartNewMoveToRevision(moveToRevision);
        }
        void TryCloseMoveRevision(TextRunBase run) {
            MoveRevision moveFromRevision = GetMoveFromRevision(run);
            MoveRevision moveToRevision = GetMoveToRevision(run);

            if (ShouldCloseMoveFromRevision(moveFromRevision, run))
                CloseMoveFromRevision();
            if (ShouldCloseMoveToRevision(moveToRevision, run))
                CloseMoveToRevision();
        }
        bool ShouldStartNewMoveFromRevision(MoveRevision moveFromRevision) {
            return ShouldStartNewMoveRevisionCore(previousMoveFromRevision, moveFromRevision);
        }
        bool ShouldStartNewMoveToRevision(MoveRevision moveToRevision) {
            return ShouldStartNewMoveRevisionCore(previousMoveToRevision, moveToRevision);
        }
        bool ShouldCloseMoveFromRevision(MoveRevision moveFromRevision, TextRunBase run) {
            return ShouldCloseMoveRevisionCore(previousMoveFromRevision, moveFromRevision, run);
        }
        bool ShouldCloseMoveToRevision(MoveRevision moveToRevision, TextRunBase run) {
            return ShouldCloseMoveRevisionCore(previousMoveToRevision, moveToRevision, run);
        }
        /// <summary>
        /// For example: with no current revision the result is false; with previous null and
        /// current R it is true; with previous R and current R it is false, so the open element
        /// continues; with previous R and current S it is true.
        /// </summary>
        bool ShouldStartNewMoveRevisionCore(MoveRevision previousMoveRevision, MoveRevision currentMoveRevision) {
            if (currentMoveRevision == null)
                return false;
            if (previousMoveRevision == null)
                return true;
            if (currentMoveRevision.Equals(previousMoveRevision))
                return false;
            return true;
        }
        /// <summary>
        /// For example: with nothing open the result is false; with R open and a run that has no
        /// move revision, or with any paragraph run, it is true; with R open and current R it is
        /// false; with R open and current S it is true, and TryOpenMoveRevision then opens S.
        /// </summary>
        bool ShouldCloseMoveRevisionCore(MoveRevision previousMoveRevision, MoveRevision currentMoveRevision, TextRunBase run) {
            if (previousMoveRevision == null)
                return false;
            if (currentMoveRevision == null || run is ParagraphRun)
                return true;
            if (currentMoveRevision.Equals(previousMoveRevision))
                return false;
            return true;
        }
        /// <summary>
        /// Records the revision as open, so later runs are compared against it and
        /// ShouldProcessRevisions keeps returning true.
        /// </summary>
        void StartNewMoveFromRevision(MoveRevision moveFromRevision) {
            WriteRevisionStart(moveFromRevision);
            previousMoveFromRevision = moveFromRevision;
        }
        void StartNewMoveToRevision(MoveRevision moveToRevision) {
            WriteRevisionStart(moveToRevision);
            previousMoveToRevision = moveToRevision;
        }
        void CloseMoveFromRevision() {
            WriteRevisionEnd();
            previousMoveFromRevision = null;
        }
        void CloseMoveToRevision() {
            WriteRevisionEnd();
            previousMoveToRevision = null;
        }
        #endregion Move Revision

        #region RevisionBookmark
        /// <summary>
        /// The finally block ends the element even if Add throws, which happens for a bookmark that
        /// is already in the map. For example, if the counter is 5, the range start gets id 5 and
        /// the counter becomes 6, and the matching range end later writes id "5".
        /// </summary>
        void WriteMoveFromRevisionBookmarkStart(MoveFromRevisionBookmark revisionBookmark) {
            Exporter.WriteWpStartElement("moveFromRangeStart");
            try {
                int revisionBookmarkId = RevisionCounter++;
                revisionBookmarkIdMap.Add(revisionBookmark, revisionBookmarkId);
                WriteCommonRevisionProperties(revisionBookmarkId, revisionBookmark.Author, revisionBookmark.DateTime);
                Exporter.WriteWpStringAttr("name", revisionBookmark.Name);
            }
            finally {
                Exporter.WriteWpEndElement();
            }
        }
        void WriteMoveToRevisionBookmarkStart(MoveToRevisionBookmark revisionBookmark) {
            Exporter.WriteWpStartElement("moveToRangeStart");
            try {
                int revisionBookmarkId = RevisionCounter++;
                revisionBookmarkIdMap.Add(revisionBookmark, revisionBookmarkId);
                WriteCommonRevisionProperties(revisionBookmarkId, revisionBookmark.Author, revisionBookmark.DateTime);
                Exporter.WriteWpStringAttr("name", revisionBookmark.Name);
            }
            finally {
                Exporter.WriteWpEndElement();
            }
        }

        /// <summary>
        /// Expects exactly one bookmark left in the map, but checks this only in debug builds; it
        /// takes the first stored id and leaves the entry in place. On an empty map, First throws
        /// InvalidOperationException.
        /// </summary>
        void WriteLastParagraphMoveFromRevisionBookmarkEnd() {
            Debug.Assert(revisionBookmarkIdMap.Count == 1);
            int id = revisionBookmarkIdMap.Values.First();
            WriteRevisionBookmarkEndCore("moveFromRangeEnd", id);
        }
        void WriteLastParagraphMoveToRevisionBookmarkEnd() {
            Debug.Assert(revisionBookmarkIdMap.Count == 1);
            int id = revisionBookmarkIdMap.Values.First();
            WriteRevisionBookmarkEndCore("moveToRangeEnd", id);
        }

        void WriteMoveFromRevisionBookmarkEnd(RevisionBookmark revisionBookmark) {
            int id = GetRevisionBookmarkId(revisionBookmark);
            WriteRevisionBookmarkEndCore("moveFromRangeEnd", id);
        }
        void WriteMoveToRevisionBookmarkEnd(RevisionBookmark revisionBookmark) {
            int id = GetRevisionBookmarkId(revisionBookmark);
            WriteRevisionBookmarkEndCore("moveToRangeEnd", id);
        }
        /// <summary>
        /// Looks up the id and removes the entry so that it is used once. For a bookmark that is
        /// not in the map, the debug assertion fails, TryGetValue leaves id at 0, and Remove does
        /// nothing.
        /// </summary>
        int GetRevisionBookmarkId(RevisionBookmark revisionBookmark) {
            int id = 0;
            if (!revisionBookmarkIdMap.TryGetValue(revisionBookmark, out id))
                Debug.Assert(false);
            revisionBookmarkIdMap.Remove(revisionBookmark);
            return id;
        }
        /// <summary>
        /// The range end element carries only the id that matches its range start.
        /// </summary>
        void WriteRevisionBookmarkEndCore(string name, int id) {
            Exporter.WriteWpStartElement(name);
            try {
                Exporter.WriteWpStringAttr("id", id.ToString());
            }
            finally {
                Exporter.WriteWpEndElement();
            }
        }
        #endregion RevisionBookmark

        void WriteTableCellPropertiesInsertRevision(TableCellInsertRevision revision) {
            WriteLeafRevision(revision);
        }
        void WriteTableCellPropertiesDeleteRevision(TableCellDeleteRevision revision) {
            WriteLeafRevision(revision);
        }
        /// <summary>
        /// Hides the base member with the same signature, so calls inside this class take the next
        /// id from RevisionCounter and then write the attributes.
        /// </summary>
        new void WriteCommonRevisionProperties(RevisionBase revision) {
            WriteCommonRevisionProperties(RevisionCounter++, revision.Author, revision.DateTime);
        }
        /// <summary>
        /// The author and date attributes are left out when null; the date is formatted through
        /// DateTimeUtils.ToDateTimeISO8601.
        /// </summary>
        void WriteCommonRevisionProperties(int id, string author, DateTime? dateTime) {
            Exporter.WriteWpStringAttr("id", id.ToString());
            if (author != null)
                Exporter.WriteWpStringAttr("author", author);
            if (dateTime != null)
                Exporter.WriteWpStringAttr("date", DateTimeUtils.ToDateTimeISO8601(dateTime.Value));
        }
        /// <summary>
        /// Restart maps to "rest", and every other merge type maps to "cont".
        /// </summary>
        string GetMergeState(TableCellMergeRevision revision) {
            return revision.VerticalMergeType == TableCellVerticalMergingType.Restart ? "rest" : "cont";
        }
        string GetMergeState(TableCellSplitRevision revision) {
            return revision.VerticalMergeOriginalType == TableCellVerticalMergingType.Restart ? "rest" : "cont";
        }
        MoveRevision GetMoveFromRevision(TextRunBase run) {
            return run.InnerRevisions?.MoveFromRevision;
        }
        MoveRevision GetMoveToRevision(TextRunBase run) {
            return run.InnerRevisions?.MoveToRevision;
        }
        /// <summary>
        /// Returns the run at the paragraph's LastRunIndex in its piece table's run list.
        /// </summary>
        TextRunBase GetParagraphRun(Paragraph paragraph) {
            return paragraph.PieceTable.Runs[paragraph.LastRunIndex];
        }
    }
}
