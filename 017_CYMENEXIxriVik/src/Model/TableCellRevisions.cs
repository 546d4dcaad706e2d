/*
 * Holds the five revision slots of a table cell: insert, delete, split, merge and property change.
 * It has presence and visibility checks and copies from another cell's set.
 */
namespace CYMENEX.IxriVik.Model {
	public class TableCellRevisions {
		public TableCellInsertRevision InsertRevision { get; set; }
		public TableCellDeleteRevision DeleteRevision { get; set; }
		public TableCellSplitRevision SplitRevision { get; set; }
		public TableCellMergeRevision MergeRevision { get; set; }
		public TableCellPropertiesChangeRevision PropertiesChangeRevision { get; set; }
		/// <summary>
		/// A slot counts once it is non-null, even if it is not visible, so this can be true while
		/// HasVisibleRevisions is false.
		/// </summary>
		public bool HasRevisions() {
			return InsertRevision != null || DeleteRevision != null || PropertiesChangeRevision != null || SplitRevision != null || MergeRevision != null;
		}
		public bool HasVisibleRevisions() {
			// True when any of Insert, Delete, Split, Merge or PropertiesChange exists and is
			// visible; false when none is set.
			return InsertRevision?.IsVisible == true || DeleteRevision?.IsVisible == true || SplitRevision?.IsVisible == true || MergeRevision?.IsVisible == true || PropertiesChangeRevision?.IsVisible == true;
		}
		/// <summary>
		/// All five slots are overwritten, nulls included, and a null argument throws.
		/// </summary>
		public void CopyFrom(TableCellRevisions revisions) {
			DeleteRevision = revisions.DeleteRevision;
			InsertRevision = revisions.InsertRevision;
			MergeRevision = revisions.MergeRevision;
			SplitRevision = revisions.SplitRevision;
			PropertiesChangeRevision = revisions.PropertiesChangeRevision;
		}
	}
}
