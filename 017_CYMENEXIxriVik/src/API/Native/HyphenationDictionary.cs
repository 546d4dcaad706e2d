/*
 * Finds hyphenation points in words using pattern dictionaries in the OpenOffice hyphenation file
 * format. HyphenationDictionaryCollection holds dictionaries and, given a word and a culture,
 * returns the first non-empty result from the dictionaries of that culture.
 * HyphenationDictionaryBase lowercases the word, splits it at non-letter characters and passes
 * each letter run to the subclass's HyphenizeCore with the run's offset, so every position refers
 * to the full word. OpenOfficeHyphenationDictionary loads patterns into a table keyed by their
 * letters and merges in the values of shorter prefix patterns as it loads them. To hyphenate, it
 * scores each gap of the word framed by dots and reports the gaps with odd scores that lie within
 * the left and right minimums.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Design;
using CYMENEX.IxriVik.Localization;

namespace CYMENEX.IxriVik.API.Native {
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	public class HyphenationDictionaryCollection : ICollection<IHyphenationDictionary>, System.Collections.ICollection, System.Collections.IList, ICollectionEditorSupport {
		/// <summary>
		/// Shared instance returned by Hyphenate when no dictionary of the culture yields a
		/// position, so callers get an empty list rather than null.
		/// </summary>
		static readonly List<int> emptyList = new List<int>();
		readonly List<IHyphenationDictionary> innerList;
		public HyphenationDictionaryCollection() {
			this.innerList = new List<IHyphenationDictionary>();
		}
		#region ICollection<IHyphenationDictionary> Members
		public int Count { get { return innerList.Count; } }
		object System.Collections.ICollection.SyncRoot { get { return ((System.Collections.ICollection)innerList).SyncRoot; } }
		bool System.Collections.ICollection.IsSynchronized { get { return ((System.Collections.ICollection)innerList).IsSynchronized; } }
		bool ICollection<IHyphenationDictionary>.IsReadOnly { get { return false; } }
		#endregion
		/// <summary>
		/// Dictionaries are tried in list order, and only those whose CultureInfo equals the
		/// requested culture are asked; the first non-empty result wins. The LINQ chain is lazy, so
		/// dictionaries after the first success are not called.
		/// </summary>
		internal IList<int> Hyphenate(string word, CultureInfo cultureInfo) {
			return innerList
				.Where(dictionary => dictionary.CultureInfo.Equals(cultureInfo))
				.Select(dictionary => new { dictionary, result = dictionary.Hyphenate(word) })
				.Where(item => item.result.Count != 0)
				.Select(item => item.result)
				.FirstOrDefault() ?? emptyList;
		}
		/// <summary>
		/// Replaces the contents with the other collection's dictionaries; the dictionary objects
		/// are shared by reference, not cloned.
		/// </summary>
		internal void CopyFrom(HyphenationDictionaryCollection hyphenationDictionaryCollection) {
			innerList.Clear();
			innerList.AddRange(hyphenationDictionaryCollection.innerList);
		}
		#region ICollection<IHyphenationDictionary> Members
		public void Add(IHyphenationDictionary item) {
			innerList.Add(item);
		}
		public void Clear() {
			innerList.Clear();
		}
		public bool Contains(IHyphenationDictionary item) {
			return innerList.Contains(item);
		}
		void ICollection<IHyphenationDictionary>.CopyTo(IHyphenationDictionary[] array, int arrayIndex) {
			innerList.CopyTo(array, arrayIndex);
		}
		void System.Collections.ICollection.CopyTo(Array array, int index) {
			((System.Collections.ICollection)innerList).CopyTo(array, index);
		}
		public IEnumerator<IHyphenationDictionary> GetEnumerator() {
			return innerList.GetEnumerator();
		}
		public bool Remove(IHyphenationDictionary item)
		{
			return innerList.Remove(item);
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return innerList.GetEnumerator();
		}
		#endregion
		#region ICollectionEditorSupport Members
		/// <summary>
		/// Used by a collection editor to replace all items. A null array leaves the collection
		/// empty. Each element is cast to IHyphenationDictionary, so an element of another type
		/// throws InvalidCastException after the earlier elements have been added.
		/// </summary>
		void ICollectionEditorSupport.ReplaceItems(object[] items) {
			innerList.Clear();
			if (items == null)
				return;
			foreach (IHyphenationDictionary dictionary in items)
				Add(dictionary);
		}
		#endregion
		#region IList Members
		public bool IsReadOnly { get { return ((System.Collections.IList)innerList).IsReadOnly; } }
		public bool IsFixedSize { get { return ((System.Collections.IList)innerList).IsFixedSize; } }
		public object this[int index] {
			get { return ((System.Collections.IList)innerList)[index]; }
			set { ((System.Collections.IList)innerList)[index] = value; }
		}
		/// <summary>
		/// Non-generic members delegate to the inner List's IList implementation, which rejects
		/// values that are not IHyphenationDictionary with ArgumentException.
		/// </summary>
		public int Add(object value) {
			return ((System.Collections.IList)innerList).Add(value);
		}
		public bool Contains(object value) {
			return ((System.Collections.IList)innerList).Contains(value);
		}
		public int IndexOf(object value) {
			return ((System.Collections.IList)innerList).IndexOf(value);
		}
		public void Insert(int index, object value) {
			((System.Collections.IList)innerList).Insert(index, value);
		}
		public void Remove(object value) {
			((System.Collections.IList)innerList).Remove(value);
		}
		public void RemoveAt(int index) {
			((System.Collections.IList)innerList).RemoveAt(index);
		}
		#endregion
	}
	public abstract class HyphenationDictionaryBase : IHyphenationDictionary {
		/// <summary>
		/// Buffer size for every StreamReader that reads a pattern file.
		/// </summary>
		protected const int MaxBufferSize = 65536;
		/// <summary>
		/// Takes the thread's current culture at construction; the collection's Hyphenate matches
		/// dictionaries by this CultureInfo.
		/// </summary>
		protected HyphenationDictionaryBase()
			: this(CultureInfo.CurrentCulture) {
		}
		string dictionaryPath = string.Empty;
		protected HyphenationDictionaryBase(CultureInfo cultureInfo) {
			this.CultureInfo = cultureInfo;
		}
		#region IHyphenationDictionary Members
		public CultureInfo CultureInfo { get; set; }
		[
		Description("Specifies a path to the dictionary file."),
		EditorAttribute("CYMENEX.IxriVik.Design.FileNameEditor,CYMENEX.IxriVik.Design, Culture=neutral", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral")]
		
		public string DictionaryPath {
			get {
				return dictionaryPath;
			}
			// Assigning a different value calls OnDictionaryPathChanged, which in
			// OpenOfficeHyphenationDictionary loads patterns from the new path; assigning the same
			// string does nothing.
			set {
				if (dictionaryPath == value)
					return;
				dictionaryPath = value;
				OnDictionaryPathChanged(dictionaryPath);
			}
		}
		/// <summary>
		/// Splits the lowercased word at every non-letter character and hyphenates each letter run
		/// separately, adding the run's start as its offset. For "well-known", the runs "well"
		/// (offset 0) and "known" (offset 5) are processed, so a break at index 2 of "known" is
		/// returned as 7. A string made only of non-letters yields an empty list.
		/// </summary>
		public virtual IList<int> Hyphenate(string originalWord) {
			originalWord = originalWord.ToLower();
			List<int> result = new List<int>();
			int length = originalWord.Length;
			int startIndex = 0;
			for (int i = 0; i < length; i++) {
				if(!char.IsLetter(originalWord, i)) {
					int count = i - startIndex;
					if(count > 0)
						result.AddRange(HyphenizePart(originalWord, startIndex, count));
					startIndex = i + 1;
				}
			}
			// startIndex is still 0 only when no non-letter was found, so the whole string is
			// hyphenated in one call.
			if(startIndex == 0)
				return HyphenizeCore(originalWord, 0);
			else {
				// Handles the trailing letter run, which the loop flushes only when a non-letter
				// follows it.
				if(startIndex < length)
					result.AddRange(HyphenizePart(originalWord, startIndex, length - startIndex));
				return result;
			}
		}
		#endregion
		/// <summary>
		/// Cuts out the run and hyphenates it on its own; offset is only added to the results and
		/// is never used to index into the substring.
		/// </summary>
		List<int> HyphenizePart(string originalWord, int offset, int length) {
			originalWord = originalWord.Substring(offset, length);
			return HyphenizeCore(originalWord, offset);
		}
		/// <summary>
		/// Implementations return break positions within originalWord, with offset added to each.
		/// </summary>
		protected abstract List<int> HyphenizeCore(string originalWord, int offset);
		protected abstract void OnDictionaryPathChanged(string newPath);
	}
	public class OpenOfficeHyphenationDictionary : HyphenationDictionaryBase {
		/// <summary>
		/// Defaults used until a pattern file header sets LEFTHYPHENMIN and RIGHTHYPHENMIN.
		/// </summary>
		const int DefaultLeftHyphenMin = 2;
		const int DefaultRightHyphenMin = 2;
		/// <summary>
		/// Letter count of the longest pattern loaded; HyphenizeCore tries no subword longer than
		/// this.
		/// </summary>
		int maxPatternLength;
		/// <summary>
		/// Maps a pattern's letters, with digits removed, to its gap values: index k holds the
		/// value before letter k, and the last index holds the value after the final letter. A
		/// later pattern with the same letters replaces the earlier entry.
		/// </summary>
		readonly Dictionary<string, int[]> patternTable = new Dictionary<string, int[]>();
		int leftHyphenMin = DefaultLeftHyphenMin;
		int rightHyphenMin = DefaultRightHyphenMin;
		public OpenOfficeHyphenationDictionary() {
		}
		/// <summary>
		/// Loads patterns directly without setting DictionaryPath, which stays empty.
		/// </summary>
		public OpenOfficeHyphenationDictionary(string patternFileName) {
			LoadPatterns(patternFileName);
		}
		public OpenOfficeHyphenationDictionary(Stream patternStream) {
			LoadPatterns(patternStream);
		}
		public OpenOfficeHyphenationDictionary(string patternFileName, CultureInfo cultureInfo)
			: base(cultureInfo) {
			LoadPatterns(patternFileName);
		}
		public OpenOfficeHyphenationDictionary(Stream patternStream, CultureInfo cultureInfo)
			: base(cultureInfo) {
			LoadPatterns(patternStream);
		}
		public int LeftHyphenMin {
			get { return leftHyphenMin; }
			set { leftHyphenMin = value; }
		}
		public int RightHyphenMin {
			get { return rightHyphenMin; }
			set { rightHyphenMin = value; }
		}
		protected override void OnDictionaryPathChanged(string newPath) {
			LoadPatterns(newPath);
		}
		/// <summary>
		/// A null or empty name leaves the table unchanged. Patterns are added to the existing
		/// table, which is not cleared.
		/// </summary>
		void LoadPatterns(string fileName) {
			if (fileName == null || fileName.Length == 0)
				return;
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
				LoadPatterns(stream);
			}
		}
		/// <summary>
		/// For a seekable stream, the first line is read as an encoding name. Any exception while
		/// detecting the encoding or reading is rethrown as a FormatException with a localized
		/// message.
		/// </summary>
		void LoadPatterns(Stream stream) {
			if (stream == null)
				return;
			try {
				if(stream.CanSeek) {
					Encoding encoding = GetEncodingFromFile(stream);
					LoadPatternsCore(stream, encoding);
				}
				else
					LoadPatternsCore(stream, EmptyEncoding.Instance);
			} catch {
				throw new FormatException(IxriVikLocalizer.GetString(IxriVikStringId.Msg_InvalidDictionaryFormat));
			}
		}
		void LoadPatternsCore(Stream stream, Encoding encoding) {
			StringBuilder patternBuffer = new StringBuilder();
			string nextPattern;
			// Disposing this reader also closes the stream, including one passed to a Stream
			// constructor.
			StreamReader sr = new StreamReader(stream, encoding ?? EmptyEncoding.Instance, true, MaxBufferSize);
			try {
				// With a resolved encoding, the first line holds its name and is skipped. When the
				// name could not be resolved (null), the first line is read again as the header or
				// as a pattern. The non-seekable path passes a non-null encoding, so its first
				// line is always skipped.
				if (encoding != null)
					nextPattern = sr.ReadLine();
				nextPattern = sr.ReadLine();
				if (nextPattern == null)
					return;
				// A first line that does not start a valid LEFTHYPHENMIN/RIGHTHYPHENMIN header is
				// treated as an ordinary pattern.
				if (!ParsePatternsHeader(sr, nextPattern))
					AddPattern(nextPattern, patternBuffer);
				while ((nextPattern = sr.ReadLine()) != null)
					AddPattern(nextPattern, patternBuffer);
			} finally {
				if (sr != null)
					sr.Dispose();
			}
		}
		/// <summary>
		/// Peeks at the first line with a reader that leaves the stream open. It then rewinds to
		/// position 0 so LoadPatternsCore reads from the start; the rewind is needed because the
		/// reader buffers up to MaxBufferSize bytes ahead. Returns null for an empty first line or
		/// for a name that Encoding.GetEncoding does not know.
		/// </summary>
		Encoding GetEncodingFromFile(Stream stream) {
			string encodingName = string.Empty;
			using(StreamReader encodingPeekReader = new StreamReader(stream, EmptyEncoding.Instance, true, MaxBufferSize, true)) {
				encodingName = encodingPeekReader.ReadLine();
			}
			stream.Position = 0;
			if (string.IsNullOrEmpty(encodingName))
				return null;
			try {
				return Encoding.GetEncoding(encodingName);
			} catch {
				return null;
			}
		}
		/// <summary>
		/// Returns true only when this line is a LEFTHYPHENMIN entry and the next line is a
		/// RIGHTHYPHENMIN entry. leftHyphenMin is already updated if only the first of the two
		/// matches.
		/// </summary>
		bool ParsePatternsHeader(StreamReader sr, string line) {
			int hyphenLimit;
			if (!TryParseHyphenLimit(line, "LEFTHYPHENMIN", out hyphenLimit))
				return false;
			leftHyphenMin = hyphenLimit;
			line = sr.ReadLine();
			if (line == null)
				return false;
			if (!TryParseHyphenLimit(line, "RIGHTHYPHENMIN", out hyphenLimit))
				return false;
			rightHyphenMin = hyphenLimit;
			return true;
		}
		/// <summary>
		/// Accepts lines such as "LEFTHYPHENMIN 2": the key must be the prefix and the line must
		/// have exactly two space-separated tokens, the second parsed as an integer in the
		/// invariant culture.
		/// </summary>
		bool TryParseHyphenLimit(string line, string key, out int result) {
			result = 0;
			if (!line.StartsWith(key))
				return false;
			string[] tokens = line.Split(' ');
			if (tokens.Length != 2 || !int.TryParse(tokens[1], NumberStyles.Float, CultureInfo.InvariantCulture, out result))
				return false;
			return true;
		}
		/// <summary>
		/// Counts the non-digit characters, that is, the letters of a pattern; "1ba2c" gives 3.
		/// </summary>
		int GetPatternStringLength(string pattern) {
			int length = pattern.Length;
			int result = 0;
			for (int i = 0; i < length; i++) {
				char ch = pattern[i];
				if (ch < '0' || ch > '9')
					result++;
			}
			return result;
		}
		/// <summary>
		/// Merges in, from longest to shortest, the values of every shorter prefix of patternString
		/// already in the table, each aligned at position 0. ApplyPatternToSubwords applies only
		/// the longest table entry at each start, so a stored pattern must already carry the values
		/// of its prefixes.
		/// </summary>
		void ApplySubPatterns(string patternString, int[] patternArray) {
			while (patternString.Length > 0) {
				patternString = patternString.Remove(patternString.Length - 1, 1);
				int[] subpattern;
				if (patternTable.TryGetValue(patternString, out subpattern) && subpattern != null)
					ApplyPattern(patternArray, subpattern, 0);
			}
		}
		void AddPattern(string pattern, StringBuilder patternBuffer) {
			if (pattern.Length == 0)
				return;
			int patternStringLength = GetPatternStringLength(pattern);
			// One value per gap: before the first letter, between letters and after the last
			// letter.
			int[] patternArray = new int[patternStringLength + 1];
			maxPatternLength = Math.Max(patternStringLength, maxPatternLength);
			string patternString = CreatePatternString(pattern, patternArray, patternBuffer);
			ApplySubPatterns(patternString, patternArray);
			patternTable[patternString] = patternArray;
		}
		/// <summary>
		/// Strips the digits from pattern into the reused buffer and stores each digit in
		/// patternArray at the gap before the next letter. "1ba2c" yields "bac" with values
		/// [1,0,2,0].
		/// </summary>
		string CreatePatternString(string pattern, int[] patternArray, StringBuilder result) {
			int length = pattern.Length;
			result.Clear();
			int commonPatternPosition = 0;
			for (int i = 0; i < length; i++) {
				int value = GetNumericValue(pattern[i]);
				if (value >= 0)
					patternArray[commonPatternPosition] = value;
				else {
					commonPatternPosition++;
					result.Append(pattern[i]);
				}
			}
			return result.ToString();
		}
		int GetNumericValue(char ch) {
			if (ch < '0' || ch > '9')
				return -1;
			else
				return ch - '0';
		}
		/// <summary>
		/// Raises values element-wise to the maximum with pattern, starting at position; the caller
		/// keeps position + pattern.Length within values.
		/// </summary>
		void ApplyPattern(int[] values, int[] pattern, int position) {
			int patternLength = pattern.Length;
			for (int i = 0; i < patternLength; i++)
				values[i + position] = Math.Max(values[i + position], pattern[i]);
		}
		bool IsOdd(int number) { return (number & 1) == 1; }
		/// <summary>
		/// Tries subwords beginning at subwordsStartIndex, from the longest allowed length down to
		/// 1, and applies only the first one found in the table.
		/// </summary>
		void ApplyPatternToSubwords(int maxSubwordLength, int subwordsStartIndex, int extendedWordLength, string extendedWord, int[] patternCharsValues) {
			maxSubwordLength = Math.Min(maxSubwordLength, extendedWordLength - subwordsStartIndex);
			for (int i = maxSubwordLength; i > 0; i--) {
				string subword = extendedWord.Substring(subwordsStartIndex, i);
				int[] pattern;
				if (patternTable.TryGetValue(subword, out pattern) && pattern != null) {
					ApplyPattern(patternCharsValues, pattern, subwordsStartIndex);
					break;
				}
			}
		}
		/// <summary>
		/// patternChars[i + 1] is the value of the gap before word[i], because index 0 of the
		/// framed word is the leading dot. An odd value marks a break before word[i] when i lies
		/// between LeftHyphenMin and length - RightHyphenMin - 1; for an 8-letter word with both
		/// minimums at 2, i runs from 2 to 5.
		/// </summary>
		List<int> GetHyphenPositions(string word, int offset, int[] patternChars) {
			List<int> result = new List<int>();
			int l = word.Length;
			int m = l - RightHyphenMin - 1;
			for (int i = 0; i < l; i++) {
				bool found = IsOdd(patternChars[i + 1]) && i >= LeftHyphenMin && i <= m;
				if (found)
					result.Add(i + offset);
			}
			return result;
		}
		/// <summary>
		/// Frames the word with dots, which patterns use to match word starts and ends, then
		/// collects gap values from the longest matching pattern at each start. The array has one
		/// slot more than the framed word, so a pattern ending at the final dot still fits.
		/// </summary>
		protected override List<int> HyphenizeCore(string originalWord, int offset) {
			string corWord = "." + originalWord + ".";
			int corWordLength = corWord.Length;
			int[] patternChars = new int[corWordLength + 1];
			int maxLength = Math.Min(corWordLength, maxPatternLength);
			for (int i = 0; i < corWordLength; i++)
				ApplyPatternToSubwords(maxLength, i, corWordLength, corWord, patternChars);
			return GetHyphenPositions(originalWord, offset, patternChars);
		}
	}
}
