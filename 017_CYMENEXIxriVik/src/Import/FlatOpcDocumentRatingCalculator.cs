/*
 * Rates a stream as a flat OPC XML package of the type named by ContentType. Streams with the
 * compound-file signature go to the base class's encrypted rating. Others are parsed as XML and
 * score 32767 when a part with the wanted content type is found, and 0 otherwise, including on any
 * exception.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml;
using CYMENEX.Office.Internal;
using CYMENEX.Utils;
using CYMENEX.Utils.Zip;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Import.Doc;

namespace CYMENEX.IxriVik.Import {
	public class FlatOpcDocumentRatingCalculator : OpenXmlDocumentRatingCalculator {
		protected override string ContentType {
			get { return "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml"; }
		}
		public override int Calculate(PreprocessedStream preprocessedStream) {
			if (preprocessedStream.CheckSignature(DocConstants.CompaundFileSignature))
				return CalcEncryptedRating(preprocessedStream);
			return CalcNotEncryptedRating(preprocessedStream);
		}
		protected override int CalcNotEncryptedRating(PreprocessedStream preprocessedStream) {
			Stream stream = preprocessedStream.Stream;
			try {
				stream.Seek(0, SeekOrigin.Begin);
				using (XmlReader reader = SafeXml.CreateReader(stream)) {
					if (!IsFlatOpcFileStream(reader))
						return 0;
					reader.Read();
					if (SearchForContentType(reader))
						return 32767;
					return 0;
				}
			}
			catch {
				return 0;
			}
		}
		/// <summary>
		/// Moves to the first element and accepts the stream only if that element's local name is
		/// package.
		/// </summary>
		private bool IsFlatOpcFileStream(XmlReader reader) {
			while (reader.NodeType != XmlNodeType.Element) {
				reader.Read();
			}
			reader.MoveToElement();
			if (reader.LocalName == "package")
				return true;
			return false;
		}
		/// <summary>
		/// Walks the package's children one element at a time. A non-part element ends the search
		/// with false, and Skip moves past a part that does not match, whole subtree included, to
		/// its next sibling.
		/// </summary>
		private bool SearchForContentType(XmlReader reader) {
			while(true) {
				if (reader.EOF)
					return false;
				if (reader.NodeType != XmlNodeType.Element) {
					reader.Read();
				}
				else {
					reader.MoveToElement();
					if (reader.LocalName != "part")
						return false;
					string contentType = reader.GetAttribute("contentType", "http://schemas.microsoft.com/office/2006/xmlPackage");
					if (String.Compare(contentType, ContentType, StringComparison.InvariantCultureIgnoreCase) == 0)
						return true;
					reader.Skip();
				}
			}
		}
	}
}
