/*
 * Classifies a character as a paired bracket: None, Close or Open, stored in one byte.
 */
namespace CYMENEX.IxriVik.Unicode {
	public enum BidiPairedBracketType : byte {
		None,
		Close,
		Open
	}
}
