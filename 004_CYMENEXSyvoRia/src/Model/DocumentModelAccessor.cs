/*
 * Wraps a document model, which must be non-null, and hands it back only to code in the same
 * assembly.
 */
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model
{
	public class DocumentModelAccessor
	{
		readonly DocumentModel documentModel;

		internal DocumentModelAccessor(DocumentModel documentModel)
		{
			Guard.ArgumentNotNull(documentModel, "documentModel");
			this.documentModel = documentModel;
		}
		internal DocumentModel DocumentModel { get { return documentModel; } }
	}
}
