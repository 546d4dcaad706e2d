/*
 * Reshapes cell text for single-line layout: flattening line breaks into spaces, removing them,
 * capping length at 1024 characters, turning leading spaces of each line into no-break spaces, and
 * dropping zero-width characters.
 */
using System;
using System.Text;

namespace CYMENEX.SyvoRia.Layout.Engine {
	public static class SingleLineTextHelper {
		public const int MaxCharactersInSingleLineText = 1024;
		public static string GetSingleLine(string text) {
			// With "\r" listed first, "\r\n" splits into an empty piece between them, which the
			// empty check skips, so "a\r\nb" becomes "a b".
			string[] lines = text.Split(new string[] { "\r", "\n", "\r\n" }, StringSplitOptions.None);
			if (lines.Length > 1) {
				StringBuilder sb = new StringBuilder();
				bool appendSpace = false;
				foreach (string line in lines) {
					if (!string.IsNullOrEmpty(line)) {
						if (appendSpace)
							sb.Append(" ");
						sb.Append(line);
						// No space follows a line already ending in one, so "a \nb" gives "a b".
						appendSpace = !line.EndsWith(" ");
					}
				}
				text = sb.ToString();
			}
			return GetText(text);
		}
		public static string RemoveEOLSymbols(string text) {
			// Pieces are joined with no separator; with one or no non-empty piece the input
			// returns unchanged, so "a\n" stays "a\n".
			string[] lines = text.Split(new string[] { "\r", "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			if (lines.Length > 1) {
				StringBuilder sb = new StringBuilder();
				foreach (string line in lines) {
					sb.Append(line);
				}
				return sb.ToString();
			}
			else return text;
		}
		public static string GetText(string text) {
			return text.Length > MaxCharactersInSingleLineText ? text.Substring(0, MaxCharactersInSingleLineText) : text;
		}
		public static string ReplaceLeadingSpaces(string text) {
			if (string.IsNullOrEmpty(text))
				return text;
			StringBuilder sb = new StringBuilder();
			// Starts true so spaces at the very start become U+00A0; CR or LF resets it for the
			// next line.
			bool isWhiteSpaceCharacter = true;
			foreach (char ch in text) {
				if (ch == ' ') {
					sb.Append(isWhiteSpaceCharacter ? '\u00A0' : ch);
				} else {
					sb.Append(ch);
					if (ch == '\n' || ch == '\r')
						isWhiteSpaceCharacter = true;
					else
						isWhiteSpaceCharacter = false;
				}
			}
			return sb.ToString();
		}
		public static string SuppressZeroWidthCharacters(string text) {
			if (string.IsNullOrEmpty(text))
				return text;
			StringBuilder sb = new StringBuilder();
			bool cursiveScriptFound = false;
			foreach (char ch in text) {
				// U+200B to U+200D are dropped only until a character at or above 0x0600 appears;
				// after that they are kept.
				if (!cursiveScriptFound && ch >= 0x200B && ch <= 0x200D)
				{
					continue;
				}
				sb.Append(ch);
				cursiveScriptFound |= ch >= 0x0600;
			}
			return sb.ToString();
		}
	}
}
