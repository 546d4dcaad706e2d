/*
 * Importer options for EPub HTML content that switch off asynchronous image loading by default.
 */
namespace CYMENEX.IxriVik.Import.EPub {
	#region EPubHtmlDocumentImporterOptions
	public class EPubHtmlDocumentImporterOptions : HtmlDocumentImporterOptions {
		public EPubHtmlDocumentImporterOptions()
			: base() {
			this.AsyncImageLoading = false;
		}
	}
	#endregion
}
