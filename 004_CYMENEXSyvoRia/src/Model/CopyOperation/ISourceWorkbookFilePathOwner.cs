/*
 * Exposes the source workbook file path as a read-only string.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface ISourceWorkbookFilePathOwner {
		string SourceWorkbookFilePath { get; }
	}
}
