/*
 * Event data for an item's editor; handlers can set Cancel.
 */
namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramShowingEditorEventArgs {
		IDiagramItem Item { get; }
		bool Cancel { get; set; }
	}
}
