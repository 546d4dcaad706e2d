/*
 * Finds a pattern in a piece table between two log positions using a Boyer-Moore style search,
 * scanning either forward or backward. Each loop compares the pattern right to left against a
 * buffered character iterator. It then moves the buffer by the largest of three shifts:
 * bad-character, good-suffix, or one from the previous partial match. The backward searcher
 * reverses its pattern so the same loop works on text read in reverse.
 */
using System;
using System.Linq;
using System.Text;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Model {
    #region BMTextSearchForward
    public class BMTextSearchForward : BMTextSearchBase {
		public BMTextSearchForward(PieceTable pieceTable, string pattern, bool caseSensitive) :
			base(pieceTable, pattern, caseSensitive) {
		}
		public override DocumentModelPosition Search(DocumentLogPosition start, DocumentLogPosition end) {
			DocumentModelPosition position = PositionConverter.ToDocumentModelPosition(this.PieceTable, start);
			BufferedDocumentCharacterIterator iterator = new BufferedDocumentCharacterIteratorForward(position);
			int patternLength = Pattern.Length;
			int r = patternLength;
			int matchCount = 0;
			while (iterator.CurrentPosition.LogPosition < end) {
				iterator.AppendBuffer(patternLength);
				int k = patternLength - 1;
				// Stops once the buffer cannot hold a full pattern length of characters.
				if (!iterator.IsCharacterExist(k))
					break;
				// Matching is case-insensitive when CaseSensitive is false. When the last shift
				// kept matchCount characters known to match, k jumps over them on reaching index
				// patternLength-1-r.
				while (k >= 0 && iterator.Compare(k, Pattern[k], !this.CaseSensitive)) {
					k--;
					if (matchCount != 0 && k == patternLength - 1 - r)
						k -= matchCount;
				}
				if (k < 0) {
					// A full match only counts if it ends at or before end.
					if (iterator.GetPosition(Pattern.Length, false).LogPosition <= end)
						return iterator.StartPosition;
					else
						return null;
				}
				int matchSuffixLength = patternLength - 1 - k;
				int shiftResultMatch = matchCount - matchSuffixLength;
				// For example, with patternLength 5, k 2 and a table value of 4, this is 4-5+1+2 =
				// 3.
				int shiftResultBadChar = GetBadCharacterShiftTableValue(iterator[k]) - patternLength + 1 + k;
				r = Math.Max(shiftResultMatch, shiftResultBadChar);
				r = Math.Max(r, GetGoodSuffixShiftTableValue(k));
				// When the good-suffix shift wins, the matched suffix that stays aligned is
				// remembered. For example, with length 5, r 3 and a suffix of 2, matchCount
				// becomes min(2, 2) = 2.
				if (r == GetGoodSuffixShiftTableValue(k))
					matchCount = Math.Min(patternLength - r, matchSuffixLength);
				else {
					// If the bad-character shift won, the buffer moves past at least the
					// remembered matches plus one.
					if (shiftResultMatch < shiftResultBadChar)
						r = Math.Max(r, matchCount + 1);
					matchCount = 0;
				}
				iterator.ShiftBuffer(r);
			}
			return null;
		}
	}
    #endregion
    #region BMTextSearchBackward
    public class BMTextSearchBackward : BMTextSearchBase {
		public BMTextSearchBackward(PieceTable pieceTable, string pattern, bool caseSensitive) :
			base(pieceTable, pattern, caseSensitive) {
		}
		/// <summary>
		/// Reversed, because the backward iterator presents text from end toward start.
		/// </summary>
		protected override string CalculateWorkPattern() {
			string result = base.CalculateWorkPattern();
			StringBuilder builder = new StringBuilder();
			for (int i = result.Length - 1; i >= 0; i--)
				builder.Append(result[i]);
			return builder.ToString();
		}
		public override DocumentModelPosition Search(DocumentLogPosition start, DocumentLogPosition end) {
			DocumentModelPosition position = PositionConverter.ToDocumentModelPosition(this.PieceTable, end);
			BufferedDocumentCharacterIterator iterator = new BufferedDocumentCharacterIteratorBackward(position);
			int patternLength = Pattern.Length;
			int r = patternLength;
			int matchCount = 0;
			while (iterator.CurrentPosition.LogPosition > start) {
				iterator.AppendBuffer(patternLength);
				int k = patternLength - 1;
				if (!iterator.IsCharacterExist(k))
					break;
				while (k >= 0 && iterator.Compare(k, Pattern[k], !this.CaseSensitive)) {
					k--;
					if (matchCount != 0 && k == patternLength - 1 - r)
						k -= matchCount;
				}
				if (k < 0) {
					DocumentModelPosition position_1 = iterator.GetPosition(patternLength, false);
					// A match whose position falls before start lies outside the range.
					if (position_1.LogPosition >= start)
						return position_1;
					else
						return null;
				}
				int matchSuffixLength = patternLength - 1 - k;
				int shiftResultMatch = matchCount - matchSuffixLength;
				int shiftResultBadChar = GetBadCharacterShiftTableValue(iterator[k]) - patternLength + 1 + k;
				r = Math.Max(shiftResultMatch, shiftResultBadChar);
				r = Math.Max(r, GetGoodSuffixShiftTableValue(k));
				if (r == GetGoodSuffixShiftTableValue(k))
					matchCount = Math.Min(patternLength - r, matchSuffixLength);
				else {
					if (shiftResultMatch < shiftResultBadChar)
						r = Math.Max(r, matchCount + 1);
					matchCount = 0;
				}
				iterator.ShiftBuffer(r);
			}
			return null;
		}
	}
	#endregion
}
