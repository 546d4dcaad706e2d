/*
 * Sets the ePub format for the XML-based import options and hides the inherited field-update
 * setting from editors, designer serialization and property grids.
 */
using System.ComponentModel;

namespace CYMENEX.IxriVik.Import {
	public class EPubDocumentImporterOptions : XmlBasedDocumentImporterOptions {
		protected internal override DocumentFormat Format { get { return DocumentFormat.ePub; } }
		[EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public new UpdateFieldOptions UpdateField { get { return base.UpdateField; } }
	 }
}
