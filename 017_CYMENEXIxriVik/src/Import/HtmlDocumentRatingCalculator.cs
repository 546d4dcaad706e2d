using System.IO;
using CYMENEX.Office.Internal;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Import.Html;

namespace CYMENEX.IxriVik.Import {
	public class HtmlDocumentRatingCalculator : IFormatRatingCalculator {
		/// <summary>
		/// Rates a stream as HTML from its first parsed element only. An opening tag or a comment
		/// earns a fixed positive rating, and anything else gets the no-match rating.
		/// </summary>
		public int Calculate(PreprocessedStream preprocessedStream) {
			if(CheckIsHtml(preprocessedStream.Stream))
				return 16383;
			return MimeTypeSignatureRepository.NoMatchRating;
		}
		private bool CheckIsHtml(Stream stream) {
			try {
				// The 65536 is the reader's buffer size, and true turns on byte-order-mark
				// detection.
				StreamReader inputStream = new StreamReader(stream, EmptyEncoding.Instance, true, 65536);
				HtmlParser parser = new HtmlParser();
				HtmlElement element = parser.ParseNext(inputStream);
				if (element != null && (element.ElementType == HtmlElementType.OpenTag || element.ElementType == HtmlElementType.Comment))
					return true;
				return false;
			}
			catch {
				return false;
			}
		}
	}
}
