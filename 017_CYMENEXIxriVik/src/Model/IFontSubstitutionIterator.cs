/*
 * Declares character iteration with code points, offset and surrogate-pair detection.
 */
namespace CYMENEX.IxriVik.Model {
	public interface IFontSubstitutionIterator {
		int Offset { get; }
		bool IsSurrogatePair { get; }
		bool MoveNext();
		char GetCurrentChar();
		int GetCurrentCodePoint();
	}
}
