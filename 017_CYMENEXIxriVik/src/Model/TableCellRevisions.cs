namespace CYMENEX.IxriVik.Model {
	public class TableCellRevisions {
		public TableCellInsertRevision InsertRevision { get; set; }
		public TableCellDeleteRevision DeleteRevision { get; set; }
		public TableCellSplitRevision SplitRevision { get; set; }
		public TableCellMergeRevision MergeRevision { get; set; }
		public TableCellPropertiesChangeRevision PropertiesChangeRevision { get; set; }
		public bool HasRevisions() {
			return InsertRevision != null || DeleteRevision != null || PropertiesChangeRevision != null || SplitRevision != null || MergeRevision != null;
		}
		public bool HasVisibleRevisions() {
			// The first revision that exists decides, in the order Insert, Delete, Split, Merge,
			// PropertiesChange; false when none is set.
			return InsertRevision?.IsVisible ?? DeleteRevision?.IsVisible ?? SplitRevision?.IsVisible ?? MergeRevision?.IsVisible ?? PropertiesChangeRevision?.IsVisible ?? false;
		}
		/// <summary>
		/// Copies references, so both cells share the same revision instances afterwards.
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
