/*
 * Rates a stream as XAML from 0 to 2. It makes two separate reader passes, and each pass adds 1 if
 * it finds its element name: FlowDocument or Section.
 */
using System.IO;
using System.Xml;
using CYMENEX.Office.Internal;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Import {
	public class XamlDocumentRatingCalculator : IFormatRatingCalculator {
		public int Calculate(PreprocessedStream preprocessedStream) {
			int rating = 0;
			// The start position is saved so that the second pass can reread the same bytes.
			long originalStreamPosition = preprocessedStream.Stream.Position;
			using (XmlReader reader = this.CreateXmlReader(preprocessedStream.Stream)) {
				if (ReadToRootElement(reader, "FlowDocument"))
					rating++;
			}
			// The first reader has consumed the stream, so without this seek the Section search
			// would start past the data.
			preprocessedStream.Stream.Seek(originalStreamPosition, SeekOrigin.Begin);
			using (XmlReader reader = this.CreateXmlReader(preprocessedStream.Stream)) {
				if (ReadToRootElement(reader, "Section"))
					rating++;
			}
			return rating;
		}
		XmlReader CreateXmlReader(Stream stream) {
			return SafeXml.CreateReader(stream, delegate(XmlReaderSettings settings) {
				// Comments and whitespace are skipped, so they do not get in the way of the
				// element search.
				settings.IgnoreComments = true;
				settings.IgnoreWhitespace = true;
			} );
		}
		bool ReadToRootElement(XmlReader reader, string name) {
			try {
				// ReadToFollowing matches any later element with this qualified name, not only the
				// root. A parse error ends the search and returns false.
				return reader.ReadToFollowing(name);
			}
			catch {
				return false;
			}
		}
	}
}
