/*
 * Configures MHT export by reusing the HTML exporter options, reporting the MHT format, and
 * pinning EmbedImages to false while hiding it from property browsers.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using CYMENEX.IxriVik;

namespace CYMENEX.IxriVik.Export {
	#region MhtDocumentExporterOptions
	[ComVisible(true)]
	public class MhtDocumentExporterOptions : HtmlDocumentExporterOptions {
		#region Public properties
		[BrowsableAttribute(false), ExcludeFromWpfAttribute]
		public override bool EmbedImages {
			get { return false; }
			// Assignments are discarded, so the getter always returns false.
			set { }
		}
		#endregion
		protected internal override DocumentFormat Format { get { return DocumentFormat.Mht; } }
		public MhtDocumentExporterOptions() {
		}
	}
	#endregion
}
