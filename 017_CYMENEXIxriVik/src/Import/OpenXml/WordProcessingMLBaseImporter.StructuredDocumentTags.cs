/*
 * Pairs a fresh property set with the content control built for a structured document tag during
 * import.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml
{
	#region StructedDocumentTag class

	public class StructuredDocumentTag
	{
		public StructuredDocumentTag() {
			this.Properties = new StructuredDocumentTagProperties();
		}

		public StructuredDocumentTagProperties Properties { get; private set; }
		public ContentControlBase ContentControl { get; set; }
	}

	#endregion
}
