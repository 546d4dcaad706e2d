/*
 * Rewinds the stream and parses XML up to the first element. It gives the maximal rating when that
 * element's local name is wordDocument.
 */
using System.IO;
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.Office.Internal;

namespace CYMENEX.IxriVik.Import {
	public class WordMLDocumentRatingCalculator : IFormatRatingCalculator {
		public int Calculate(PreprocessedStream preprocessedStream) {
			if(CheckIsWordML(preprocessedStream.Stream))
				return MimeTypeSignatureRepository.MaximalRating;
			return MimeTypeSignatureRepository.NoMatchRating;
		}
		private bool CheckIsWordML(Stream stream) {
			try {
				stream.Seek(0, System.IO.SeekOrigin.Begin);
				using (XmlReader reader = SafeXml.CreateReader(stream)) {
					// Skips declarations, comments and other nodes until the reader stands on the
					// first element.
					while (reader.NodeType != XmlNodeType.Element) {
						reader.Read();
					}
					reader.MoveToElement();
					// Only the local name is compared, so "w:wordDocument" matches whatever
					// namespace the prefix is bound to.
					if (reader.LocalName == "wordDocument")
						return true;
				}
				return false;
			}
			catch {
				return false;
			}
		}
	}
}
