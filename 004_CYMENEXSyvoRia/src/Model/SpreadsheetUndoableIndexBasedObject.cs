/*
 * Spreadsheet base for undoable objects that expose an Info and report changes to their owning
 * document part. Within one document, CopyFrom uses the base copy. Across documents, it copies the
 * source Info directly while both objects are inside an update, and the finally block ends both
 * updates even if the copy throws.
 */
using CYMENEX.Office;
namespace CYMENEX.SyvoRia.Model {
	public abstract class SpreadsheetUndoableIndexBasedObject<T> : UndoableIndexBasedObject<T, DocumentModelChangeActions> where T : ICloneable<T>, ISupportsCopyFrom<T>, ISupportsSizeOf {
		protected SpreadsheetUndoableIndexBasedObject(IDocumentModelPartWithApplyChanges part)
			: base(part) {
		}
		public new IDocumentModelPartWithApplyChanges DocumentModelPart { get { return (IDocumentModelPartWithApplyChanges)base.DocumentModelPart; } }
		/// <summary>
		/// Casts the base model to the spreadsheet DocumentModel; this throws if the part belongs
		/// to another model type.
		/// </summary>
		public DocumentModel DocumentModel { get { return (DocumentModel)DocumentModelBase; } }
		protected IDocumentModel DocumentModelBase { get { return base.DocumentModel; } }
		public virtual void CopyFrom(SpreadsheetUndoableIndexBasedObject<T> sourceItem) {
			if (sourceItem.DocumentModelBase == DocumentModelBase)
				base.CopyFrom(sourceItem);
			else {
				BeginUpdate();
				sourceItem.BeginUpdate();
				try {
					Info.CopyFrom(sourceItem.Info);
				}
				finally {
					EndUpdate();
					sourceItem.EndUpdate();
				}
			}
		}
		protected override void ApplyChanges(DocumentModelChangeActions changeActions) {
			DocumentModelPart.ApplyChanges(changeActions);
		}
	}
}
