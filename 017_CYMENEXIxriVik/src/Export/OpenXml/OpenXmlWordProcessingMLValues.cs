/*
 * Pairs a camel-case value with its hyphenated lower-case spelling, plus an optional alternative
 * pair, so a lookup accepts any of these spellings. The hyphenated form is derived unless given,
 * and a static class exposes predefined pairs.
 */
namespace CYMENEX.IxriVik.Export.OpenXml {
	using System;
	using System.Text;

	#region WordProcessingMLValue

	public class WordProcessingMLValue
	{
		readonly string openXmlValue;
		readonly string wordMLValue;
		string alternativeOpenXmlValue;
		string alternativeWordMLValue;

		public WordProcessingMLValue(string openXmlValue)
		{
			this.openXmlValue = openXmlValue;
			this.wordMLValue = ConvertToWordML(openXmlValue);
		}
		/// <summary>
		/// Uses the second spelling as given, with no conversion.
		/// </summary>
		public WordProcessingMLValue(string openXmlValue, string wordMLValue)
		{
			this.openXmlValue = openXmlValue;
			this.wordMLValue = wordMLValue;
		}

		/// <summary>
		/// Puts a hyphen before each upper-case letter and lowers it, so "readOnly" becomes
		/// "read-only"; a leading capital gives a leading hyphen, as "ReadOnly" gives "-read-only".
		/// </summary>
		string ConvertToWordML(string openXmlValue)
		{
			int count = openXmlValue.Length;
			System.Text.StringBuilder sb = new StringBuilder(count);
			for (int i = 0; i < count; i++)
			{
				char ch = openXmlValue[i];
				if (Char.IsUpper(ch))
				{
					sb.Append('-');
					sb.Append(Char.ToLowerInvariant(ch));
				}
				else
					sb.Append(ch);
			}
			return sb.ToString();
		}

		public string OpenXmlValue { get { return openXmlValue; } }
		public string WordMLValue { get { return wordMLValue; } }

		public string AlternativeOpenXmlValue { get { return alternativeOpenXmlValue; } }
		public string AlternativeWordMLValue { get { return alternativeWordMLValue; } }

		/// <summary>
		/// Both alternative strings stay null until this is called, and a later call replaces them.
		/// </summary>
		public void SetAlternativeValue(string openXmlValue)
		{
			alternativeOpenXmlValue = openXmlValue;
			alternativeWordMLValue = ConvertToWordML(openXmlValue);
		}
		public bool HasValue(string value)
		{
			// Uses case-sensitive ordinal string equality against all four spellings.
			return OpenXmlValue == value || WordMLValue == value || AlternativeOpenXmlValue == value || AlternativeWordMLValue == value;
		}
	}
	#endregion
	#region WordProcessingMLValues
	public static class WordProcessingMLValues
	{
		public static WordProcessingMLValue ReadOnly { get; } = new WordProcessingMLValue("readOnly", "read-only");
		public static WordProcessingMLValue TrackChanges { get; } = new WordProcessingMLValue("trackedChanges", "tracked-changes");
	}
	#endregion
}
