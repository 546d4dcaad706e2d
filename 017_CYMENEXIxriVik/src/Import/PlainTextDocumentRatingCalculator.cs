/*
 * Detects plain text only from the file name of a FileStream, not from the stream's content.
 */
using System.IO;
using CYMENEX.Office.Internal;

namespace CYMENEX.IxriVik.Import {
	public class PlainTextDocumentRatingCalculator : IFormatRatingCalculator {
		public int Calculate(PreprocessedStream preprocessedStream) {
			if(CheckIsPlainText(preprocessedStream.Stream))
				return MimeTypeSignatureRepository.MaximalRating;
			return MimeTypeSignatureRepository.NoMatchRating;
		}
		private bool CheckIsPlainText(Stream stream) {
			FileStream fileStream = stream as FileStream;
			// Streams that are not FileStreams, such as memory or network streams, never match.
			if (fileStream == null)
				return false;
			string ext = Path.GetExtension(fileStream.Name);
			// The comparison is exact and case-sensitive, so "notes.TXT" or a name with no
			// extension gives no match.
			return ext == ".txt";
		}
	}
}
