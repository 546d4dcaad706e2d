/*
 * Serialization scenario: saving or loading a document, copy and paste, or recreating.
 */
namespace CYMENEX.Diagram.Core.Native {
	public enum SerializationKind {
		SaveLoadDocument,
		CopyPaste,
		Recreate
	}
}
