/*
 * Holds a paragraph's tracked property change and reports each change of it to
 * NumberingListNotifier for the owning document model.
 */
namespace CYMENEX.IxriVik.Model {
	public class ParagraphRevisions {
		readonly DocumentModel documentModel;
		ParagraphPropertiesChangeRevision propertiesChangeRevision;
		public ParagraphRevisions(DocumentModel documentModel) {
			this.documentModel = documentModel;
		}
		public ParagraphPropertiesChangeRevision PropertiesChangeRevision {
			get { return propertiesChangeRevision; }
			// The old revision is reported removed before the new one is reported added; a null on
			// either side skips that report, and assigning the same instance again reports both.
			set {
				if (propertiesChangeRevision != null)
					NumberingListNotifier.NotifyParagraphPropertiesChangeRevisionRemoved(documentModel, propertiesChangeRevision);
				propertiesChangeRevision = value;
				if (propertiesChangeRevision != null)
					NumberingListNotifier.NotifyParagraphPropertiesChangeRevisionAdded(documentModel, propertiesChangeRevision);
			}
		}
		public bool HasVisibleRevisions() {
			return PropertiesChangeRevision?.IsVisible ?? false;
		}
	}
}
