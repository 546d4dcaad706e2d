/*
 * Converts strings to and from the _xHHHH_ escape form. EncodeString writes control characters
 * from the escape set and unpaired surrogates as _x, four upper-case hex digits and _. It prefixes
 * text that already looks like an escape with _x005F so that it survives decoding. DecodeString
 * reverses both steps. Null or empty input yields an empty string in both directions, and the
 * escape set is built on first use.
 */
namespace CYMENEX.SyvoRia.Utils {
	using System;
	using System.Collections.Generic;
	using System.Text;

	internal static class EscapedStringHelper {
		const int EscapedSymbolLength = 7; // "_x0000_"
		const string ReadAsIsSymbol = "_x005F";
		static HashSet<char> symbolsToEscape; // https://msdn.microsoft.com/en-us/library/office/ff529553(v=office.14).aspx
		public static string DecodeString(string value) {
			if (string.IsNullOrEmpty(value))
				return string.Empty;
			return DecodeStringCore(value);
		}
		/// <summary>
		/// Scans left to right and turns each _xHHHH_ into the single char with that code, so
		/// "_x00E9_" becomes the char U+00E9. Everything else is copied as is.
		/// </summary>
		static string DecodeStringCore(string value) {
			StringBuilder sb = new StringBuilder();
			int index = 0;
			int length = value.Length;
			while (index < length) {
				bool needAppend = false;
				char currentSymbol = value[index];
				// Seven chars must remain from index; a shorter tail is copied literally. This
				// bound also covers the six-char check in IsReadAsIsSymbol.
				if (currentSymbol == '_' && index + EscapedSymbolLength <= length) {
					// The prefix is dropped and a following escape is copied without decoding:
					// "_x005F_x0001_" becomes "_x0001_". If no escape follows, only the prefix is
					// removed, so "_x005Fabc" becomes "abc".
					if (IsReadAsIsSymbol(value, index)) {
						index += ReadAsIsSymbol.Length;
						if (IsEscapedSymbol(value, index)) {
							sb.Append(value.Substring(index, EscapedSymbolLength));
							index += EscapedSymbolLength;
						}
						needAppend = true;
					}
					else if (IsEscapedSymbol(value, index)) {
						// Combines the four hex digits by place value, from 0x1000 down to 1.
						int encodedNumber = HexCharToInt(value[index + 2]) * 0x1000 +  HexCharToInt(value[index + 3]) * 0x100 + HexCharToInt(value[index + 4]) * 0x10 + HexCharToInt(value[index + 5]);
						sb.Append((char) encodedNumber);
						index += EscapedSymbolLength;
						needAppend = true;
					}
				}
				if (!needAppend) {
					sb.Append(currentSymbol);
					index++;
				}
			}
			return sb.ToString();
		}
		public static string EncodeString(string value) {
			if (string.IsNullOrEmpty(value))
				return string.Empty;
			return EncodeStringCore(value);
		}
		static string EncodeStringCore(string value) {
			StringBuilder sb = new StringBuilder();
			int length = value.Length;
			int index = 0;
			bool lastSurrogate = false;
			while (index < length) {
				// Text that already has the escape shape gets the prefix, so DecodeString gives it
				// back unchanged.
				if ((index + EscapedSymbolLength <= length) && IsEscapedSymbol(value, index)) {
					sb.Append(ReadAsIsSymbol);
					sb.Append(value.Substring(index, EscapedSymbolLength));
					index = index += EscapedSymbolLength;
				}
				else {
					char currentSymbol = value[index];
					if (SymbolsToEscape.Contains(currentSymbol)) {
						sb.Append($"_x{(ushort) currentSymbol:X4}_");
					}
					else if (char.IsHighSurrogate(currentSymbol)) {
						// A high surrogate is kept only when the next char is a low surrogate and
						// no pair is open. GetChar returns '\0' past the end, so a trailing high
						// surrogate is escaped.
						if (!lastSurrogate && char.IsLowSurrogate(GetChar(value, index + 1))) {
							sb.Append(currentSymbol);
							lastSurrogate = true;
						}
						else {
							sb.Append($"_x{(ushort) currentSymbol:X4}_");
							lastSurrogate = false;
						}
					}
					else if (char.IsLowSurrogate(currentSymbol)) {
						// A low surrogate is kept only directly after a kept high surrogate; a
						// lone one is escaped.
						if (lastSurrogate) {
							sb.Append(currentSymbol);
							lastSurrogate = false;
						}
						else
							sb.Append($"_x{(ushort) currentSymbol:X4}_");
					}
					else
						sb.Append(currentSymbol);
					index++;
				}
			}
			return sb.ToString();
		}
		static char GetChar(string text, int pos) {
			if (pos < 0 || pos >= text.Length)
				return '\0';
			return text[pos];
		}
		static HashSet<char> SymbolsToEscape { get { return symbolsToEscape ?? (symbolsToEscape = GenerateSymbolsToEscape()); } }
		static HashSet<char> GenerateSymbolsToEscape() {
			// Every code from 0x0001 to 0x001F except 0x0009; 0x0000 and 0x0009 are written as is.
			return new HashSet<char> {
				'\x0001',
				'\x0002',
				'\x0003',
				'\x0004',
				'\x0005',
				'\x0006',
				'\x0007',
				'\x0008',
				'\x000A', // new line
				'\x000B',
				'\x000C',
				'\x000D',
				'\x000E',
				'\x000F',
				'\x0010',
				'\x0011',
				'\x0012',
				'\x0013',
				'\x0014',
				'\x0015',
				'\x0016',
				'\x0017',
				'\x0018',
				'\x0019',
				'\x001A',
				'\x001B',
				'\x001C',
				'\x001D',
				'\x001E',
				'\x001F'
			};
		}
		static bool IsReadAsIsSymbol(string source, int index) {
			return source[index] == '_' &&
				source[index + 1] == 'x' &&
				source[index + 2] == '0' &&
				source[index + 3] == '0' &&
				source[index + 4] == '5' &&
				source[index + 5] == 'F';
		}
		/// <summary>
		/// Checks its own bounds, unlike IsReadAsIsSymbol, which relies on its caller's length
		/// check.
		/// </summary>
		static bool IsEscapedSymbol(string source, int index) {
			return index + EscapedSymbolLength <= source.Length &&
				source[index] == '_' &&
				source[index + 1] == 'x' &&
				IsHexNumbers(source, index + 2, 4) &&
				source[index + 6] == '_';
		}
		static bool IsHexNumbers(string source, int index, int count) {
			for (int i = 0; i < count; i++)
				if (!IsHexNumber(source[index + i]))
					return false;
			return true;
		}
		static bool IsHexNumber(char c) {
			return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
		}
		/// <summary>
		/// Assumes IsHexNumber already passed; 'c' and 'C' both give 12.
		/// </summary>
		static int HexCharToInt(char c) {
			return (c <= '9') ? (c - (int) '0') : (((c <= 'F') ? (c - (int) 'A') : (c - (int) 'a')) + 10);
		}
	}
}
