/*
 * Maps Doc numbering-format byte codes to NumberingFormat values in both directions. The static
 * constructor fills a list of code/format pairs once. From that list it builds one dictionary for
 * reading codes and one for writing them. Reading forgives unknown input by falling back to
 * Decimal. Writing has no fallback, so a format with no code in the table cannot be written.
 */
using System.Collections.Generic;
using CYMENEX.Office.NumberConverters;

namespace CYMENEX.IxriVik.Import.Doc {
	public static class NumberingFormatCalculator {
		#region NumberingFormatInfo
		/// <summary>
		/// Immutable code/format pair. It exists only to declare the table in one place before the
		/// table is split into the two lookup dictionaries.
		/// </summary>
		class NumberingFormatInfo {
			readonly byte formatCode;
			readonly NumberingFormat numberingFormat;
			public NumberingFormatInfo(byte formatCode, NumberingFormat numberingFormat) {
				this.formatCode = formatCode;
				this.numberingFormat = numberingFormat;
			}
			public byte FormatCode { get { return formatCode; } }
			public NumberingFormat NumberingFormat { get { return numberingFormat; } }
		}
		#endregion
		/// <summary>
		/// The initial capacity of 61 matches the entries added below: codes 0x00 through 0x3b give
		/// 60 entries, plus 0xff.
		/// </summary>
		static readonly List<NumberingFormatInfo> infos = new List<NumberingFormatInfo>(61);
		/// <summary>
		/// Lookup for reading, keyed by the Doc byte code. Every code in the table is distinct, so
		/// each Add succeeds.
		/// </summary>
		static readonly Dictionary<byte, NumberingFormat> numberingFormats = new Dictionary<byte, NumberingFormat>(61);
		/// <summary>
		/// Lookup for writing, keyed by format. It ends up with fewer entries than the table
		/// because Decimal appears under two codes.
		/// </summary>
		static readonly Dictionary<NumberingFormat, byte> numberingFormatCodes = new Dictionary<NumberingFormat, byte>(61);
		static NumberingFormatCalculator() {
			infos.Add(new NumberingFormatInfo(formatCode: 0x00, numberingFormat: NumberingFormat.Decimal));
			infos.Add(new NumberingFormatInfo(formatCode: 0x01, numberingFormat: NumberingFormat.UpperRoman));
			infos.Add(new NumberingFormatInfo(formatCode: 0x02, numberingFormat: NumberingFormat.LowerRoman));
			infos.Add(new NumberingFormatInfo(formatCode: 0x03, numberingFormat: NumberingFormat.UpperLetter));
			infos.Add(new NumberingFormatInfo(formatCode: 0x04, numberingFormat: NumberingFormat.LowerLetter));
			infos.Add(new NumberingFormatInfo(formatCode: 0x05, numberingFormat: NumberingFormat.Ordinal));
			infos.Add(new NumberingFormatInfo(formatCode: 0x06, numberingFormat: NumberingFormat.CardinalText));
			infos.Add(new NumberingFormatInfo(formatCode: 0x07, numberingFormat: NumberingFormat.OrdinalText));
			infos.Add(new NumberingFormatInfo(formatCode: 0x08, numberingFormat: NumberingFormat.Hex));
			infos.Add(new NumberingFormatInfo(formatCode: 0x09, numberingFormat: NumberingFormat.Chicago));
			infos.Add(new NumberingFormatInfo(formatCode: 0x0a, numberingFormat: NumberingFormat.IdeographDigital));
			infos.Add(new NumberingFormatInfo(formatCode: 0x0b, numberingFormat: NumberingFormat.JapaneseCounting));
			infos.Add(new NumberingFormatInfo(formatCode: 0x0c, numberingFormat: NumberingFormat.AIUEOHiragana));
			infos.Add(new NumberingFormatInfo(formatCode: 0x0d, numberingFormat: NumberingFormat.Iroha));
			infos.Add(new NumberingFormatInfo(formatCode: 0x0e, numberingFormat: NumberingFormat.DecimalFullWidth));
			infos.Add(new NumberingFormatInfo(formatCode: 0x0f, numberingFormat: NumberingFormat.DecimalHalfWidth));
			infos.Add(new NumberingFormatInfo(formatCode: 0x10, numberingFormat: NumberingFormat.JapaneseLegal));
			infos.Add(new NumberingFormatInfo(formatCode: 0x11, numberingFormat: NumberingFormat.JapaneseDigitalTenThousand));
			infos.Add(new NumberingFormatInfo(formatCode: 0x12, numberingFormat: NumberingFormat.DecimalEnclosedCircle));
			infos.Add(new NumberingFormatInfo(formatCode: 0x13, numberingFormat: NumberingFormat.DecimalFullWidth2));
			infos.Add(new NumberingFormatInfo(formatCode: 0x14, numberingFormat: NumberingFormat.AIUEOFullWidthHiragana));
			infos.Add(new NumberingFormatInfo(formatCode: 0x15, numberingFormat: NumberingFormat.IrohaFullWidth));
			infos.Add(new NumberingFormatInfo(formatCode: 0x16, numberingFormat: NumberingFormat.DecimalZero));
			infos.Add(new NumberingFormatInfo(formatCode: 0x17, numberingFormat: NumberingFormat.Bullet));
			infos.Add(new NumberingFormatInfo(formatCode: 0x18, numberingFormat: NumberingFormat.Ganada));
			infos.Add(new NumberingFormatInfo(formatCode: 0x19, numberingFormat: NumberingFormat.Chosung));
			infos.Add(new NumberingFormatInfo(formatCode: 0x1a, numberingFormat: NumberingFormat.DecimalEnclosedFullstop));
			infos.Add(new NumberingFormatInfo(formatCode: 0x1b, numberingFormat: NumberingFormat.DecimalEnclosedParenthses));
			infos.Add(new NumberingFormatInfo(formatCode: 0x1c, numberingFormat: NumberingFormat.DecimalEnclosedCircleChinese));
			infos.Add(new NumberingFormatInfo(formatCode: 0x1d, numberingFormat: NumberingFormat.IdeographEnclosedCircle));
			infos.Add(new NumberingFormatInfo(formatCode: 0x1e, numberingFormat: NumberingFormat.IdeographTraditional));
			infos.Add(new NumberingFormatInfo(formatCode: 0x1f, numberingFormat: NumberingFormat.IdeographZodiac));
			infos.Add(new NumberingFormatInfo(formatCode: 0x20, numberingFormat: NumberingFormat.IdeographZodiacTraditional));
			infos.Add(new NumberingFormatInfo(formatCode: 0x21, numberingFormat: NumberingFormat.TaiwaneseCounting));
			infos.Add(new NumberingFormatInfo(formatCode: 0x22, numberingFormat: NumberingFormat.IdeographLegalTraditional));
			infos.Add(new NumberingFormatInfo(formatCode: 0x23, numberingFormat: NumberingFormat.TaiwaneseCountingThousand));
			infos.Add(new NumberingFormatInfo(formatCode: 0x24, numberingFormat: NumberingFormat.TaiwaneseDigital));
			infos.Add(new NumberingFormatInfo(formatCode: 0x25, numberingFormat: NumberingFormat.ChineseCounting));
			infos.Add(new NumberingFormatInfo(formatCode: 0x26, numberingFormat: NumberingFormat.ChineseLegalSimplified));
			infos.Add(new NumberingFormatInfo(formatCode: 0x27, numberingFormat: NumberingFormat.ChineseCountingThousand));
			// A second code for Decimal. Reading 0x28 yields Decimal, but writing Decimal yields
			// 0x00, so this code does not survive a round trip.
			infos.Add(new NumberingFormatInfo(formatCode: 0x28, numberingFormat: NumberingFormat.Decimal));
			infos.Add(new NumberingFormatInfo(formatCode: 0x29, numberingFormat: NumberingFormat.KoreanDigital));
			infos.Add(new NumberingFormatInfo(formatCode: 0x2a, numberingFormat: NumberingFormat.KoreanCounting));
			infos.Add(new NumberingFormatInfo(formatCode: 0x2b, numberingFormat: NumberingFormat.KoreanLegal));
			infos.Add(new NumberingFormatInfo(formatCode: 0x2c, numberingFormat: NumberingFormat.KoreanDigital2));
			infos.Add(new NumberingFormatInfo(formatCode: 0x2d, numberingFormat: NumberingFormat.Hebrew1));
			infos.Add(new NumberingFormatInfo(formatCode: 0x2e, numberingFormat: NumberingFormat.ArabicAlpha));
			infos.Add(new NumberingFormatInfo(formatCode: 0x2f, numberingFormat: NumberingFormat.Hebrew2));
			infos.Add(new NumberingFormatInfo(formatCode: 0x30, numberingFormat: NumberingFormat.ArabicAbjad));
			infos.Add(new NumberingFormatInfo(formatCode: 0x31, numberingFormat: NumberingFormat.HindiVowels));
			infos.Add(new NumberingFormatInfo(formatCode: 0x32, numberingFormat: NumberingFormat.HindiConsonants));
			infos.Add(new NumberingFormatInfo(formatCode: 0x33, numberingFormat: NumberingFormat.HindiNumbers));
			infos.Add(new NumberingFormatInfo(formatCode: 0x34, numberingFormat: NumberingFormat.HindiDescriptive));
			infos.Add(new NumberingFormatInfo(formatCode: 0x35, numberingFormat: NumberingFormat.ThaiLetters));
			infos.Add(new NumberingFormatInfo(formatCode: 0x36, numberingFormat: NumberingFormat.ThaiNumbers));
			infos.Add(new NumberingFormatInfo(formatCode: 0x37, numberingFormat: NumberingFormat.ThaiDescriptive));
			infos.Add(new NumberingFormatInfo(formatCode: 0x38, numberingFormat: NumberingFormat.VietnameseDescriptive));
			infos.Add(new NumberingFormatInfo(formatCode: 0x39, numberingFormat: NumberingFormat.NumberInDash));
			infos.Add(new NumberingFormatInfo(formatCode: 0x3a, numberingFormat: NumberingFormat.RussianLower));
			infos.Add(new NumberingFormatInfo(formatCode: 0x3b, numberingFormat: NumberingFormat.RussianUpper));
			// 0xff is the only code mapped to None, so writing None always produces 0xff.
			infos.Add(new NumberingFormatInfo(formatCode: 0xff, numberingFormat: NumberingFormat.None));
			// Walks the table in insertion order. That order decides which code the reverse map
			// keeps for a duplicated format.
			for (int i = infos.Count, j = 0; j < i; j++) {
				numberingFormats.Add(infos[j].FormatCode, infos[j].NumberingFormat);
				// Only the first code seen for a format is kept, because a second Add with the
				// same key would throw. For Decimal, 0x00 is registered and 0x28 is skipped.
				if (!numberingFormatCodes.ContainsKey(infos[j].NumberingFormat))
					numberingFormatCodes.Add(infos[j].NumberingFormat, infos[j].FormatCode);
			}
		}
		/// <summary>
		/// Accepts an int but looks it up as a byte. In an unchecked context, only the low 8 bits
		/// matter: 256 becomes 0x00 and gives Decimal, and -1 becomes 0xff and gives None.
		/// </summary>
		public static NumberingFormat CalcNumberingFormat(int numberingFormatCode) {
			NumberingFormat result;
			// Codes with no entry, such as 0x3c through 0xfe, fall back to Decimal instead of
			// failing.
			if (!numberingFormats.TryGetValue((byte)numberingFormatCode, out result))
				result = NumberingFormat.Decimal;
			return result;
		}
		/// <summary>
		/// Uses the indexer, so a NumberingFormat that has no code in the table throws
		/// KeyNotFoundException rather than getting a default.
		/// </summary>
		public static byte CalcNumberingFormatCode(NumberingFormat numberingFormat) {
			return numberingFormatCodes[numberingFormat];
		}
	}
}
