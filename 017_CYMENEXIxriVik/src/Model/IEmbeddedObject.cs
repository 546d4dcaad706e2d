/*
 * Extends IDrawingObject with embedded content and a copy that includes it.
 */
using CYMENEX.IxriVik.Layout;

namespace CYMENEX.IxriVik.Model {
	public interface IEmbeddedObject : IDrawingObject, CYMENEX.Office.IOfficeEmbeddedObject {
		IEmbeddedObjectContent Content { get; }
		IEmbeddedObject CopyWithContent(DocumentModelCopyManager copyManager);
	}
}
