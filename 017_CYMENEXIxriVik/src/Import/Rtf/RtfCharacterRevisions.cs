/*
 * Holds the revision marks read for the current RTF character formatting and turns them into
 * document revisions, but only while the static track-changes compatibility flag is on.
 * CreateRunRevisions fills the importer's current run-revision slots, and CreateTableRowRevisions
 * attaches insert and delete marks to a table row. CreateMoveRevisions records move ranges on the
 * importer's list instead of on runs. Clone lets a nested formatting group get its own copy, so
 * its changes don't reach the outer state.
 */
using System;
using CYMENEX.IxriVik.Import.Rtf.Tables;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Rtf
{
    public class RtfCharacterRevisions
    {
        /// <summary>
        /// Author indices start at -1, which means no author was read; only the properties-change
        /// path checks for this before building a revision.
        /// </summary>
        public int InsertRevisionAuthorIndex { get; set; } = -1;
        public bool HasInsertRevision { get; set; }
        public DateTime? InsertRevisionDateTime { get; set; }
        public int DeleteRevisionAuthorIndex { get; set; } = -1;
        public bool HasDeleteRevision { get; set; }
        public DateTime? DeleteRevisionDateTime { get; set; }
        public CharacterFormattingBase OldCharacterProperties { get; set; }
        public int CharacterPropertiesChangeRevisionAuthorIndex { get; set; } = -1;
        public DateTime? CharacterPropertiesChangeRevisionDateTime { get; set; }
        public bool HasMoveFromRevision { get; set; }
        public bool HasMoveToRevision { get; set; }
        public int MoveRevisionAuthorIndex { get; set; } = -1;
        public DateTime? MoveRevisionAuthorDateTime { get; set; }
        /// <summary>
        /// Writes all three slots on each call, so a slot whose mark does not apply is reset to
        /// null rather than keeping the previous run's revision.
        /// </summary>
        public void CreateRunRevisions(RtfImporter importer)
        {
            PieceTable pieceTable = importer.PieceTable;
            // This check is the same for every entry point.
            if (!ShouldCreateRevisions(pieceTable))
                return;
            importer.Position.RunRevisions.InsertRevision = TryCreateInsertRevision(importer);
            importer.Position.RunRevisions.DeleteRevision = TryCreateDeleteRevision(importer);
            importer.Position.RunRevisions.PropertiesChangeRevision = TryCreateRunPropertiesChangeRevision(importer);
        }
        public void CreateMoveRevisions(RtfImporter importer, RunIndex runIndex)
        {
            CreateMoveRevisions(importer, runIndex, runIndex);
        }
        /// <summary>
        /// The from and to values are inclusive run indices into the piece table.
        /// </summary>
        public void CreateMoveRevisions(RtfImporter importer, RunIndex from, RunIndex to)
        {
            PieceTable pieceTable = importer.PieceTable;
            if (!ShouldCreateRevisions(pieceTable))
                return;
            RunIndex runIndex = new RunIndex(pieceTable.Runs.Count);
            // Skips ranges that reach past the existing runs or are reversed. For example, with 5
            // runs, from 2 to 4 is recorded, but to 5 or from 3 to 2 returns without adding
            // anything.
            if (to >= runIndex || from > to)
                return;
            // If both move flags are set, two entries are added for the same range, sharing the
            // move author index and time.
            if (HasMoveFromRevision)
            {
                ImportMoveFromRevisionInfo revision = new ImportMoveFromRevisionInfo(pieceTable, GetAuthorName(importer, MoveRevisionAuthorIndex), MoveRevisionAuthorDateTime);
                ProcessMoveRevision(revision, importer, from, to);
            }
            if (HasMoveToRevision)
            {
                ImportMoveToRevisionInfo revision = new ImportMoveToRevisionInfo(pieceTable, GetAuthorName(importer, MoveRevisionAuthorIndex), MoveRevisionAuthorDateTime);
                ProcessMoveRevision(revision, importer, from, to);
            }
        }
        /// <summary>
        /// Only fills the slots whose flags are set and never clears an existing row revision.
        /// </summary>
        public void CreateTableRowRevisions(RtfImporter importer, RtfTableRow row)
        {
            PieceTable pieceTable = importer.PieceTable;
            if (!ShouldCreateRevisions(pieceTable))
                return;
            if (HasInsertRevision)
                EnsureTableRowRevisions(row).InsertRevision = new TableRowInsertRevision(pieceTable, GetAuthorName(importer, InsertRevisionAuthorIndex), InsertRevisionDateTime);
            if (HasDeleteRevision)
                EnsureTableRowRevisions(row).DeleteRevision = new TableRowDeleteRevision(pieceTable, GetAuthorName(importer, DeleteRevisionAuthorIndex), DeleteRevisionDateTime);
        }
        TableRowRevisions EnsureTableRowRevisions(RtfTableRow row)
        {
            if (row.Revisions == null)
                row.Revisions = new TableRowRevisions();
            return row.Revisions;
        }
        #region Run revisions
        bool ShouldCreateRevisions(PieceTable pieceTable)
        {
            // The piece table argument is not consulted; the result depends only on the global
            // flag.
            return RichEditControlCompatibility.UseTrackChanges;
        }
        InsertRevision TryCreateInsertRevision(RtfImporter importer)
        {
            // A move-to mark suppresses the plain insert revision, because the text is recorded as
            // a move through CreateMoveRevisions instead.
            if (HasInsertRevision && !HasMoveToRevision)
                return new InsertRevision(importer.PieceTable, GetAuthorName(importer, InsertRevisionAuthorIndex), InsertRevisionDateTime);
            return null;
        }
        RunPropertiesChangeRevision TryCreateRunPropertiesChangeRevision(RtfImporter importer)
        {
            PieceTable pieceTable = importer.PieceTable;
            // Needs both saved old formatting and a real author index. An old-properties group
            // without an author gives no revision.
            if (OldCharacterProperties is not null && CharacterPropertiesChangeRevisionAuthorIndex >= 0)
            {
                RunPropertiesChangeRevision result = new RunPropertiesChangeRevision(pieceTable, GetAuthorName(importer, CharacterPropertiesChangeRevisionAuthorIndex), CharacterPropertiesChangeRevisionDateTime);
                CharacterProperties properties = result.Properties;
                // The update bracket groups the reset, apply and copy steps below into one change
                // of the revision's properties.
                properties.BeginUpdate();
                RtfImportHelper.SetDefaultCharacterProperties(properties);
                MergedCharacterProperties info = new MergedCharacterProperties(properties.Info.Info, properties.Info.Options);
                // Applies the importer's current character formatting on top of the defaults set
                // on the line above.
                importer.ApplyCharacterProperties(properties, importer.Position.CharacterFormatting, info, RtfApplyCharacterPropertiesFlags.ResetUse | RtfApplyCharacterPropertiesFlags.Revisions);
                // The merger starts from the old properties and merges in the properties just
                // built. The merged set is then copied back into the revision's properties.
                CharacterPropertiesMerger merger = new CharacterPropertiesMerger(importer.DocumentModel, new MergedCharacterProperties(OldCharacterProperties.Info, OldCharacterProperties.Options));
                merger.Merge(properties);
                properties.CopyFrom(importer.DocumentModel, merger.MergedProperties);
                properties.EndUpdate();
                return result;
            }
            return null;
        }
        DeleteRevision TryCreateDeleteRevision(RtfImporter importer)
        {
            // A move-from mark suppresses the plain delete revision, in the same way that move-to
            // suppresses insert.
            if (HasDeleteRevision && !HasMoveFromRevision)
                return new DeleteRevision(importer.PieceTable, GetAuthorName(importer, DeleteRevisionAuthorIndex), DeleteRevisionDateTime);
            return null;
        }
        void ProcessMoveRevision(ImportMoveRevisionInfo revision, RtfImporter importer, RunIndex start, RunIndex end)
        {
            revision.StartRunIndex = start;
            revision.EndRunIndex = end;
            // Ties the move to whatever revision bookmark the importer has open at this moment, so
            // the call order relative to bookmark parsing matters.
            revision.BookmarkInfo = importer.CurrentRevisionBookmark;
            importer.MoveRevisions.Add(revision);
            importer.PieceTable.DocumentModel.ResetMerging();
        }
        #endregion
        string GetAuthorName(RtfImporter importer, int index)
        {
            return importer.RevisionAuthors.GetAuthor(index);
        }
        /// <summary>
        /// Produces an independent state object with every field carried over. Null old properties
        /// stay null.
        /// </summary>
        public RtfCharacterRevisions Clone()
        {
            RtfCharacterRevisions result = new RtfCharacterRevisions();
            result.HasInsertRevision = HasInsertRevision;
            result.InsertRevisionAuthorIndex = InsertRevisionAuthorIndex;
            result.InsertRevisionDateTime = InsertRevisionDateTime;
            result.HasDeleteRevision = HasDeleteRevision;
            result.DeleteRevisionAuthorIndex = DeleteRevisionAuthorIndex;
            result.DeleteRevisionDateTime = DeleteRevisionDateTime;
            result.OldCharacterProperties = OldCharacterProperties?.Clone();
            result.CharacterPropertiesChangeRevisionAuthorIndex = CharacterPropertiesChangeRevisionAuthorIndex;
            result.CharacterPropertiesChangeRevisionDateTime = CharacterPropertiesChangeRevisionDateTime;
            result.HasMoveFromRevision = HasMoveFromRevision;
            result.HasMoveToRevision = HasMoveToRevision;
            result.MoveRevisionAuthorIndex = MoveRevisionAuthorIndex;
            result.MoveRevisionAuthorDateTime = MoveRevisionAuthorDateTime;
            return result;
        }
    }
}
