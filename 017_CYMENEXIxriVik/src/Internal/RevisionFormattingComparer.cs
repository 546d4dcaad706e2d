/*
 * Decides whether imported or typed text can join an existing run, given change tracking. Matching
 * compares a run with the revisions at the input position, and merging is limited by the revision
 * kinds on the run and its insert revision's author and time.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Internal {
    public static class RevisionFormattingComparer {
        /// <summary>
        /// Delegates to the run, passing the revisions held by the input position.
        /// </summary>
        public static bool MatchRevisions(ImportInputPositionBase inputPosition, TextRun run) {
            return run.MatchRevision(inputPosition.RunRevisions);
        }

        public static bool CanMerge(TextRun run) {
            // A delete, move-from, move-to or property change revision always blocks merging.
            if (HasAnyRevisionExceptInsert(run.InnerRevisions))
                return false;
            DocumentTrackChangesOptions options = run.DocumentModel.DocumentTrackChangesOptions;
            Revision insertRevision = run.InnerRevisions != null ? run.InnerRevisions.InsertRevision : null;
            // With no insert revision, merging is allowed only while tracking is off.
            if (insertRevision == null)
                return !options.Enabled;
            AnnotationOptions annotationOptions = run.DocumentModel.AnnotationOptions;
            // An insert revision merges only while tracking is on, by the current annotation
            // author, and with a timestamp in the same minute as now.
            return options.Enabled &&
                insertRevision.IsAuthoredBy(annotationOptions.Author) &&
                insertRevision.DateTime.HasValue &&
                FastDateTime.EqualsUpToMinute(insertRevision.DateTime.Value, FastDateTime.Now);
        }
        static bool HasAnyRevisionExceptInsert(RunRevisions revisions) {
            // A run without revisions counts as having none.
            if (revisions == null)
                return false;
            if (revisions.DeleteRevision != null)
                return true;
            if (revisions.MoveFromRevision != null)
                return true;
            if (revisions.MoveToRevision != null)
                return true;
            if (revisions.PropertiesChangeRevision != null)
                return true;
            return false;
        }
    }
}
