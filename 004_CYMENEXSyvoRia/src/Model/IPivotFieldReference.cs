/*
 * Holds a field index and is notified with old and new indexes plus the document model.
 */
namespace CYMENEX.SyvoRia.Model {	
	public interface IPivotFieldReference {
		int FieldIndex { get; }
		void OnFieldIndexChanged(DocumentModel documentModel, int oldIndex, int newIndex);
	}
}
