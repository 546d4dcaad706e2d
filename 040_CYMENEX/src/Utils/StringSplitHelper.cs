/*
 * Splits text into an ordered list of pieces, each tagged as a separator or not and carrying its
 * start and exclusive end positions. Every overload funnels into Split(text, IEnumerable
 * separators, keywords, filterSeparators), which runs SplitCore, and all output goes through
 * AddSplitInfo, which can drop separator pieces. SplitCore walks the text once, buffering ordinary
 * characters and flushing the buffer whenever a separator or keyword begins. Environment.NewLine
 * always acts as a separator in that scan. SplitSimple keeps only the non-separator pieces,
 * trimming leading whitespace from any piece that follows a separator.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;

namespace CYMENEX.Utils {
	/// <summary>
	/// EndPos is exclusive: for "a, b" split on ",", the comma piece has StartPos 1 and EndPos 2.
	/// </summary>
	public class StringSplitInfo {
		public StringSplitInfo(string text, bool isSplitter, int startPos, int endPos) {
			Text = text;
			this.IsSplitter = isSplitter;
			this.startPos = startPos;
			this.endPos = endPos;
		}
		/// <summary>
		/// Text is compared ordinally, and all four values must match.
		/// </summary>
		protected internal bool Check(bool isSplitter, string text, int startPos, int endPos) {
			if(!string.Equals(Text, text, StringComparison.Ordinal)) return false;
			return IsSplitter == isSplitter && StartPos == startPos && EndPos == endPos;
		}
		public override string ToString() {
			return string.Format("Text = {0} IsSplitter = {1}, Range = {2} - {3}", Text, IsSplitter.ToString(), StartPos.ToString(), EndPos.ToString());
		}
		public string Text { get; private set; }
		public bool IsSplitter { get; private set; }
		int startPos;
		public int StartPos { get { return startPos; } }
		int endPos;
		public int EndPos { get { return endPos; } }
	}
	public class StringSplitHelper {
		public static List<StringSplitInfo> Split(string text, StringCollection separators) {
			return Split(text, separators, null, false);
		}
		public static List<StringSplitInfo> Split(string text, IEnumerable<string> separators) {
			return Split(text, separators, null, false);
		}
		public static List<string> SplitSimple(string text, char separator) {
			StringCollection separators = new StringCollection();
			separators.Add(separator.ToString());
			return SplitSimple(text, separators);
		}
		public static List<string> SplitSimple(string text, StringCollection separators) {
			List<string> res = new List<string>();
			List<StringSplitInfo> splits = Split(text, separators);
			for (int i = 0; i < splits.Count; i++) {
				StringSplitInfo sInfo = splits[i];
				if (sInfo.IsSplitter) continue;
				string newText;
				// Example: "a, b" on "," gives "a", "," and " b"; the last piece follows a
				// separator, so the result is "a" and "b".
				if (i > 0 && splits[i - 1].IsSplitter)
					newText = sInfo.Text.TrimStart();
				else newText = sInfo.Text;
				res.Add(newText);
			}
			return res;
		}
		public static List<StringSplitInfo> Split(string text, StringCollection separators, IEnumerable<string> keywords, bool filterSeparators) {
			List<string> list = new List<string>(separators.Count);
			foreach(string separtor in separators)
				list.Add(separtor);
			return Split(text, list, keywords, filterSeparators);
		}
		public static List<StringSplitInfo> Split(string text, IEnumerable<string> separators, IEnumerable<string> keywords) {
			return Split(text, separators, keywords, false);
		}
		public static List<StringSplitInfo> Split(string text, IEnumerable<string> separators, IEnumerable<string> keywords, bool filterSeparators) {
			// A null text or separator list yields null rather than an empty list; empty text
			// yields an empty list.
			if(text == null || separators == null) return null;
			List<StringSplitInfo> res = new List<StringSplitInfo>();
			SplitCore(text, separators, res, keywords, filterSeparators);
			return res;
		}
		static void SplitCore(string text, IEnumerable<string> separators, List<StringSplitInfo> res, IEnumerable<string> keywords, bool filterSeparators) {
			List<string> seps = GetSeps(separators);
			int i;
			int curPos = 0, newPos;
			StringBuilder sb = new StringBuilder();
			for(i = 0 ; i < text.Length ; i++) {
				// The first-character test is a cheap filter before the full match. The separator
				// list used here includes Environment.NewLine.
				if(IsMayBeSeparator(text[i], seps) && CheckWholeSep(text, i, seps, out newPos)) {
					if(sb.Length > 0) {
						int fooPos = 0;
						// The pending text is flagged as a splitter only if a separator from the
						// caller's own list, without NewLine, starts at its first position.
						bool preservedIsTokenSep = CheckWholeSep(text, curPos, separators, out fooPos);
						AddSplitInfo(res, sb.ToString(), preservedIsTokenSep, curPos, i, filterSeparators);
					}
					// newPos is the index of the separator's last character, hence the +1 for both
					// the length and the exclusive end.
					AddSplitInfo(res, text.Substring(i, newPos - i + 1), true, i, newPos + 1, filterSeparators);
					i = newPos;
					sb.Clear();
					curPos = newPos + 1;
				}
				else {
					// If the buffer already equals a keyword exactly, it is emitted as its own
					// piece before the current character is considered.
					if(IsKeyword(sb, keywords)) {
						AddSplitInfo(res, sb.ToString(), false, curPos, i, filterSeparators);
						sb.Clear();
						curPos = i;
					}
					// A keyword starting at i is emitted as a non-separator piece after any
					// pending text is flushed, and scanning resumes after it.
					if(CheckWholeKeyword(text, i, keywords, out newPos)) {
						if(sb.Length > 0)
							AddSplitInfo(res, sb.ToString(), false, curPos, i, filterSeparators);
						AddSplitInfo(res, text.Substring(i, newPos - i + 1), false, i, newPos + 1, filterSeparators);
						sb.Clear();
						i = newPos;
						curPos = newPos + 1;
					}
					else if(i < text.Length)
						sb.Append(text[i]);
				}
			}
			if(sb.Length > 0) {
				// Any remaining text is flagged as a splitter only if a caller separator matches
				// from its last character.
				bool preservedIsTokenSep = CheckWholeSep(text, i - 1, separators, out newPos);
				AddSplitInfo(res, sb.ToString(), preservedIsTokenSep, curPos, curPos + sb.Length, filterSeparators);
			}
		}
		static void AddSplitInfo(List<StringSplitInfo> res, string text, bool isSep, int startPos, int endPos, bool filterSeps) {
			// With filterSeparators set, separator pieces are dropped, so the result holds only
			// text and keyword pieces.
			if(isSep & filterSeps) return;
			res.Add(new StringSplitInfo(text, isSep, startPos, endPos));
		}
		static bool IsKeyword(StringBuilder builder, IEnumerable<string> keywords) {
			if(keywords == null) return false;
			return keywords.Contains(builder.ToString(), StringComparer.Ordinal);
		}
		static List<string> GetSeps(IEnumerable<string> separators) {
			// Copies the caller's separators and appends Environment.NewLine, so the caller's
			// collection is not changed.
			return new List<string>(separators) { Environment.NewLine };
		}
		static bool IsMayBeSeparator(char ch, IEnumerable<string> separators) {
			foreach(string sep in separators) {
				if(sep.Length > 0 && sep[0] == ch) return true;
			}
			return false;
		}
		static bool CheckWholeSep(string text, int pos, IEnumerable<string> separators, out int newPos) {
			return CheckFollowToken(text, pos, separators, out newPos);
		}
		static bool CheckWholeKeyword(string text, int pos, IEnumerable<string> keywords, out int newPos) {
			newPos = -1;
			return CheckFollowToken(text, pos, keywords, out newPos);
		}
		/// <summary>
		/// Grows a candidate from pos up to the longest key's length and returns the first key it
		/// equals, so the shortest match wins: with keys "-" and "-&gt;", the text "-&gt;" matches
		/// "-". newPos is the inclusive index of the match's last character, or -1 when nothing
		/// matches.
		/// </summary>
		static bool CheckFollowToken(string text, int pos, IEnumerable<string> keys, out int newPos) {
			newPos = -1;
			if(keys == null || !keys.Any()) return false;
			int maxSepLength = keys.Max(sep => sep.Length);
			StringBuilder result = new StringBuilder();
			for(int i = pos ; i < text.Length ; i++) {
				result.Append(text[i]);
				if(result.Length > maxSepLength) break;
				if(keys.Contains(result.ToString(), StringComparer.Ordinal)) {
					newPos = i;
					return true;
				}
			}
			return false;
		}
	}
}
