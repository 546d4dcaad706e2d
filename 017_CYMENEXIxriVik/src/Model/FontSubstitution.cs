/*
 * Walks a string one code point at a time, forward or backward, treating a valid high/low
 * surrogate pair as one step, and maps each step to a font slot for a text run.
 * FontSlotSubstitutionStrategy asks the iterator whether the current position is a pair. Single
 * chars go to FontSlotCalculator, which looks the char up in a sorted table of Unicode range upper
 * bounds built once by its static constructor. Pairs are classified by code point range instead.
 * The strategy then remaps the slot through actualSlots, which folds Ascii and HighAnsi together
 * when the run uses one font name for both. The calculator keeps the last range it found in static
 * fields shared by all callers.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace CYMENEX.IxriVik.Model {
	#region SplitPosition<T>
	/// <summary>
	/// Holds a start offset in the text and the property value that begins at that offset.
	/// </summary>
	public class SplitPosition<T> {
		#region Properties
		public int From { get; set; }
		public T PropertyValue { get; set; }
		#endregion
	}
	#endregion
	/// <summary>
	/// The constructor stores the text and its length before calling Reset, because the backward
	/// Reset reads TextLength. Reset leaves Offset one step outside the text, so MoveNext must be
	/// called before the first read.
	/// </summary>
	public abstract class FontSubstitutionIteratorBase : IFontSubstitutionIterator {
		protected abstract void Reset();
		protected FontSubstitutionIteratorBase(string text) {
			Text = text;
			TextLength = text.Length;
			Reset();
		}
		#region Properties
		/// <summary>
		/// For a surrogate pair, the forward iterator points at the high surrogate and the backward
		/// iterator at the low surrogate.
		/// </summary>
		public int Offset { get; protected set; }
		protected string Text { get; set; }
		protected int TextLength { get; private set; }
		/// <summary>
		/// Set by CheckIsSurrogate after each successful MoveNext. The next MoveNext reads it to
		/// step two chars past a pair.
		/// </summary>
		public bool IsSurrogatePair { get; protected set; }
		#endregion
		/// <summary>
		/// For a pair this is only one half, so CalculateFontSlotCore uses it only when
		/// IsSurrogatePair is false.
		/// </summary>
		public char GetCurrentChar() {
			return Text[Offset];
		}
		public abstract int GetCurrentCodePoint();
		public abstract bool MoveNext();
		protected abstract void CheckIsSurrogate();
	}
	public class ForwardFontSubstitutionIterator : FontSubstitutionIteratorBase {
		public ForwardFontSubstitutionIterator(string text)
			: base(text) {
		}
		protected override void Reset() {
			// The first MoveNext then lands on index 0, advancing by one because IsSurrogatePair
			// starts false.
			Offset = -1;
		}
		public override int GetCurrentCodePoint() {
			// Valid only when IsSurrogatePair is true, with the high surrogate at Offset and the
			// low surrogate at Offset + 1.
			return char.ConvertToUtf32(Text[Offset], Text[Offset + 1]);
		}
		/// <summary>
		/// Example: "a", a pair, then "b" (length 4) visits offset 0, then 1 (a pair), then 3, and
		/// the next call reaches 4 and returns false.
		/// </summary>
		public override bool MoveNext() {
			if (IsSurrogatePair)
				Offset += 2;
			else
				Offset++;
			if (Offset >= TextLength)
				return false;
			CheckIsSurrogate();
			return true;
		}
		protected override void CheckIsSurrogate() {
			// A high surrogate at the last index has no partner, so it counts as a lone char. The
			// length check also keeps Offset + 1 in range.
			if (!char.IsHighSurrogate(Text[Offset]) || Offset == TextLength - 1) {
				IsSurrogatePair = false;
				return;
			}
			if (!char.IsLowSurrogate(Text[Offset + 1])) {
				IsSurrogatePair = false;
				return;
			}
			IsSurrogatePair = true;
		}
	}
	public class BackwardFontSubstitutionIterator : FontSubstitutionIteratorBase {
		public BackwardFontSubstitutionIterator(string text)
			: base(text) {
		}
		protected override void Reset() {
			// The first MoveNext lands on the last char.
			Offset = TextLength;
		}
		public override int GetCurrentCodePoint() {
			// Offset sits on the low surrogate, so the high one is at Offset - 1.
			return char.ConvertToUtf32(Text[Offset-1], Text[Offset]);
		}
		/// <summary>
		/// Example: "a", a pair, then "b" (length 4) visits offset 3, then 2 (a pair whose high
		/// half is at 1), then 0, and the next call reaches -1 and returns false.
		/// </summary>
		public override bool MoveNext() {
			if (IsSurrogatePair)
				Offset -= 2;
			else
				Offset--;
			if (Offset < 0)
				return false;
			CheckIsSurrogate();
			return true;
		}
		protected override void CheckIsSurrogate() {
			// The Offset == 0 check keeps Offset - 1 in range, so a low surrogate at index 0
			// counts as a lone char.
			if (!char.IsLowSurrogate(Text[Offset]) || Offset == 0) {
				IsSurrogatePair = false;
				return;
			}
			if (!char.IsHighSurrogate(Text[Offset - 1])) {
				IsSurrogatePair = false;
				return;
			}
			IsSurrogatePair = true;
		}
	}
	/// <summary>
	/// Contract for a per-character run property: the initial value, whether to compute a new value
	/// at the iterator's position, the value itself, and how two values compare.
	/// </summary>
	public abstract class FontSubstitutionStrategy<T> {
		protected FontSubstitutionStrategy() {
		}
		public abstract bool ShouldSubstitutePropertyValue(TextRunBase run, IFontSubstitutionIterator iterator);
		public abstract T CalculateSubstitutedPropertyValue(TextRunBase run, IFontSubstitutionIterator iterator);
		public abstract bool IsValid();
		public abstract bool IsEqual(T value, T other);
		public abstract T GetInitialPropertyValue(TextRunBase run);
	}
	public static class FontSlotCalculator {
		const FontSlot fallbackFontSlot = FontSlot.Ascii;
		/// <summary>
		/// Sorted inclusive upper bounds of consecutive ranges. Entry i covers from entry i-1 plus
		/// one (or from 0 for i = 0) up to entry i. The same index in fastFontSlots and
		/// fontSlotTable gives that range's slot.
		/// </summary>
		static readonly List<int> unicodeBlockTable = new List<int>(128);
		/// <summary>
		/// A fixed slot per range. Undefined means the calculator at the same index decides.
		/// </summary>
		static readonly List<FontSlot> fastFontSlots = new List<FontSlot>(128);
		/// <summary>
		/// Holds null for the gap ranges that AddUnicodeRange inserts between non-adjacent blocks.
		/// </summary>
		static readonly List<System.Func<int, MergedCharacterFormattingInfo, FontSlot>> fontSlotTable = new List<System.Func<int, MergedCharacterFormattingInfo, FontSlot>>(128);
		/// <summary>
		/// Cache of the last range found. The starting values make the first range check fail for
		/// every char, which forces a search.
		/// </summary>
		static int lastBlockIndex = int.MinValue;
		static int lastFirstChar = int.MaxValue;
		static int lastLastChar = int.MaxValue;
		static FontSlotCalculator() {
			Initialize();
		}
		/// <summary>
		/// Ranges must arrive in increasing order. If from does not directly follow the last bound,
		/// a gap entry ending at from - 1 with Undefined and a null calculator is inserted first. A
		/// range whose slot and calculator match the previous entry extends that entry in place.
		/// Example: 0x0100-0x017F followed by 0x0180-0x024F, both Undefined with the same
		/// calculator, become one entry ending at 0x024F.
		/// </summary>
		static void AddUnicodeRange(int from, int to, FontSlot fontSlot, System.Func<int, MergedCharacterFormattingInfo, FontSlot> calculator) {
			Debug.Assert(calculator != null);
			Debug.Assert(to > from);
			int count = unicodeBlockTable.Count;
			if (count <= 0) {
				unicodeBlockTable.Add(to);
				fastFontSlots.Add(fontSlot);
				fontSlotTable.Add(calculator);
				return;
			}
			int lastBlockBottom = count - 1;
			if (unicodeBlockTable[lastBlockBottom] + 1 != from) {
				unicodeBlockTable.Add(from - 1);
				fastFontSlots.Add(FontSlot.Undefined);
				fontSlotTable.Add(null);
				lastBlockBottom = unicodeBlockTable.Count - 1;
			}
			Debug.Assert(from > unicodeBlockTable[lastBlockBottom]);
			if (fontSlotTable[lastBlockBottom] == calculator && fastFontSlots[lastBlockBottom] == fontSlot)
				unicodeBlockTable[lastBlockBottom] = to;
			else {
				unicodeBlockTable.Add(to);
				fastFontSlots.Add(fontSlot);
				fontSlotTable.Add(calculator);
			}
		}
		/// <summary>
		/// Calls must stay in ascending order, because the table is binary searched and
		/// AddUnicodeRange only appends to or extends its last entry.
		/// </summary>
		static void Initialize() {
			AddUnicodeRange(0x0000, 0x007F, FontSlot.Ascii, Ascii); 
			AddUnicodeRange(0x00A0, 0x00FF, FontSlot.Undefined, Latin1Supplement); 
			AddUnicodeRange(0x0100, 0x017F, FontSlot.Undefined, HighAnsiOrEastAsiaDependOnLanguageAndCharset); 
			AddUnicodeRange(0x0180, 0x024F, FontSlot.Undefined, HighAnsiOrEastAsiaDependOnLanguageAndCharset); 
			AddUnicodeRange(0x0250, 0x02AF, FontSlot.Undefined, HighAnsiOrEastAsiaDependOnLanguageAndCharset); 
			AddUnicodeRange(0x02B0, 0x02FF, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x0300, 0x036F, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x0370, 0x03CF, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x0400, 0x04FF, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x0500, 0x052F, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x0530, 0x058F, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x0590, 0x05FF, FontSlot.Ascii, Ascii); 
			AddUnicodeRange(0x0600, 0x06FF, FontSlot.Ascii, Ascii); 
			AddUnicodeRange(0x0700, 0x074F, FontSlot.Ascii, Ascii); 
			AddUnicodeRange(0x0750, 0x077F, FontSlot.Ascii, Ascii); 
			AddUnicodeRange(0x0780, 0x07BF, FontSlot.Ascii, Ascii); 
			AddUnicodeRange(0x1100, 0x11FF, FontSlot.EastAsia, EastAsia); 
			AddUnicodeRange(0x1800, 0x18AF, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x1E00, 0x1EFF, FontSlot.Undefined, HighAnsiOrEastAsiaDependOnLanguage); 
			AddUnicodeRange(0x1F00, 0x1FFF, FontSlot.HighAnsi, HighAnsi); 
			AddUnicodeRange(0x2000, 0x206F, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x2070, 0x209F, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x20A0, 0x20CF, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x20D0, 0x20FF, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x2100, 0x214F, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x2150, 0x218F, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x2190, 0x21FF, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x2200, 0x22FF, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x2300, 0x23FF, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x2400, 0x243F, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x2440, 0x245F, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x2460, 0x24FF, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x2500, 0x257F, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x25A0, 0x25FF, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x2600, 0x26FF, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x2700, 0x27BF, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0x2E80, 0x2EFF, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0x2F00, 0x2FDF, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0x2FF0, 0x2FFF, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0x3000, 0x303F, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0x3040, 0x309F, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0x30A0, 0x30FF, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0x3100, 0x312F, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0x3130, 0x318F, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0x3190, 0x319F, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0x3200, 0x32FF, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0x3300, 0x33FF, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0x3400, 0x4DBF, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0x4E00, 0x9FAF, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0xA000, 0xA48F, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0xA490, 0xA4CF, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0xAC00, 0xD7AF, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0xD800, 0xDB7F, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0xDB80, 0xDBFF, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0xDC00, 0xDFFF, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0xE000, 0xF8FF, FontSlot.Undefined, HighAnsiOrEastAsia); 
			AddUnicodeRange(0xF900, 0xFAFF, FontSlot.EastAsia, EastAsia); 
			AddUnicodeRange(0xFB00, 0xFB4F, FontSlot.Undefined, AlphabeticPresentationForms); 
			AddUnicodeRange(0xFB50, 0xFDFF, FontSlot.Ascii, Ascii); 
			AddUnicodeRange(0xFE30, 0xFE4F, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0xFE50, 0xFE6F, FontSlot.EastAsia, EastAsia);
			AddUnicodeRange(0xFE70, 0xFEFE, FontSlot.Ascii, Ascii); 
			AddUnicodeRange(0xFF00, 0xFFEF, FontSlot.EastAsia, EastAsia);
		}
		static FontSlot Ascii(int code, MergedCharacterFormattingInfo info) {
			return FontSlot.Ascii;
		}
		static FontSlot HighAnsi(int code, MergedCharacterFormattingInfo info) {
			return FontSlot.HighAnsi;
		}
		static FontSlot EastAsia(int code, MergedCharacterFormattingInfo info) {
			return FontSlot.Ascii;
		}
		/// <summary>
		/// EastAsia only under an EastAsia theme font hint, otherwise HighAnsi.
		/// </summary>
		static FontSlot HighAnsiOrEastAsia(int code, MergedCharacterFormattingInfo info) {
			if (info.ThemeFontHint == FontTypeHint.EastAsia)
				return FontSlot.EastAsia;
			return FontSlot.HighAnsi;
		}
		static bool ShouldPreferEastAsiaDependOnLanguage(MergedCharacterFormattingInfo info) {
			return false;
		}
		static bool ShouldPreferEastAsiaDependOnCharset(MergedCharacterFormattingInfo info) {
			return false;
		}
		static FontSlot HighAnsiOrEastAsiaDependOnLanguage(int code, MergedCharacterFormattingInfo info) {
			if (info.ThemeFontHint == FontTypeHint.EastAsia && ShouldPreferEastAsiaDependOnLanguage(info))
				return FontSlot.EastAsia;
			return FontSlot.HighAnsi;
		}
		static FontSlot HighAnsiOrEastAsiaDependOnLanguageAndCharset(int code, MergedCharacterFormattingInfo info) {
			if (info.ThemeFontHint == FontTypeHint.EastAsia && ShouldPreferEastAsiaDependOnLanguage(info) ||
				ShouldPreferEastAsiaDependOnCharset(info))
				return FontSlot.EastAsia;
			return FontSlot.HighAnsi;
		}
		/// <summary>
		/// Under an EastAsia hint, a fixed set of symbols in this block (for example 0xA7 and 0xD7)
		/// gives EastAsia. Letters such as 0xE0 give EastAsia only when
		/// ShouldPreferEastAsiaDependOnLanguage allows it. Every other case gives HighAnsi.
		/// </summary>
		static FontSlot Latin1Supplement(int code, MergedCharacterFormattingInfo info) {
			if (info.ThemeFontHint == FontTypeHint.EastAsia) {
				if (code == 0xA1 || code == 0xA4 || code == 0xA7 || code == 0xA8 || code == 0xAA || code == 0xAD || code == 0xAF ||
					(code >= 0xB0 && code <= 0xB4) || (code >= 0xB6 && code <= 0xBA) || (code >= 0xBC && code <= 0xBF) ||
					code == 0xD7 || code == 0xF7)
					return FontSlot.EastAsia;
				if (ShouldPreferEastAsiaDependOnLanguage(info)) {
					if (code == 0xE0 || code == 0xE1 || (code >= 0xE8 && code <= 0xEA) || code == 0xEC || code == 0xED || code == 0xF2 || code == 0xF3 || code == 0xF9 || code == 0xFA || code == 0xFC)
						return FontSlot.EastAsia;
				}
			}
			return FontSlot.HighAnsi;
		}
		/// <summary>
		/// FB00-FB1C gives EastAsia only under an EastAsia hint and HighAnsi otherwise. FB1D-FB4F
		/// gives Ascii whatever the hint.
		/// </summary>
		static FontSlot AlphabeticPresentationForms(int code, MergedCharacterFormattingInfo info) {
			if (info.ThemeFontHint == FontTypeHint.EastAsia && (code >= 0xFB00 && code <= 0xFB1C))
				return FontSlot.EastAsia;
			else if (code >= 0xFB1D && code <= 0xFB4F)
				return FontSlot.Ascii; 
			else
				return FontSlot.HighAnsi;
		}
		/// <summary>
		/// An EastAsia result is kept only when the theme hint is EastAsia. Otherwise a run flagged
		/// complex script or right-to-left turns any table result into ComplexScript. Example: 'A'
		/// in a right-to-left run gives ComplexScript, while 0x3042 under an EastAsia hint stays
		/// EastAsia.
		/// </summary>
		public static FontSlot CalculateFontSlot(char ch, MergedCharacterFormattingInfo info) {
			FontSlot result = CalculateFontSlotByTable(ch, info);
			if (result == FontSlot.EastAsia) {
				if (info.ThemeFontHint == FontTypeHint.EastAsia)
					return result;
			}
			if (info.ComplexScript || info.RightToLeft)
				return FontSlot.ComplexScript;
			return result;
		}
		static FontSlot CalculateFontSlotByTable(char ch, MergedCharacterFormattingInfo info) {
			int code = ch;
			int blockIndex;
			if (code >= lastFirstChar && code <= lastLastChar)
				blockIndex = lastBlockIndex;
			else {
				// When code is not itself a bound, BinarySearch returns the complement of the
				// index of the next larger bound, and ~ recovers the range containing code.
				// Example: 0x41 is not a bound, and the next larger bound is 0x7F at index 0, so
				// blockIndex is 0.
				blockIndex = unicodeBlockTable.BinarySearch(code);
				if (blockIndex < 0) blockIndex = ~blockIndex;
				// Codes past the last bound, 0xFFEF, fall back to Ascii and are not cached.
				if (blockIndex >= unicodeBlockTable.Count)
					return FontSlot.Ascii;
				// Storing the range bounds lets consecutive chars from the same range skip the
				// search.
				lastBlockIndex = blockIndex;
				lastLastChar = unicodeBlockTable[blockIndex];
				if (blockIndex == 0)
					lastFirstChar = 0;
				else
					lastFirstChar = unicodeBlockTable[blockIndex - 1] + 1;
			}
			Debug.Assert(blockIndex >= 0);
			Debug.Assert(blockIndex < unicodeBlockTable.Count);
			// A fixed slot answers at once. Only Undefined ranges reach the calculator, and a gap
			// entry (null calculator) or an Undefined calculator result yields Ascii.
			FontSlot result = fastFontSlots[blockIndex];
			if (result != FontSlot.Undefined)
				return result;
			System.Func<int, MergedCharacterFormattingInfo, FontSlot> calculator = fontSlotTable[blockIndex];
			if (calculator == null)
				return FontSlot.Ascii;
			result = calculator(code, info);
			if (result == FontSlot.Undefined)
				return FontSlot.Ascii;
			return result;
		}
	}
	public class FontSlotSubstitutionStrategy : FontSubstitutionStrategy<FontSlot> {
		private readonly FontSlot[] sourceSlots;
		/// <summary>
		/// Indexed by (int) of the computed slot, so slot values must fall within 0 to 4. The
		/// constructor fills it entry for entry like sourceSlots, except for the Ascii/HighAnsi
		/// fold.
		/// </summary>
		private readonly FontSlot[] actualSlots;
		public FontSlotSubstitutionStrategy(TextRunBase run) {
			sourceSlots = new FontSlot[5];
			actualSlots = new FontSlot[5];
			sourceSlots[0] = FontSlot.Undefined;
			sourceSlots[1] = FontSlot.Ascii;
			sourceSlots[2] = FontSlot.HighAnsi;
			sourceSlots[3] = FontSlot.ComplexScript;
			sourceSlots[4] = FontSlot.EastAsia;
			actualSlots[0] = FontSlot.Undefined;
			actualSlots[1] = FontSlot.Ascii;
			actualSlots[2] = FontSlot.HighAnsi;
			actualSlots[3] = FontSlot.ComplexScript;
			actualSlots[4] = FontSlot.EastAsia;
			string ascii = run.GetFontName(FontSlot.Ascii);
			string highAnsi = run.GetFontName(FontSlot.HighAnsi);
			string eastAsianFontName = run.GetFontName(FontSlot.EastAsia);
			// When Ascii and HighAnsi resolve to the same font name, both slots map to one value:
			// HighAnsi if the run's own slot is HighAnsi, otherwise Ascii.
			if (ascii == highAnsi) {
				if (run.FontSlot == FontSlot.HighAnsi)
					actualSlots[(int)FontSlot.Ascii] = FontSlot.HighAnsi;
				else
					actualSlots[(int)FontSlot.HighAnsi] = FontSlot.Ascii;
			}
		}
		public override bool IsEqual(FontSlot value, FontSlot other) {
			return value == other;
		}
		public override bool IsValid() {
			return true;
		}
		public override FontSlot GetInitialPropertyValue(TextRunBase run) {
			return FontSlot.Undefined;
		}
		public override bool ShouldSubstitutePropertyValue(TextRunBase run, IFontSubstitutionIterator iterator) {
			return true;
		}
		public override FontSlot CalculateSubstitutedPropertyValue(TextRunBase run, IFontSubstitutionIterator iterator) {
			FontSlot sourceSlot = CalculateFontSlot(iterator, run.MergedCharacterFormatting);
			// The computed slot is used as an index into actualSlots, which applies the fold set
			// up in the constructor.
			return actualSlots[(int)sourceSlot];
		}
		protected internal virtual FontSlot CalculateFontSlot(IFontSubstitutionIterator iterator, MergedCharacterFormattingInfo info) {
			return CalculateFontSlotCore(iterator, info);
		}
		/// <summary>
		/// A surrogate pair never reaches the Unicode table. It is EastAsia when
		/// IsEastAsiaCharacter accepts its code point and HighAnsi otherwise, and the run's
		/// complex-script and right-to-left flags are not consulted for it.
		/// </summary>
		protected internal static FontSlot CalculateFontSlotCore(IFontSubstitutionIterator iterator, MergedCharacterFormattingInfo info) {
			if (!iterator.IsSurrogatePair)
				return FontSlotCalculator.CalculateFontSlot(iterator.GetCurrentChar(), info);
			int code = iterator.GetCurrentCodePoint();
			if (IsEastAsiaCharacter(code))
				return FontSlot.EastAsia;
			return FontSlot.HighAnsi;
		}
		protected static bool IsAsciiCharacter(char ch) {
			int code = (int)ch;
			return code <= 0x7F;
		}
		protected internal static bool IsComplexScriptCharacter(int code) {
			return (code >= 0x0590 && code <= 0x07BF) || (code >= 0xFB1D && code <= 0xFDFF)
				|| (code >= 0xFE70 && code <= 0xFEFF);
		}
		/// <summary>
		/// The outer bounds check rejects anything below 0x2E80 or above 0x2FA1F before the
		/// individual range tests.
		/// </summary>
		protected static bool IsEastAsiaCharacter(int code) {
			if (code < 0x2E80 || code > 0x2FA1F)
				return false;
			return (code >= 0x4E00 && code <= 0x9FFF) || (code >= 0x3400 && code <= 0x4DBF)
				|| (code >= 0x20000 && code <= 0x2CEAF)
				|| (code >= 0x2E80 && code <= 0x31EF) || (code >= 0xF900 && code <= 0xFAFF)
				|| (code >= 0xFE30 && code <= 0xFE4F) || (code >= 0xF2800 && code <= 0x2FA1F);
		}
	}
}
