namespace CYMENEX.Utils.Drawing {
	using CYMENEX.Utils.Html.Base;
	// https://en.wikipedia.org/wiki/UTF-16
	class UtfHelper {
		public static void MeasureUnicodeSequence(string text, int start, int len, int seqStartIdx, int seqX, int seqW, ref UtfElementType utfTypePrev, IDxHtmlTextAnalyzer textAnalyzer, DxHtmlCharInfo[] chars) {
			// The entire sequence has the same width. We distribute this width among code points. Zero-width code points have 0 width, other code points - sequence width.
			for(int i = start; i < start + len; i++) {
				bool isLowSurrogate;
				bool isSurrogateComponent = UtfHelper.GetIsSurrogate(text, i, out isLowSurrogate);
				bool isInnerComponentOfSurrogate = isSurrogateComponent && !isLowSurrogate;	// 'a' component of a surrogate pair ('AB') 
				bool incompleteSqTriple = false;
				int indexInSequence = i - seqStartIdx;
				UtfElementType curType = UtfElementType.Other;
				if(isSurrogateComponent) {
					// we consider only full sequence triples here: incomplete or broken entities will be rendered as is, w/o connection handling 
					if(isLowSurrogate && i > 0 && chars[i - 1].IsInSequence)
						curType = IsEmojiModifier(text, i) ? UtfElementType.EmojiModifier : UtfElementType.SurrogatePair;
					else
						incompleteSqTriple = true;
				}
				else
					curType = GetCodePointType(text[i]);
				DxHtmlCharInfo ci = null;
				if(!isInnerComponentOfSurrogate && UnicodeElementIsHidden(utfTypePrev, curType)) {
					ci = new DxHtmlCharInfo(0, seqX);   // hidden cps have 0 glyph width
					// A following surrogate pair or modifier also zeroes the previous char, so a
					// joined glyph keeps width only on its first visible code point.
					if(ShouldHidePrevCodePoint(curType)) {
						// The replacement keeps the previous char's index and length in the
						// sequence and changes only its width.
						DxHtmlCharInfo prev = chars[i - 1];
						DxHtmlCharInfo ci2 = new DxHtmlCharInfo(0, prev.X);
						ci2.SetIndexInSequence(prev.IndexInSequence);
						ci2.SetSequenceLength(prev.SequenceLength);
						chars[i - 1] = ci2;
					}
				}
				else
					ci = new DxHtmlCharInfo(isLowSurrogate ? 0 : seqW, seqX);
				ci.SetIndexInSequence(indexInSequence);
				chars[i] = ci;
				bool isFirst = i == start;
				bool isLast = i == start + len - 1;
				if(textAnalyzer != null)
					textAnalyzer.Analyze(text[i], i, isFirst, isLast);
				// Incomplete surrogates leave the previous type unchanged, so a broken pair does
				// not affect joining decisions for the next code point.
				if(!incompleteSqTriple)
					utfTypePrev = curType;
			}
		}
		static bool ShouldHidePrevCodePoint(UtfElementType type) {
			return type == UtfElementType.SurrogatePair || type == UtfElementType.EmojiModifier;
		}
		static bool UnicodeElementIsHidden(UtfElementType prevType, UtfElementType type) {
			// https://www.unicode.org/emoji/charts/full-emoji-list.html
			switch(prevType) {
				case UtfElementType.SurrogatePair: return type == UtfElementType.ZeroWidthJoiner || type == UtfElementType.VariationSelector || type == UtfElementType.EmojiModifier;
				case UtfElementType.ZeroWidthJoiner: return type == UtfElementType.SurrogatePair;
				case UtfElementType.EmojiModifier: return type == UtfElementType.ZeroWidthJoiner;
				case UtfElementType.VariationSelector: return type == UtfElementType.ZeroWidthJoiner;	
				case UtfElementType.Other: return type == UtfElementType.VariationSelector;
			}
			return false;
		}
		// https://unicode-table.com/en/#fe0f
		// https://unicode-table.com/en/#200d
		// https://unicode-table.com/en/#1F3FB - 1F3FF (surrogates: D83C DFFB - D83C DFFF) 
		static UtfElementType GetCodePointType(char ch) {
			if(ch >= 0xfe00 && ch <= 0xfe0f)
				return UtfElementType.VariationSelector;
			if(ch == 0x200d)
				return UtfElementType.ZeroWidthJoiner;
			return UtfElementType.Other; // I don't want to resort to unicode char classification, so all others are considered base
		}
		static bool IsEmojiModifier(string text, int i) {
			// The names run opposite to Unicode terms: "low" is the first char of the pair, "high"
			// the second.
			char low = text[i - 1], high = text[i];
			if(low == 0xD83C && high >= 0xDFFB && high <= 0xDFFF)	// mod components
				return true;
			return false;
		}
		public static bool GetIsSurrogate(string text, int index, out bool isLow) {
			isLow = char.IsLowSurrogate(text, index);
			// This is true for either half of a pair: the first via IsSurrogatePair, the second
			// via IsLowSurrogate.
			return char.IsSurrogatePair(text, index) | isLow; //analog of high | low surrogate
		}
		/// <summary>
		/// Must run after the sequence is fully measured; len is written to every char in the
		/// range.
		/// </summary>
		public static void SetSequenceLengths(DxHtmlCharInfo[] chars, int start, int len) {
			for(int i = start; i < start + len; i++) {
				chars[i].SetSequenceLength(len);
			}
		}
	}
}
