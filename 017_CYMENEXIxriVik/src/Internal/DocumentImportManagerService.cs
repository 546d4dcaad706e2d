/*
 * Registers document importers, each with an optional rating calculator, and detects a stream's
 * document format from a file stream's extension or by scoring its content. RegisterImporter adds
 * the importer to the base service and keeps its calculator keyed by the importer's format;
 * UnregisterImporter drops both. CalculateDocumentFormatRating runs every stored calculator over
 * one preprocessed stream and sorts the results. DetectFormat takes the top entry.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Import;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Import.Html;
using CYMENEX.IxriVik.Import.Mht;
using CYMENEX.IxriVik.Import.OpenDocument;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Import.Rtf;
using CYMENEX.IxriVik.Import.WordML;
using CYMENEX.IxriVik.Import.Xaml;
using CYMENEX.IxriVik.Import.Doc;

#endregion
#pragma warning disable 1591

namespace CYMENEX.IxriVik.Internal {
	#region DocumentImportManagerService
	public class DocumentImportManagerService : ImportManagerService<DocumentFormat, bool>, IDocumentImportManagerService, IDocumentFormatRatingService, IFormatDetectorService {
		/// <summary>
		/// Holds one calculator per format. Dictionary.Add throws if a second calculator is
		/// registered for a format already present. Importers registered without a calculator get
		/// no entry and are never scored.
		/// </summary>
		readonly Dictionary<DocumentFormat, IFormatRatingCalculator> ratingCalculators = new Dictionary<DocumentFormat, IFormatRatingCalculator>();
		public DocumentImportManagerService() {
		}
		protected override void RegisterNativeFormats() {
			RegisterImporter(new RtfDocumentImporter(), new RtfDocumentRatingCalculator());
			RegisterImporter(new DocDocumentImporter(), new DocDocumentRatingCalculator());
			RegisterImporter(new HtmlDocumentImporter(), new HtmlDocumentRatingCalculator());
			RegisterImporter(new MhtDocumentImporter(), new MhtDocumentRatingCalculator());
			RegisterImporter(new OpenXmlDocumentImporter(), new OpenXmlDocumentRatingCalculator());
			RegisterImporter(new DocmDocumentImporter(), new DocmDocumentRatingCalculator());
			RegisterImporter(new DotxDocumentImporter(), new DotxDocumentRatingCalculator());
			RegisterImporter(new DotmDocumentImporter(), new DotmDocumentRatingCalculator());
			RegisterImporter(new OpenDocumentImporter(), new OpenDocumentRatingCalculator());
			RegisterImporter(new DotDocumentImporter(), new DotDocumentRatingCalculator());
			RegisterImporter(new WordMLDocumentImporter(), new WordMLDocumentRatingCalculator());
			RegisterImporter(new FlatOpcDocumentImporter(), new FlatOpcDocumentRatingCalculator());
			RegisterImporter(new FlatOpcTemplateDocumentImporter(), new FlatOpcTemplateDocumentRatingCalculator());
			RegisterImporter(new FlatOpcMacroEnabledDocumentImporter(), new FlatOpcMacroEnabledDocumentRatingCalculator());
			RegisterImporter(new FlatOpcMacroEnabledTemplateDocumentImporter(), new FlatOpcMacroEnabledTemplateDocumentRatingCalculator());
			RegisterImporter(new EPubDocumentImporter(), new EPubDocumentRatingCalculator());
			RegisterImporter(new PlainTextDocumentImporter(), new PlainTextDocumentRatingCalculator());
		}
		/// <summary>
		/// Passing a null calculator still registers the importer for extension lookup, but leaves
		/// it out of content rating.
		/// </summary>
		public override void RegisterImporter(IImporter<DocumentFormat, bool> importer) {
			RegisterImporter(importer, null);
		}
		public void RegisterImporter(IImporter<DocumentFormat, bool> importer, IFormatRatingCalculator calculator) {
			base.RegisterImporter(importer);
			if (calculator != null)
				ratingCalculators.Add(importer.Format, calculator);
		}
		public override void UnregisterImporter(IImporter<DocumentFormat, bool> importer) {
			base.UnregisterImporter(importer);
			// Dictionary.Remove returns false instead of throwing when the format had no
			// calculator.
			ratingCalculators.Remove(importer.Format);
		}
		/// <summary>
		/// Only a FileStream carries a name, so any other stream gives Undefined. For example,
		/// "Report.DOCX" becomes "docx", while a name with no extension gives Undefined.
		/// </summary>
		public DocumentFormat TryDetectFormatByFileName(Stream stream) {
			FileStream fileStream = stream as FileStream;
			if (fileStream == null)
				return DocumentFormat.Undefined;
			string extension = Path.GetExtension(fileStream.Name).TrimStart('.').ToLower();
			if (string.IsNullOrEmpty(extension))
				return DocumentFormat.Undefined;
			return GetFormatByExtension(@extension);
		}
		/// <summary>
		/// Counts the registered importers whose filter lists the extension and keeps the format of
		/// the last match.
		/// </summary>
		private DocumentFormat GetFormatByExtension(string extension) {
			if (string.IsNullOrEmpty(@extension))
				return DocumentFormat.Undefined;
			int ext = 0;
			DocumentFormat df = DocumentFormat.Undefined;
			List<IImporter<DocumentFormat, bool>> importers = GetImporters();
			int count = importers.Count;
			for (int i = 0; i < count; i++) {
				FileExtensionCollection extensions = importers[i].Filter.Extensions;
				if (extensions.IndexOf(@extension) < 0)
					continue;
				df = importers[i].Format;
				ext++;
			}
			// A format is returned only for exactly one match. Zero matches, or an extension
			// shared by two importers (ext = 2), give Undefined.
			if (ext == 1)
				return df;
			return DocumentFormat.Undefined;
		}
		/// <summary>
		/// An invalid stream yields a single Undefined entry with rate 0. Otherwise only positive
		/// rates are kept, and PlainText with rate 0 is the fallback when none qualify.
		/// </summary>
		public IList<FormatRating<DocumentFormat>> CalculateDocumentFormatRating(Stream stream) {
			List<FormatRating<DocumentFormat>> sorts = new List<FormatRating<DocumentFormat>>();
			PreprocessedStream preprocessedStream = new PreprocessedStream(stream);
			if (!preprocessedStream.ValidateStream()) {
				sorts.Add(new FormatRating<DocumentFormat>(DocumentFormat.Undefined, 0));
				return sorts;
			}
			preprocessedStream.Process();
			foreach (KeyValuePair<DocumentFormat, IFormatRatingCalculator> i in ratingCalculators) {
				IFormatRatingCalculator calculator = (IFormatRatingCalculator)i.Value;
				FormatRating<DocumentFormat> fm = new FormatRating<DocumentFormat>(i.Key, calculator.Calculate(preprocessedStream));
				if (fm.Rate > 0)
					sorts.Add(fm);
				// Reset runs after every calculator, so each one reads the preprocessed stream
				// from the same state.
				preprocessedStream.Reset();
			}
			if (sorts.Count == 0)
				sorts.Add(new FormatRating<DocumentFormat>(DocumentFormat.PlainText, 0));
			// Subtracting f1 from f2 sorts descending, so rates 10 and 40 come out as 40, 10.
			// List.Sort is not stable, so equal rates have no guaranteed order.
			sorts.Sort((FormatRating<DocumentFormat> f1, FormatRating<DocumentFormat> f2) => f2.Rate - f1.Rate);
			return sorts;
		}
		/// <summary>
		/// The rating list always holds at least one entry, so this returns its first format: the
		/// highest rated, or the Undefined or PlainText fallback.
		/// </summary>
		public DocumentFormat DetectFormat(Stream stream) {
			IList<FormatRating<DocumentFormat>> sorts = CalculateDocumentFormatRating(stream);
			if (sorts.Count > 0)
				return sorts[0].DocumentFormat;
			return DocumentFormat.Undefined;
		}
	}
	#endregion
}
#pragma warning restore 1591
