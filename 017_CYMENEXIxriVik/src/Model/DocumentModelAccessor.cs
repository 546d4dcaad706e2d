/*
 * Wraps a non-null DocumentModel for internal access. Clear empties only the model's image cache
 * and leaves the rest of the model untouched.
 */
using CYMENEX.Office.History;
using CYMENEX.Office.Office2007.Themes;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Export.OpenXml;

namespace CYMENEX.IxriVik.Model {
	#region DocumentModelAccessor
	public class DocumentModelAccessor {
		readonly DocumentModel documentModel;
		internal DocumentModelAccessor(DocumentModel documentModel) {
			// Guard rejects a null model, so DocumentModel never returns null.
			Guard.ArgumentNotNull(documentModel, "documentModel");
			this.documentModel = documentModel;
		}
		internal DocumentModel DocumentModel { get { return documentModel; } }
		internal void Clear() {
			documentModel.ImageCache.Clear();
		}
	}
	#endregion
}
