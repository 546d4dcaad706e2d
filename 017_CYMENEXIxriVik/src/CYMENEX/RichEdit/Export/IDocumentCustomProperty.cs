/*
 * Declares a single custom property as an untyped value plus an optional link target.
 */
namespace CYMENEX.RichEdit.Export {
    public interface IDocumentCustomProperty {
        object Value { get; }
        string LinkTarget { get; }
    }
}
