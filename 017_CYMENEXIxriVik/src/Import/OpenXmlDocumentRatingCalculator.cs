/*
 * Rates a stream as a word-processing OpenXml package. If the preprocessed stream exposes zip
 * entries, the rating is the sum of per-entry scores. Otherwise the stream must be a compound file
 * that holds both an encryption-info stream and an encrypted-package stream to get the maximal
 * rating. ContentType and the rating methods are virtual, so a derived calculator can look for a
 * different main-part type.
 */
using System;
using System.IO;
using System.Text;
using CYMENEX.Office.Internal;
using CYMENEX.Office.Utils;
using CYMENEX.Utils.Zip;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Import.Doc;

namespace CYMENEX.IxriVik.Import {
	public class OpenXmlDocumentRatingCalculator : IFormatRatingCalculator {
		public virtual int Calculate(PreprocessedStream preprocessedStream) {
			if (preprocessedStream.ZipFiles != null) {
				// Zip entries mean an unencrypted package. An encrypted package is not a zip, so
				// it goes down the compound-file path instead.
				return CalcNotEncryptedRating(preprocessedStream);
			}
			return CalcEncryptedRating(preprocessedStream);
		}
		protected virtual string ContentType {
			// The [Content_Types].xml entry must contain this main-part type for a package to earn
			// the maximal rating.
			get { return "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml"; }
		}
		protected virtual int CalcNotEncryptedRating(PreprocessedStream preprocessedStream) {
			int rating = 0;
			foreach (InternalZipFile entry in preprocessedStream.ZipFiles) {
				rating += AnalyzeEntry(preprocessedStream, entry);
			}
			return rating;
		}
		int AnalyzeEntry(PreprocessedStream preprocessedStream, InternalZipFile entry) {
			string filename = entry.FileName;
			// The name tests run in order and the first match wins. For example,
			// word/_rels/document.xml.rels scores 1 from the .rels test and never reaches the
			// document.xml test.
			if (filename.Contains(".rels"))
				return 1;
			if (filename.Contains("document.xml"))
				return 1;
			// Only this entry's content is read. If it lacks ContentType, or reads as empty, it
			// falls through to NoMatchRating.
			if (filename.Contains("[Content_Types].xml")) {
				string s = preprocessedStream.ReadEntryContent(entry, Encoding.ASCII);
				if (!String.IsNullOrEmpty(s) && s.Contains(ContentType)) {
					return MimeTypeSignatureRepository.MaximalRating;
				}
			}
			return MimeTypeSignatureRepository.NoMatchRating;
		}
		protected int CalcEncryptedRating(PreprocessedStream preprocessedStream) {
			// A stream without the compound-file signature is rejected before any package parsing.
			if (!preprocessedStream.CheckSignature(DocConstants.CompaundFileSignature))
				return MimeTypeSignatureRepository.NoMatchRating;
			// Rewinds so the package reader starts from byte zero, whatever position the signature
			// check left.
			preprocessedStream.Stream.Seek(0, SeekOrigin.Begin);
			try {
				PackageFileReader reader = new PackageFileReader(preprocessedStream.Stream, false);
				// Both named streams must be present. Missing either one gives no match.
				if (reader.GetCachedPackageFileReader(@"\EncryptionInfo") == null)
					return MimeTypeSignatureRepository.NoMatchRating;
				if (reader.GetCachedPackageFileReader(@"\EncryptedPackage") == null)
					return MimeTypeSignatureRepository.NoMatchRating;
				return MimeTypeSignatureRepository.MaximalRating;
			}
			finally {
				// The finally rewinds on every exit. An exception from the package reader is not
				// caught here and reaches the caller.
				preprocessedStream.Stream.Seek(0, SeekOrigin.Begin);
			}			
		}
	}
}
