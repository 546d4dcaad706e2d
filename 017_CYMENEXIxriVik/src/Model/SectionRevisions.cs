/*
 * Holds a section's tracked property change and reports whether it is visible.
 */
namespace CYMENEX.IxriVik.Model {
	public class SectionRevisions {
		public SectionPropertiesChangeRevision PropertiesChangeRevision { get; set; }
		public bool HasVisibleRevisions() {
			return PropertiesChangeRevision?.IsVisible ?? false;
		}
	}
}
