/*
 * Splits a formatted text run into a flat list of text and tag items. It scans the text once and
 * switches between text and tag mode at each angle bracket. Tag contents are split on spaces into
 * a name and attributes, attributes on '=' into key and value, and keys on ':' into prefix and
 * name. Quoted spans stay whole in every split.
 */
namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using CYMENEX.SyvoRia.Model;

	#endregion

	public class FormattedDataParser {
		public IList<IFormattedDataItem> Parse(string text) {
			List<IFormattedDataItem> list = new List<IFormattedDataItem>();
			if (!String.IsNullOrEmpty(text)) {
				// A whole CDATA wrapper becomes one text item with its 9-character opening and
				// 3-character closing removed; for example "<![CDATA[ab]]>" has length 14 and
				// gives Substring(9, 2), which is "ab".
				if (text.Length > 12 && text.StartsWith("<![CDATA[") && text.EndsWith("]]>")) {
					FormattedDataText textItem = new FormattedDataText(text.Substring(9, text.Length - 12));
					list.Add(textItem);
					return list;
				}
				bool isTag = false;
				StringBuilder builder = new StringBuilder();
				for (int i = 0; i < text.Length; ++i) {
					char ch = text[i];
					if (IsBracket(ch)) {
						// Throws on '<' inside a tag or on '>' outside one, so tags cannot nest.
						if (IsOpenBracket(ch) == isTag)
							throw new InvalidDataException("Unbalanced tag brackets");
						// Each bracket ends the current run; CreateItem returns null for an empty
						// run, such as the one between "><".
						IFormattedDataItem item1 = CreateItem(builder, isTag);
						if (item1 != null)
							list.Add(item1);
						builder.Clear();
						isTag = IsOpenBracket(ch);
					}
					else
						builder.Append(ch);
				}
				// Flushes any text after the last '>'; a tag that is still open and has content is
				// rejected instead.
				if (builder.Length > 0) {
					if (isTag)
						throw new InvalidDataException("Unclosed tag");
					IFormattedDataItem item2 = CreateItem(builder, isTag);
					if (item2 != null)
						list.Add(item2);
				}
			}
			return list;
		}
		bool IsBracket(char ch) {
			return ch == '<' || ch == '>';
		}
		bool IsOpenBracket(char ch) {
			return ch == '<';
		}
		IFormattedDataItem CreateItem(StringBuilder sb, bool isTag) {
			if (sb.Length == 0)
				return null;
			string text = sb.ToString();
			if (!isTag)
				return new FormattedDataText(text);
			// For "font face='A b'" this gives "font" and "face='A b'", because a space inside
			// quotes is not treated as a delimiter.
			List<string> list = SplitContent(text, ' ');
			FormattedDataTag tag = new FormattedDataTag(list[0]);
			for (int i = 1; i < list.Count; i++)
				AddAttribute(tag, list[i]);
			return tag;
		}
		List<string> SplitContent(string text, char delimiter) {
			List<string> result = new List<string>();
			char quote = '\0';
			bool inQuote = false;
			StringBuilder sb = new StringBuilder();
			foreach (char ch in text) {
				if (inQuote) {
					if (ch == quote)
						inQuote = false;
					sb.Append(ch);
				}
				else {
					// The opening quote is appended to the token, so values keep their quotes
					// until StripQuotation removes them.
					if (ch == '"' || ch == '\'') {
						quote = ch;
						inQuote = true;
					}
					if (ch == delimiter) {
						if (sb.Length > 0) {
							result.Add(sb.ToString());
							sb.Clear();
						}
					}
					else
						sb.Append(ch);
				}
			}
			if (sb.Length > 0) {
				if (inQuote)
					throw new InvalidDataException("Unclosed quotation");
				result.Add(sb.ToString());
			}
			return result;
		}
		void AddAttribute(FormattedDataTag tag, string text) {
			List<string> keyValue = SplitContent(text, '=');
			if (keyValue.Count == 1)
				tag.Attributes.Add(CreateAttribute(keyValue[0]), String.Empty);
			else if (keyValue.Count == 2)
				tag.Attributes.Add(CreateAttribute(keyValue[0]), StripQuotation(keyValue[1]));
			else
				throw new InvalidDataException("Invalid attribute");
		}
		FormattedDataAttr CreateAttribute(string text) {
			// With a prefix, as in "x:size", the part after the colon is passed first and the
			// prefix second.
			string[] parts = text.Split(':');
			if (parts.Length == 1)
				return new FormattedDataAttr(parts[0]);
			else if (parts.Length == 2)
				return new FormattedDataAttr(parts[1], parts[0]);
			else
				throw new InvalidDataException("Invalid namespace:name pair");
		}
		string StripQuotation(string text) {
			if (!String.IsNullOrEmpty(text) && (text[0] == '"' || text[0] == '\'')) {
				return text.Substring(1, text.Length - 2);
			}
			else
				return text;
		}
	}
}
