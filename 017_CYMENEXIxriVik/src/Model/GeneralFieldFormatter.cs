/*
 * Formats a field's value according to a format keyword. Each public call first builds fresh
 * number, string and piece-table formatters for the current Culture, and releases them afterwards.
 * Values that convert to double go through the number keywords. Otherwise the already formatted
 * text goes through the string keywords, with a subclass hook for unknown keywords. The
 * piece-table formatter edits the document's text buffer in place. Two small converters map the
 * numbers 1 to 20 to single characters.
 */
using System;
using System.Globalization;
using CYMENEX.Data.Mathematics;
using CYMENEX.Utils;


namespace CYMENEX.IxriVik.Model {
    #region GeneralFieldFormatter
    public class GeneralFieldFormatter : FieldFormatter {
        #region Fields
        /// <summary>
        /// These three formatters exist only between BeginFormat and EndFormat and are null at
        /// every other time. FormatCore and the helpers it calls must therefore run only inside
        /// Format or FormatPieceTable.
        /// </summary>
        GeneralNumberFormatter numberFormatter;
        GeneralStringFormatter stringFormatter;
        GeneralDocumentModelStringFormatter documentModelStringFormatter;
		#endregion
		#region Properties
		/// <summary>
		/// Lets subclasses use the number formatter during a Format call, for example from
		/// GetFallbackFormattedValue. Outside a call it returns null.
		/// </summary>
		protected GeneralNumberFormatter NumberFormatter { get { return numberFormatter; } }
		#endregion
		/// <summary>
		/// Wraps FormatCore so the formatters are rebuilt from the current Culture on every call
		/// and are always released, even when formatting throws. The return value starts as empty
		/// and is replaced only by a successful FormatCore.
		/// </summary>
		public virtual string Format(object value, string formattedValue, string keyword) {
            string content = String.Empty;
            BeginFormat();
            try {
                content = FormatCore(value, formattedValue, keyword);
            }
            finally {
                EndFormat();
            }
            return content;
        }
        /// <summary>
        /// Builds the three formatters from Culture at call time, so a change of Culture between
        /// calls takes effect on the next call.
        /// </summary>
        protected internal virtual void BeginFormat() {
            numberFormatter = new GeneralNumberFormatter(Culture);
            stringFormatter = new GeneralStringFormatter(Culture);
            documentModelStringFormatter = new GeneralDocumentModelStringFormatter(Culture);
        }
        protected internal virtual void EndFormat() {
            numberFormatter = null;
            stringFormatter = null;
            documentModelStringFormatter = null;
        }
        /// <summary>
        /// Returns false without touching the piece table when the keyword is neither "caps",
        /// "firstcap", "lower" nor "upper" in any supported case. Otherwise the matching handler
        /// rewrites the text in place, and its string result is discarded.
        /// </summary>
        protected internal virtual bool FormatPieceTable(PieceTable pieceTable, string keyword) {
            BeginFormat();
            try {
                if (!documentModelStringFormatter.ContainsKeyword(keyword))
                    return false;
                documentModelStringFormatter.Format(pieceTable, keyword);
                return true;
            }
            finally {
                EndFormat();
            }
        }
        string FormatCore(object value, string formattedValue, string keyword) {
            // Only a non-null value that is not an empty string reaches the formatters. A null or
            // empty string value yields an empty result, whatever the keyword.
            if (value == null || String.Empty.Equals(value))
                return String.Empty;
			else if (numberFormatter.ContainsKeyword(keyword))
				return FormatAsNumber(value, formattedValue, keyword);
			else if (stringFormatter.ContainsKeyword(keyword))
				return FormatAsString(formattedValue, keyword);
			else
				return GetFallbackFormattedValue(value, formattedValue, keyword);
		}
		/// <summary>
		/// For an unknown keyword the base class hands control to ThrowUnknownSwitchArgumentError.
		/// The return of formattedValue runs only if that call returns.
		/// </summary>
		protected virtual string GetFallbackFormattedValue(object value, string formattedValue, string keyword) {
			ThrowUnknownSwitchArgumentError();
			return formattedValue;
		}
        string FormatAsNumber(object value, string formattedValue, string keyword) {
            double d;
            string result;
            try {
                d = Convert.ToDouble(value);
                result = numberFormatter.Format(d, keyword);
            }
            catch {
                double dFormatValue;
                if (TryGetValue(formattedValue, out dFormatValue))
                    result = numberFormatter.Format(dFormatValue, keyword);
                else
                    result = formattedValue;
            }
            return result;
        }
        /// <summary>
        /// A null or empty formatted text is returned as it is, so the string handlers never see
        /// it.
        /// </summary>
        string FormatAsString(string formattedValue, string keyword) {
            if (!String.IsNullOrEmpty(formattedValue))
				return stringFormatter.Format(formattedValue, keyword);
            return formattedValue;
        }
        /// <summary>
        /// Only an ArgumentException from the calculator counts as an unparsable notation. On any
        /// false return, result stays 0.
        /// </summary>
        protected internal virtual bool TryGetValue(string notation, out double result) {
            result = 0;

            if (String.IsNullOrEmpty(notation))
                return false;
            try {
                MathematicalCalculator evaluator = new MathematicalCalculator();
                result = evaluator.Calculate(notation, Culture);
                return true;
            }
            catch (ArgumentException) {
                return false;
            }
        }
    }
	#endregion
	#region SafeFieldFormatter
	public class SafeFieldFormatter : GeneralFieldFormatter {
		/// <summary>
		/// Instead of reporting an unknown keyword, this tries to treat the value as a number and
		/// return the number formatter's own fallback text. If the value cannot be converted to
		/// double, or that call throws, the formatted text is returned.
		/// </summary>
		protected override string GetFallbackFormattedValue(object value, string formattedValue, string keyword) {
			try {
				double number = Convert.ToDouble(value);
				return NumberFormatter.GetFallbackFormattedValue(number);
			}
			catch {
				return formattedValue;
			}
		}
	}
	#endregion
	#region FormatKeywordTable<T>
	/// <summary>
	/// Keys use the default string comparer of Dictionary, which is case-sensitive. This is why
	/// GeneralFormatterBase tries upper- and lower-case forms of a keyword.
	/// </summary>
	public class FormatKeywordTable<T> : System.Collections.Generic.Dictionary<string, FormatKeywordHandler<T>> {
	}
	#endregion
	#region GeneralFormatterBase<T> (abstract class)
	public abstract class GeneralFormatterBase<T> {
		readonly System.Globalization.CultureInfo culture;
		internal static string GetUpperCaseString(string str, System.Globalization.CultureInfo culture) {
			return str.ToUpper(culture);
		}
		internal static string GetLowerCaseString(string str, System.Globalization.CultureInfo culture) {
			return str.ToLower(culture);
		}
		protected GeneralFormatterBase(System.Globalization.CultureInfo culture) {
			Guard.ArgumentNotNull(culture, "culture");
			this.culture = culture;
		}
		protected internal System.Globalization.CultureInfo Culture { get { return culture; } }
		protected abstract FormatKeywordTable<T> Keywords { get; }
		/// <summary>
		/// Picks the upper- or lower-case form of the keyword from its first character, then
		/// retries with the lower-case form. For "FirstCap", the first lookup misses "FIRSTCAP" and
		/// the second finds "firstcap". An unknown keyword returns an empty string rather than
		/// throwing.
		/// </summary>
		public string Format(T value, string keyword) {
			FormatKeywordHandler<T> handler;
			string caseSensitiveKeyword = GetCaseSensitiveKeyword(keyword);
			if (Keywords.TryGetValue(caseSensitiveKeyword, out handler))
				return handler(value, Culture);
			string lowerCaseKeyword = GetLowerCaseString(keyword, Culture);
			if (Keywords.TryGetValue(lowerCaseKeyword, out handler))
				return handler(value, Culture);
			return String.Empty;
		}
		/// <summary>
		/// Checks the all-upper and all-lower forms, so "Caps", "CAPS" and "caps" all count as
		/// known when the table holds "caps".
		/// </summary>
		public virtual bool ContainsKeyword(string keyword) {
			if (Keywords.ContainsKey(GetUpperCaseString(keyword, Culture)))
				return true;
			return Keywords.ContainsKey(GetLowerCaseString(keyword, Culture));
		}
		protected internal string GetCaseSensitiveKeyword(string keyword) {
			if (Char.IsUpper(keyword[0]))
				return GetUpperCaseString(keyword, Culture);
			else
				return GetLowerCaseString(keyword, Culture);
		}
	}
	#endregion
	#region GeneralStringFormatter
	public class GeneralStringFormatter : GeneralFormatterBase<string> {
		/// <summary>
		/// Built once per type and shared by every instance. The handlers are static and receive
		/// the culture as an argument.
		/// </summary>
		static readonly FormatKeywordTable<string> stringFormatKeywords = CreateStringFormatKeywordsTable();
		static FormatKeywordTable<string> CreateStringFormatKeywordsTable() {
			FormatKeywordTable<string> table = new FormatKeywordTable<string>();
			table.Add("caps", CapitalizesFirstLetterOfEachWord);
			table.Add("firstcap", CapitalizesFirstLetterOfFirstWord);
			table.Add("lower", ConvertToLowercaseString);
			table.Add("upper", ConvertToUppercaseString);
			return table;
		}
		public GeneralStringFormatter(System.Globalization.CultureInfo culture) : base(culture) { }
		protected override FormatKeywordTable<string> Keywords { get { return stringFormatKeywords; } }
		/// <summary>
		/// Lowercases everything first, then uppercases the first character of each run of letters
		/// or digits. For "hello WORLD-foo", the loop upper-cases positions 0, 6 and 12, giving
		/// "Hello World-Foo". An empty or all-punctuation string comes back lowercased with nothing
		/// capitalized.
		/// </summary>
		static string CapitalizesFirstLetterOfEachWord(string value, System.Globalization.CultureInfo culture) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.ToLower(culture));
			for (int i = SkipCharacters(0, sb, IsNotLetterOrDigit); i < sb.Length; i = SkipCharacters(SkipCharacters(i, sb, IsLetterOrDigit), sb, IsNotLetterOrDigit))
				sb[i] = Char.ToUpper(sb[i], culture);
			return sb.ToString();
		}
		/// <summary>
		/// Returns the first index at or after index where predicate fails, or the length when it
		/// never fails.
		/// </summary>
		static int SkipCharacters(int index, System.Text.StringBuilder str, Predicate<char> predicate) {
			while (index < str.Length && predicate(str[index])) index++;
			return index;
		}
		static bool IsLetterOrDigit(char ch) {
			return Char.IsLetterOrDigit(ch);
		}
		static bool IsNotLetterOrDigit(char ch) {
			return !IsLetterOrDigit(ch);
		}
		/// <summary>
		/// Only the very first character is uppercased, even when it is a space or punctuation
		/// mark. The rest of the string keeps its case.
		/// </summary>
		static string CapitalizesFirstLetterOfFirstWord(string value, System.Globalization.CultureInfo culture) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value);
			if (sb.Length > 0)
				sb[0] = Char.ToUpper(sb[0], culture);
			return sb.ToString();
		}
		static string ConvertToLowercaseString(string value, System.Globalization.CultureInfo culture) {
			return value.ToLower(culture);
		}
		static string ConvertToUppercaseString(string value, System.Globalization.CultureInfo culture) {
			return value.ToUpper(culture);
		}
	}
	#endregion
	#region GeneralDocumentModelStringFormatter
	public class GeneralDocumentModelStringFormatter : GeneralFormatterBase<PieceTable> {
		/// <summary>
		/// Holds the same four keywords as the string formatter, but its handlers mutate a
		/// PieceTable and their return values carry no text.
		/// </summary>
		static readonly FormatKeywordTable<PieceTable> stringFormatKeywords = CreateStringFormatKeywordsTable();
		static FormatKeywordTable<PieceTable> CreateStringFormatKeywordsTable() {
			FormatKeywordTable<PieceTable> table = new FormatKeywordTable<PieceTable>();
			table.Add("caps", CapitalizesFirstLetterOfEachWord);
			table.Add("firstcap", CapitalizesFirstLetterOfFirstWord);
			table.Add("lower", ConvertToLowercaseString);
			table.Add("upper", ConvertToUppercaseString);
			return table;
		}
		public GeneralDocumentModelStringFormatter(System.Globalization.CultureInfo culture) : base(culture) { }
		protected override FormatKeywordTable<PieceTable> Keywords { get { return stringFormatKeywords; } }
		/// <summary>
		/// Starts at the piece table's initial position and moves forward once if that position is
		/// not inside a word. It then uppercases the character at each position MoveForward yields
		/// until DocumentEndLogPosition. The buffer index is the run's StartIndex plus the offset
		/// within the run. Unlike the string version, other characters keep their case.
		/// </summary>
		static string CapitalizesFirstLetterOfEachWord(PieceTable pieceTable, System.Globalization.CultureInfo culture) {
			WordsDocumentModelIterator iterator = new WordsDocumentModelIterator(pieceTable);
			DocumentModelPosition position = new DocumentModelPosition(pieceTable);
			if (!iterator.IsInsideWord(position))
				position = iterator.MoveForward(position);
			Office.Utils.ChunkedStringBuilder chunkedStringBuilder = pieceTable.TextBuffer;
			TextRunCollection runs = pieceTable.Runs;
			for (; position.LogPosition < pieceTable.DocumentEndLogPosition; position = iterator.MoveForward(position)) {
				TextRunBase textRun = runs[position.RunIndex];
				int index = textRun.StartIndex + position.RunOffset;
				chunkedStringBuilder[index] = Char.ToUpper(chunkedStringBuilder[index], culture);
			}
			return String.Empty;
		}
		/// <summary>
		/// Uses the same first-word search as the caps handler, but uppercases at most one
		/// character. Nothing changes when no word position lies before the document end.
		/// </summary>
		static string CapitalizesFirstLetterOfFirstWord(PieceTable pieceTable, System.Globalization.CultureInfo culture) {
			WordsDocumentModelIterator iterator = new WordsDocumentModelIterator(pieceTable);
			DocumentModelPosition position = new DocumentModelPosition(pieceTable);
			if (!iterator.IsInsideWord(position))
				position = iterator.MoveForward(position);
			Office.Utils.ChunkedStringBuilder chunkedStringBuilder = pieceTable.TextBuffer;
			TextRunCollection runs = pieceTable.Runs;
			if (position.LogPosition < pieceTable.DocumentEndLogPosition) {
				TextRunBase textRun = runs[position.RunIndex];
				int index = textRun.StartIndex + position.RunOffset;
				chunkedStringBuilder[index] = Char.ToUpper(chunkedStringBuilder[index], culture);
			}
			return null;
		}
		/// <summary>
		/// Lowercases every character in the whole text buffer by index, with the length read once
		/// before the loop.
		/// </summary>
		static string ConvertToLowercaseString(PieceTable pieceTable, System.Globalization.CultureInfo culture) {
			Office.Utils.ChunkedStringBuilder chunkedStringBuilder = pieceTable.TextBuffer;
			for (int i = 0, n = chunkedStringBuilder.Length; i < n; i++)
				chunkedStringBuilder[i] = Char.ToLower(chunkedStringBuilder[i], culture);
			return String.Empty;
		}
		static string ConvertToUppercaseString(PieceTable pieceTable, System.Globalization.CultureInfo culture) {
			Office.Utils.ChunkedStringBuilder chunkedStringBuilder = pieceTable.TextBuffer;
			for (int i = 0, n = chunkedStringBuilder.Length; i < n; i++)
				chunkedStringBuilder[i] = Char.ToUpper(chunkedStringBuilder[i], culture);
			return String.Empty;
		}
	}
	#endregion
	#region NumberToSingleCharConverter (abstract class)
	/// <summary>
	/// Maps 1-based numbers to characters from a table supplied by the subclass. The table is built
	/// once, in the constructor.
	/// </summary>
	public abstract class NumberToSingleCharConverter {
		readonly char[] alphanumericChars;
		protected abstract char[] CreateAlphanumericCharsTable();
		protected NumberToSingleCharConverter() {
			alphanumericChars = CreateAlphanumericCharsTable();
        }
        /// <summary>
        /// Succeeds only for 1 through the table length. For a 20-entry table, 3 returns the
        /// element at index 2, while 0, negatives and 21 return false with an empty result.
        /// </summary>
        public virtual bool TryConvert(int number, out string result) {
            result = String.Empty;
            if (number <= 0 || alphanumericChars.Length < number)
                return false;
            char c = alphanumericChars[number - 1];
            result = c.ToString(CultureInfo.InvariantCulture);
            return true;
        }
    }
    #endregion
 
  
    #region NumberToEnclosedCircleNumberConverter
    public class NumberToEnclosedCircleNumberConverter : NumberToSingleCharConverter {
    	protected override char[] CreateAlphanumericCharsTable() {
    		// Twenty entries, so TryConvert accepts 1 to 20.
    		return new char[] {'①', '②', '③', '④', '⑤', '⑥', '⑦', '⑧', '⑨', '⑩', '⑪', '⑫', '⑬', '⑭', '⑮', '⑯', '⑰', '⑱', '⑲', '⑳'};
    	}
    }
    #endregion
    #region NumberToNumberFollowedByPeriodConverter
    public class NumberToNumberFollowedByPeriodConverter : NumberToSingleCharConverter {
    	protected override char[] CreateAlphanumericCharsTable() {
    		// Twenty entries, so TryConvert accepts 1 to 20.
    		return new char[] {'⒈', '⒉', '⒊', '⒋', '⒌', '⒍', '⒎', '⒏', '⒐', '⒑', '⒒', '⒓', '⒔', '⒕', '⒖', '⒗', '⒘', '⒙', '⒚', '⒛'};
    	}
    }
    #endregion
}
