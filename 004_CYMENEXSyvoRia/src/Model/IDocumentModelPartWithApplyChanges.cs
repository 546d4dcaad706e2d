/*
 * A document model part tied to a workbook that applies change actions.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IDocumentModelPartWithApplyChanges : CYMENEX.Office.IDocumentModelPart {
		DocumentModel Workbook { get; }
		void ApplyChanges(DocumentModelChangeActions actions);
	}
}
