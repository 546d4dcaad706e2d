/*
 * Reads the whole stream as text and gives the maximal rating when any of three MIME type markers
 * appears in it. The stream is rewound afterward.
 */
using System;
using System.IO;
using CYMENEX.Office.Internal;
using CYMENEX.Utils;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.IxriVik.Import {
	public class MhtDocumentRatingCalculator : IFormatRatingCalculator {
		public int Calculate(PreprocessedStream preprocessedStream) {
			if (CheckIsMht(preprocessedStream.Stream)) 
				return MimeTypeSignatureRepository.MaximalRating;
			return MimeTypeSignatureRepository.NoMatchRating;
		}
		private bool CheckIsMht(Stream stream) {
			try {
				StreamReader reader = new StreamReader(stream, EmptyEncoding.Instance, true);
				string fileString = reader.ReadToEnd();
				// Each test is a case-sensitive substring search anywhere in the text. For
				// example, a header such as "Content-Type: multipart/related;" matches.
				List<string> usualStrings = new List<string>() { "multipart/related", "application/x-mimearchive", "message/rfc822" };
				return usualStrings.Any((s) => fileString.Contains(s));
			}
			finally {
				// The finally rewinds to the start on every exit, including an exception from
				// reading, so later calculators read from byte zero.
				stream.Seek(0, SeekOrigin.Begin);
			}
		}
	}
}
