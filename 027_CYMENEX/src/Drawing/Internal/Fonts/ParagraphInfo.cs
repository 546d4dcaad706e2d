/*
 * Splits text into paragraphs at CR, LF, CRLF and U+2029, recording each paragraph's start, length
 * and separator length in the source string. GetText returns the paragraph text, optionally with
 * '&' hotkey prefixes stripped; that stripping records the removed positions.
 * GetActualCharactersCount then uses those positions to map a character count in the returned text
 * back to a source-string index.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CYMENEX.Drawing.Internal.Fonts {
    class ParagraphInfo {
        readonly int startPosition;
        readonly int length;
        readonly int endStringRunLength;
        readonly string sourceString;
        List<int> removedCharacters;
        public static IList<ParagraphInfo> SplitByParagraphs(string text) {
            List<ParagraphInfo> results = new List<ParagraphInfo>(1);
            int prevParagraphEnd = 0;
            int paragraphSeparatorLength = 0;
            for(int i = 0; i < text.Length; i++) {
                switch(text[i]) {
                    case '\r':
                        if(i < text.Length - 1 && text[i + 1] == '\n') {
                            i++;
                            paragraphSeparatorLength++;
                        }
                        // A CR followed by LF is consumed as one two-character separator, with i
                        // moved onto the LF.
                        goto case '\u2029';
                    case '\u2029':
                    case '\n':
                        // For "ab\r\ncd" at i=3 this adds start 0, length 3-0+1-1-1=2 and
                        // separator length 2; prevParagraphEnd becomes 4.
                        results.Add(new ParagraphInfo(prevParagraphEnd, i - prevParagraphEnd + 1 - paragraphSeparatorLength - 1, paragraphSeparatorLength + 1, text));
                        paragraphSeparatorLength = 0;
                        prevParagraphEnd = i + 1;
                        break;
                    default:
                        break;
                }
            }
            // The last paragraph is added only when text follows the final separator, so an empty
            // string gives an empty list. Here paragraphSeparatorLength is always 0, since each
            // add resets it.
            if(prevParagraphEnd < text.Length)
                results.Add(new ParagraphInfo(prevParagraphEnd, text.Length - prevParagraphEnd, paragraphSeparatorLength, text));
            return results;
        }
        public ParagraphInfo(int startPosition, int length, int endStringRunLength, string sourceString) {
            this.startPosition = startPosition;
            this.length = length;
            this.endStringRunLength = endStringRunLength;
            this.sourceString = sourceString;
        }
        public string GetText(bool removeHotkeyPrefixes) {
            string sourceSubstring = sourceString.Substring(startPosition, length);
            return removeHotkeyPrefixes ? RemoveHotkeyPrefixes(sourceSubstring) : sourceSubstring;
        }

        /// <summary>
        /// Each removed index below the running count bumps the count by one. For "&amp;File" with
        /// removed [0], a count of 2 becomes 3. A count that reaches the full paragraph length also
        /// takes in the separator. Removed positions exist only after GetText(true).
        /// </summary>
        public int GetActualCharactersCount(int paragraphsCharactersCount) {
            if(removedCharacters != null) {
                foreach(int removedCharacter in removedCharacters) {
                    if(removedCharacter >= paragraphsCharactersCount)
                        break;
                    paragraphsCharactersCount++;
                }
            }
            if(paragraphsCharactersCount == length)
                return paragraphsCharactersCount + startPosition + endStringRunLength;
            return paragraphsCharactersCount + startPosition;
        }
        string RemoveHotkeyPrefixes(string text) {
            bool isHotkey = false;
            StringBuilder result = new StringBuilder(text.Length);
            removedCharacters = new List<int>();
            for(int i = 0; i < text.Length; i++) {
                char ch = text[i];
                // In "&&" the first '&' is dropped and the second is kept as a literal, because
                // isHotkey is still set.
                if(ch == '&' && !isHotkey) {
                    isHotkey = true;
                    removedCharacters.Add(i);
                }
                else {
                    result.Append(ch);
                    isHotkey = false;
                }
            }
            return result.ToString();
        }
    }
}
