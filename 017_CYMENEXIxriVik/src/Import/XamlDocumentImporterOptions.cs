/*
 * Import settings for XAML documents: they report the Xaml format and re-declare the inherited
 * UpdateField options as read-only, hidden from designers, serialization and IntelliSense.
 */
using CYMENEX.ComponentModel;
using System.ComponentModel;

namespace CYMENEX.IxriVik.Import {
	#region XamlDocumentImporterOptions
	public class XamlDocumentImporterOptions : XmlBasedDocumentImporterOptions {
		protected internal override DocumentFormat Format { get { return DocumentFormat.Xaml; } }
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new UpdateFieldOptions UpdateField { get { return base.UpdateField; } }
	}
	#endregion
}
