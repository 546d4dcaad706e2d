/*
 * Wraps a source workbook file path, settable after construction, as an
 * ISourceWorkbookFilePathOwner.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public class ExternalDocumentFilePathOwner : ISourceWorkbookFilePathOwner {
		public ExternalDocumentFilePathOwner(string path) {
			SourceWorkbookFilePath = path;
		}
		public string SourceWorkbookFilePath { get; set; }
	}
}
