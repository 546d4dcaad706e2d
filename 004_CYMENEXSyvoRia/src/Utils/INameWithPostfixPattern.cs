/*
 * Declares a name pattern with a format string and parsing of a name's number part for a given
 * prefix.
 */
namespace CYMENEX.SyvoRia.Utils {
	public interface INameWithPostfixPattern {
		string Format { get; }
		bool TryParseNumberPart(string prefix, string itemName, out int parsedNum);
	}
}
