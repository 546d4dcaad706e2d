/*
 * Holds tracked revisions for a table, which has one property-change slot, and for a row, which
 * has insert, delete and property-change slots.
 */
namespace CYMENEX.IxriVik.Model { 
	public class TableRevisions {
		public TablePropertiesChangeRevision PropertiesChangeRevision { get; set; }
		public bool HasVisibleRevisions() {
			return PropertiesChangeRevision?.IsVisible ?? false;
		}
	}
	public class TableRowRevisions {
		public TableRowInsertRevision InsertRevision { get; set; }
		public TableRowDeleteRevision DeleteRevision { get; set; }
		public TableRowPropertiesChangeRevision PropertiesChangeRevision { get; set; }
		/// <summary>
		/// A slot counts once it is non-null, whether or not it is visible.
		/// </summary>
		public bool HasRevisions() {
			return InsertRevision != null || DeleteRevision != null || PropertiesChangeRevision != null;
		}
		public bool HasVisibleRevisions() {
			// True when any of Insert, Delete or PropertiesChange exists and is visible; false
			// when none is set.
			return InsertRevision?.IsVisible == true || DeleteRevision?.IsVisible == true || PropertiesChangeRevision?.IsVisible == true;
		}
		/// <summary>
		/// All three slots are taken from the source, so a null there clears the matching slot
		/// here; a null argument throws.
		/// </summary>
		public void CopyFrom(TableRowRevisions revisions) {
			DeleteRevision = revisions.DeleteRevision;
			InsertRevision = revisions.InsertRevision;
			PropertiesChangeRevision = revisions.PropertiesChangeRevision;
		}
	}
}
