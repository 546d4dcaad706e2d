/*
 * Two encryption kinds, numbered 1 and 2, with no member for the value 0.
 */
namespace CYMENEX.Spreadsheet {
	public enum EncryptionType {
		Compatible = 1,
		Strong = 2
	}
}
