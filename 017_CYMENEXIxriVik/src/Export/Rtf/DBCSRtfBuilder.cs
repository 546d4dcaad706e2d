/*
 * Builder for double-byte code pages, which refuses single-byte encodings in its constructor.
 */
using System.Text;
using CYMENEX.Office.Utils;
namespace CYMENEX.IxriVik.Export.Rtf {
	public class DBCSRtfBuilder : RtfBuilder {
		public DBCSRtfBuilder(Encoding encoding) : base(encoding) {
			if(Encoding.IsSingleByte)
				Exceptions.ThrowArgumentException("encoding", encoding);
		}
		protected override void AppendUnicodeCompatibleCharCore(int code, char ch) {
			if(Encoding.GetByteCount(new char[] { ch }) > 1)
				UnicodeTextBuilder.AppendFormat("\\u{0}?", code);
			else
				base.AppendUnicodeCompatibleCharCore(code, ch);
		}
	}
}
