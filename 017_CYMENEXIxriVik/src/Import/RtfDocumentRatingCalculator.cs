/*
 * Gives the maximal rating when the preprocessed stream's signature check accepts a fixed byte
 * sequence, and the no-match rating otherwise.
 */
using CYMENEX.Office.Internal;

namespace CYMENEX.IxriVik.Import {
	public class RtfDocumentRatingCalculator : IFormatRatingCalculator {
		static readonly byte[] rtfSignature = new byte[] { 0x7b, 0x5c, 0x72, 0x74, 0x66 };
		public int Calculate(PreprocessedStream preprocessedStream) {
			if(preprocessedStream.CheckSignature(rtfSignature))
				return MimeTypeSignatureRepository.MaximalRating;
			return MimeTypeSignatureRepository.NoMatchRating;
		}
	}
}
