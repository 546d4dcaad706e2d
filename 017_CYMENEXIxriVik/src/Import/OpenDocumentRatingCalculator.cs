/*
 * Rates a zip-based stream as an OpenDocument text package. It scores each zip entry and sums the
 * scores.
 */
using System;
using System.Text;
using CYMENEX.Office.Internal;
using CYMENEX.Utils;
using CYMENEX.Utils.Zip;
using CYMENEX.Utils.SevenZip.Compression.RangeCoder;
using CYMENEX.Utils.Zip.Compression.Streams;

namespace CYMENEX.IxriVik.Import {
	public class OpenDocumentRatingCalculator : IFormatRatingCalculator {
		public int Calculate(PreprocessedStream preprocessedStream) {
			// When the stream has no zip entries, it cannot be a package, so it gets no match at
			// once.
			if(preprocessedStream.ZipFiles == null)
				return MimeTypeSignatureRepository.NoMatchRating;
			int count = 0;
			Func<InternalZipFile, int> func = (entry) => {
				string filename = entry.FileName;
				// Any entry whose name contains content.xml adds 1, and its content is not read.
				if(filename.Contains("content.xml"))
					return 1;
				// Every other entry is read as ASCII. It contributes the maximal rating if it
				// holds the text-document MIME type, and NoMatchRating otherwise. For example, a
				// package with content.xml and an entry holding that type scores 1 plus the
				// maximal rating, plus NoMatchRating for each remaining entry.
				string s = preprocessedStream.ReadEntryContent(entry, Encoding.ASCII);
				if(!string.IsNullOrEmpty(s) && s.Contains("application/vnd.oasis.opendocument.text")) {
					return MimeTypeSignatureRepository.MaximalRating;
					}
				return MimeTypeSignatureRepository.NoMatchRating;
				};
			foreach(InternalZipFile entry in preprocessedStream.ZipFiles) {
				count+=func(entry);
				}
			return count;
		}
	}
}
