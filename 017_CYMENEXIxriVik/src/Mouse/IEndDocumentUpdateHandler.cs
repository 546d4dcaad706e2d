/*
 * Callback contract for reacting when a document update completes.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Mouse {
	public interface IEndDocumentUpdateHandler {
		void HandleEndDocumentUpdate(DocumentUpdateCompleteEventArgs e);
	}
}
