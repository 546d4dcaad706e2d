/*
 * Exposes the external document file path as a read-only string.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface ITargetWorkbookFilePathOwner {
		string ExternalDocumentFilePath { get; }
	}
}
