/*
 * Splits text into lines at CR, LF or CRLF, and joins lines back together with CRLF, so line
 * content round-trips while every break becomes CRLF.
 */
using System.Collections;
using System.Text;

namespace CYMENEX.XtraEditors {
	public class LinesConverter {
		public static string[] TextToLines(string text) {
			ArrayList list = new ArrayList();
			for(int start = 0; start < text.Length; ) {
				int end;
				for(end = start; end < text.Length; end++) {
					char ch = text[end];
					if(ch == '\r' || ch == '\n')
						break;
				}
				string item = text.Substring(start, end - start);
				list.Add(item);
				// A CR directly followed by LF counts as one break, so "a\r\nb\n" yields "a", "b",
				// and then "" from the trailing-break check below.
				if(end < text.Length && text[end] == '\r')
					end++;
				if(end < text.Length && text[end] == '\n')
					end++;
				start = end;
			}
			if(text.Length > 0) {
				if(text[text.Length - 1] == '\r' || text[text.Length - 1] == '\n')
					list.Add(string.Empty);
			}
			return (string[])list.ToArray(typeof(string));
		}
		public static string LinesToText(string[] value) {
			// Null or empty input gives empty text.
			if(value == null || value.Length == 0)
                return string.Empty;
			StringBuilder b = new StringBuilder(value[0]);
			for(int i = 1; i < value.Length; i++) {
				b.Append("\r\n");
				b.Append(value[i]);
			}
			return b.ToString();
		}
	}
}
