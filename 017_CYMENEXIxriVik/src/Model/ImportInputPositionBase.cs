/*
 * An input position used during import that stamps a stored set of revisions onto each run it
 * formats, after the base formatting is applied. Revisions are applied only when
 * RichEditControlCompatibility.UseTrackChanges is on and the revision set has been created.
 * Reading RunRevisions creates an empty set on first access. Revision matching is left to
 * RevisionFormattingComparer.
 */
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Model {
    public abstract class ImportInputPositionBase : InputPosition {
        #region Fields
        RunRevisions runRevisions;
        #endregion
        protected ImportInputPositionBase(PieceTable pieceTable)
            : base(pieceTable) {
        }
        #region Properties
        public RunRevisions RunRevisions {
            get {
                if (runRevisions == null)
                    runRevisions = new RunRevisions();
                return runRevisions;
            }
            set { runRevisions = value; }
        }
        internal RunIndex CurrentRunIndex {
            get {
                int lastIndex = PieceTable.Runs.Count - 1;
                // This is the run before the last one: with 5 runs, lastIndex is 4 and the result
                // is 3.
                return new RunIndex(lastIndex - 1);
            }
        }
        #endregion
        public override void ApplyFormatting(TextRunBase run, bool forceVisible) {
            base.ApplyFormatting(run, forceVisible);
            ApplyRevisions(run);
        }
        public override bool MatchRevisions(TextRun run) {
            return RevisionFormattingComparer.MatchRevisions(this, run);
        }
        /// <summary>
        /// Each revision kind overwrites the run's value only when it is set here, so kinds left
        /// null keep whatever the run already has.
        /// </summary>
        void ApplyRevisions(TextRunBase run) {
            if (!RichEditControlCompatibility.UseTrackChanges || runRevisions == null)
                return;
            if (runRevisions.DeleteRevision != null)
                run.Revisions.DeleteRevision = runRevisions.DeleteRevision;
            if (runRevisions.InsertRevision != null)
                run.Revisions.InsertRevision = runRevisions.InsertRevision;
            if (runRevisions.MoveFromRevision != null)
                run.Revisions.MoveFromRevision = runRevisions.MoveFromRevision;
            if (runRevisions.MoveToRevision != null)
                run.Revisions.MoveToRevision = runRevisions.MoveToRevision;
            // The properties-change revision is attached only when its recorded formatting differs
            // from this position's formatting, as judged by AreFormatEquals.
            if (runRevisions.PropertiesChangeRevision != null && !runRevisions.PropertiesChangeRevision.AreFormatEquals(this))
                run.Revisions.PropertiesChangeRevision = runRevisions.PropertiesChangeRevision;
        }
    }
}
