/*
 * Pairs read-only views of a document model's built-in and custom properties, creating both
 * wrappers once and returning the same instances through read-only interface types.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Commands;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeReadOnlyDocumentProperties
	public class NativeReadOnlyDocumentProperties : ReadOnlyDocumentProperties {
		readonly NativeDocumentProperties builtIn;
		readonly NativeCustomProperties custom;
		public NativeReadOnlyDocumentProperties(DocumentModel documentModel) {
			this.builtIn = new NativeDocumentProperties(documentModel.DocumentProperties);
			this.custom = new NativeCustomProperties(documentModel.CustomProperties);
		}
		public ReadOnlyDocumentBuiltInProperties BuiltIn { get { return builtIn; } }
		public ReadOnlyDocumentCustomProperties Custom { get { return custom; } }
	}
	#endregion
}
