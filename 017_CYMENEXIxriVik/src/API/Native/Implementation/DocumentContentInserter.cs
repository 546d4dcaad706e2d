/*
 * Inserts content into a piece table at a log position, through one abstract entry point with
 * subclasses for plain text, single-line text, RTF or HTML strings, an imported stream, or a
 * copied document range. InsertContent wraps the work in a BeginUpdate/EndUpdate pair and
 * delegates to InsertContentCore. In append mode it first adds a paragraph at the document end and
 * sets HasAdditionalParagraph while the core step runs. It then copies formatting onto the last
 * paragraph and deletes one character. Model-based inserters build a separate source
 * DocumentModel, may copy the target section's properties onto its last section, and pass it to an
 * insert command along with the base class flags.
 */
using System.IO;
using CYMENEX.Office.Model;
using CYMENEX.Office.Services;
using CYMENEX.IxriVik.Import;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Services;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	using CYMENEX.IxriVik.Forms.SpellChecking;
	using CYMENEX.IxriVik.Internal;
	using CYMENEX.IxriVik.Localization;
	using CYMENEX.IxriVik.Model.History.ContentInsert;
	using System;

	#region DocumentContentInserter
	/// <summary>
	/// Subclasses supply CanInsertContent, which gates the whole insertion, and InsertContentCore.
	/// The base keeps the append and merge-reset choices and a temporary extra-paragraph flag that
	/// model-based subclasses read during the core step.
	/// </summary>
	public abstract class DocumentContentInserter {
		bool append;
		readonly bool resetMerging;
		/// <summary>
		/// Set only between adding the extra paragraph and deleting a character again in the append
		/// path of InsertContent.
		/// </summary>
		bool hasAdditionalParagraph;
		#region Ctors
		protected DocumentContentInserter(bool resetMerging) {
			this.resetMerging = resetMerging;
		}
		protected DocumentContentInserter()
			: this(false) {
		}
		#endregion
		#region Properties
		public bool Append { get { return append; } set { append = value; } }
		internal bool HasAdditionalParagraph { get { return hasAdditionalParagraph; } }
		public bool SuppressCopySectionProperties { get; set; }
		#endregion
		/// <summary>
		/// Default answer for inserters that do not override it. The stream and range inserters
		/// replace it with the Word-like rule below, and DocumentModelContentInserter consults it
		/// before copying target section properties.
		/// </summary>
		public virtual bool ShouldApplyTargetSectionPropertiesToLastInsertedSection(PieceTable targetPieceTable) {
			return false;
		}
		/// <summary>
		/// Non-main piece tables answer true. Outside append mode the answer is whether the target
		/// has any content: start 0 and end 5 give 5 &gt; 0, true, and an empty target gives false.
		/// In append mode it measures the last section: if its first paragraph starts at 10 and its
		/// last ends at 11, the span of 1 gives false, while an end of 20 gives true.
		/// </summary>
		protected bool ShouldApplyTargetSectionPropertiesToLastInsertedSectionWordLike(PieceTable targetPieceTable) {
			if (!targetPieceTable.IsMain)
				return true;
			if (!Append)
				return targetPieceTable.DocumentEndLogPosition - targetPieceTable.DocumentStartLogPosition > 0;
			Section section = targetPieceTable.DocumentModel.Sections.Last;
			Paragraph firstParagraph = targetPieceTable.Paragraphs[section.FirstParagraphIndex];
			Paragraph lastParagraph = targetPieceTable.Paragraphs[section.LastParagraphIndex];
			if (lastParagraph.EndLogPosition - firstParagraph.LogPosition > 1)
				return true;
			return false;
		}
		/// <summary>
		/// Returns false without opening an update when CanInsertContent refuses. Otherwise every
		/// path runs inside one BeginUpdate/EndUpdate pair, which is closed even if the core step
		/// throws.
		/// </summary>
		public bool InsertContent(PieceTable pieceTable, DocumentLogPosition logPosition) {
			if (!CanInsertContent())
				return false;
			pieceTable.DocumentModel.BeginUpdate();
			try {
				if (Append) {
					// A new paragraph is added at the document end first, so at least two
					// paragraphs exist when CopyFormatting indexes the next-to-last one.
					pieceTable.InsertParagraph(pieceTable.DocumentEndLogPosition);
					hasAdditionalParagraph = true;
					// The caller's position is moved one forward to account for the paragraph
					// inserted above.
					bool result = InsertContentCore(pieceTable, logPosition + 1);
					// Runs after the core insertion, so the last run and paragraph take the
					// formatting of the ones before them.
					CopyFormatting(pieceTable);
					Paragraph lastParagraph = pieceTable.Paragraphs.Last;
					// Removes the one character just before the start of the last paragraph, which
					// ends the paragraph before it.
					pieceTable.DeleteContent(lastParagraph.LogPosition - 1, 1, DeleteContentFlags.None);
					hasAdditionalParagraph = false;
					return result;
				}
				// The merge reset is applied only on the non-append path.
				if (resetMerging)
					pieceTable.DocumentModel.ResetMerging();
				return InsertContentCore(pieceTable, logPosition);
			} finally {
				pieceTable.DocumentModel.EndUpdate();
			}
		}
		/// <summary>
		/// Copies the character properties and style of the next-to-last run onto the last run, and
		/// the paragraph properties and style of the next-to-last paragraph onto the last
		/// paragraph. Indexing Count - 2 needs at least two runs and two paragraphs.
		/// </summary>
		void CopyFormatting(PieceTable pieceTable) {
			TextRunCollection runs = pieceTable.Runs;
			TextRunBase lastTextRun = runs.Last;
			TextRunBase backTextRun = runs[new RunIndex(runs.Count - 2)];
			lastTextRun.CharacterProperties.CopyFrom(backTextRun.CharacterProperties);
			lastTextRun.CharacterStyleIndex = backTextRun.CharacterStyleIndex;
			ParagraphCollection paragraphs = pieceTable.Paragraphs;
			Paragraph lastParagraph = paragraphs.Last;
			Paragraph backParagraph = paragraphs[new ParagraphIndex(paragraphs.Count - 2)];
			lastParagraph.ParagraphProperties.CopyFrom(backParagraph.ParagraphProperties);
			lastParagraph.ParagraphStyleIndex = backParagraph.ParagraphStyleIndex;
		}
		public abstract bool CanInsertContent();
		public abstract bool InsertContentCore(PieceTable pieceTable, DocumentLogPosition logPosition);
	}
	#endregion

	#region DocumentTextContentInserter
	/// <summary>
	/// The resetMerging flag goes to the base, which calls ResetMerging before inserting when not
	/// appending.
	/// </summary>
	public class DocumentTextContentInserter : DocumentContentInserter {
		readonly string text;
		public DocumentTextContentInserter(string text, bool resetMerging)
			: base(resetMerging) {
			this.text = text;
		}
		public DocumentTextContentInserter(string text)
			: this(text, false) {
		}
		/// <summary>
		/// Null or empty text makes InsertContent return false and change nothing.
		/// </summary>
		public override bool CanInsertContent() {
			return !String.IsNullOrEmpty(text);
		}
		public override bool InsertContentCore(PieceTable pieceTable, DocumentLogPosition logPosition) {
			pieceTable.InsertPlainText(logPosition, text);
			return true;
		}
	}
	#endregion

	#region DocumentSingleLineTextContentInserter
	/// <summary>
	/// Uses the same gate as the plain-text inserter, but the text goes through InsertText rather
	/// than InsertPlainText. Merging is never reset, because the parameterless base constructor
	/// passes false.
	/// </summary>
	public class DocumentSingleLineTextContentInserter : DocumentContentInserter {
		readonly string text;
		public DocumentSingleLineTextContentInserter(string text) {
			this.text = text;
		}
		public override bool CanInsertContent() {
			return !String.IsNullOrEmpty(text);
		}
		public override bool InsertContentCore(PieceTable pieceTable, DocumentLogPosition logPosition) {
			pieceTable.InsertText(logPosition, text);
			return true;
		}
	}
	#endregion

	#region FormattedDocumentContentInserter
	/// <summary>
	/// Pastes a formatted string by wrapping it as clipboard string content and handing it to a
	/// paste command the subclass creates. The RTF and HTML subclasses each supply their own
	/// command.
	/// </summary>
	public abstract class FormattedDocumentContentInserter : DocumentContentInserter {
		readonly string text;
		readonly InsertOptions insertOptions;
		protected FormattedDocumentContentInserter(string text, InsertOptions insertOptions) {
			this.text = text;
			this.insertOptions = insertOptions;
		}
		public override bool CanInsertContent() {
			return !String.IsNullOrEmpty(text);
		}
		public override bool InsertContentCore(PieceTable pieceTable, DocumentLogPosition logPosition) {
			// This update pair nests inside the one that InsertContent has already opened.
			pieceTable.DocumentModel.BeginUpdate();
			try {
				PieceTablePasteTextContentConvertedToDocumentModelCommandBase command = CreateCommand(pieceTable, insertOptions);
				command.PasteContent(new ClipboardStringContent(text), logPosition, null);
			}
			finally {
				pieceTable.DocumentModel.EndUpdate();
			}
			return true;
		}
		protected abstract PieceTablePasteTextContentConvertedToDocumentModelCommandBase CreateCommand(PieceTable pieceTable, InsertOptions insertOptions);
	}
	#endregion

	#region DocumentRTFTextContentInserter
	public class DocumentRtfTextContentInserter : FormattedDocumentContentInserter {
		public DocumentRtfTextContentInserter(string text, InsertOptions insertOptions)
			: base(text, insertOptions) {
		}
		protected override PieceTablePasteTextContentConvertedToDocumentModelCommandBase CreateCommand(PieceTable pieceTable, InsertOptions insertOptions) {
			return new PieceTablePasteRtfTextCommand(pieceTable, insertOptions);
		}
	}
	#endregion

	#region DocumentHtmlTextContentInserter
	public class DocumentHtmlTextContentInserter : FormattedDocumentContentInserter {
		public DocumentHtmlTextContentInserter(string text, InsertOptions insertOptions)
			: base(text, insertOptions) {
		}
		protected override PieceTablePasteTextContentConvertedToDocumentModelCommandBase CreateCommand(PieceTable pieceTable, InsertOptions insertOptions) {
			return new PieceTablePasteHtmlTextCommand(pieceTable, insertOptions);
		}
	}
	#endregion

	#region DocumentModelContentInserter
	/// <summary>
	/// Inserts a whole source DocumentModel built by the subclass. CanInsertContent is always true,
	/// so failure is reported only through a null model from CreateDocumentModel.
	/// </summary>
	public abstract class DocumentModelContentInserter : DocumentContentInserter {
		readonly InsertOptions insertOptions;
		protected DocumentModelContentInserter(InsertOptions insertOptions) {
			this.insertOptions = insertOptions;
		}
		public InsertOptions InsertOptions { get { return insertOptions; } }
		protected internal abstract DocumentModel CreateDocumentModel(DocumentModel targetDocumentModel);
		/// <summary>
		/// Forwarded to the insert command; the stream inserter sets it to true and the range
		/// inserter to false.
		/// </summary>
		protected abstract bool CopyLastParagraph { get; }
		public override bool CanInsertContent() {
			return true;
		}
		public override bool InsertContentCore(PieceTable pieceTable, DocumentLogPosition logPosition) {
			// The source model is disposed at the end of the using block, after the command has
			// executed and the color cache has been filled.
			using (DocumentModel sourceDocumentModel = CreateDocumentModel(pieceTable.DocumentModel)) {
				if (sourceDocumentModel == null)
					return false;
				sourceDocumentModel.IntermediateModel = true;
				// When the rule allows it, the last source section takes the format, headers and
				// footers of the target section found by LookupTargetSection, so the inserted tail
				// carries the target's section setup.
				if (ShouldApplyTargetSectionPropertiesToLastInsertedSection(pieceTable)) {
					Section section = sourceDocumentModel.Sections.Last;
					Section targetSection = LookupTargetSection(pieceTable, logPosition);
					section.CopyFromCore(targetSection);
					section.Headers.CopyFrom(targetSection, false);
					section.Footers.CopyFrom(targetSection, false);
				}
				// The command receives the base class flags; HasAdditionalParagraph is true here
				// only on the append path of InsertContent.
				PieceTableInsertContentConvertedToDocumentModelCommand command = new PieceTableInsertContentConvertedToDocumentModelCommand(pieceTable, sourceDocumentModel, logPosition, this.InsertOptions, false);
				command.SuppressCopySectionProperties = SuppressCopySectionProperties;
				command.CopyLastParagraph = CopyLastParagraph;
				command.HasAdditionalParagraph = HasAdditionalParagraph;
				command.Execute();
				// Color model entries are moved only after execution, from the source model's
				// cache into the target's.
				FillTargetCache(sourceDocumentModel.Cache.ColorModelInfoCache, pieceTable.DocumentModel.Cache.ColorModelInfoCache);
			}
			return true;
		}
		#region FillTargetCache
		/// <summary>
		/// Equal counts are taken to mean there is nothing to add. Otherwise every source entry is
		/// appended without comparison: a source of 3 and a target of 5 leave the target with 8.
		/// </summary>
		private void FillTargetCache(RichEditColorModelInfoCache sourceCache, RichEditColorModelInfoCache targetCache) {
			if (targetCache.Count == sourceCache.Count)
				return; 
			for (int i = 0; i < sourceCache.Count; i++)
				targetCache.AddItem(sourceCache[i]);
		}
		#endregion

		/// <summary>
		/// Falls back to the last section in append mode, when no paragraph holds the position
		/// (negative index), or when the section lookup falls below SectionIndex.MinValue.
		/// </summary>
		private Section LookupTargetSection(PieceTable pieceTable, DocumentLogPosition logPosition) {
			if (Append)
				return pieceTable.DocumentModel.Sections.Last;
			ParagraphIndex targetParagraphIndex = pieceTable.FindParagraphIndex(logPosition);
			if (targetParagraphIndex < ParagraphIndex.Zero)
				return pieceTable.DocumentModel.Sections.Last;
			SectionIndex targetSectionIndex = pieceTable.LookupSectionIndexByParagraphIndex(targetParagraphIndex);
			if (targetSectionIndex < SectionIndex.MinValue)
				return pieceTable.DocumentModel.Sections.Last;
			return pieceTable.DocumentModel.Sections[targetSectionIndex];
		}
	}
	#endregion

	#region DocumentStreamContentInserter
	/// <summary>
	/// Imports a stream into a fresh model created from the target, then inserts that model with
	/// its last paragraph copied.
	/// </summary>
	public class DocumentStreamContentInserter : DocumentModelContentInserter {
		readonly Stream stream;
		readonly DocumentFormat format;
		readonly string sourceUri;
		public DocumentStreamContentInserter(Stream stream, DocumentFormat format, string sourceUri, InsertOptions insertOptions)
			: base(insertOptions) {
			this.stream = stream;
			this.format = format;
			this.sourceUri = sourceUri;
		}
		protected override bool CopyLastParagraph { get { return true; } }
		public override bool ShouldApplyTargetSectionPropertiesToLastInsertedSection(PieceTable targetPieceTable) {
			return ShouldApplyTargetSectionPropertiesToLastInsertedSectionWordLike(targetPieceTable);
		}
		/// <summary>
		/// Four URI and path services of the target are lent to the new model for the import only.
		/// Its BeforeImport is forwarded to the target's RaiseBeforeImport, so handlers on the
		/// target see the import. The finally block detaches the handler and removes the services
		/// whether or not the import succeeds, so the returned model keeps neither.
		/// </summary>
		protected internal override DocumentModel CreateDocumentModel(DocumentModel targetDocumentModel) {
			DocumentModel documentModel = targetDocumentModel.CreateNew();
			documentModel.IntermediateModel = true;
			IUriProviderService uriProvider = targetDocumentModel.GetService<IUriProviderService>();
			if (uriProvider != null)
				documentModel.ReplaceService<IUriProviderService>(uriProvider);
			IHyperlinkUriProviderService hyperlinkUriProvider = targetDocumentModel.GetService<IHyperlinkUriProviderService>();
			if (hyperlinkUriProvider != null)
				documentModel.ReplaceService<IHyperlinkUriProviderService>(hyperlinkUriProvider);
			IUriStreamService streamService = targetDocumentModel.GetService<IUriStreamService>();
			if (streamService != null)
				documentModel.ReplaceService<IUriStreamService>(streamService);
			IHtmlFilePathConverterService htmlFilePathConverterService = targetDocumentModel.GetService<IHtmlFilePathConverterService>();
			if (htmlFilePathConverterService != null)
				documentModel.ReplaceService<IHtmlFilePathConverterService>(htmlFilePathConverterService);
			BeforeImportEventHandler importEventForwarder = (sender, e) => targetDocumentModel.RaiseBeforeImport(e.DocumentFormat, e.Options);
			documentModel.BeforeImport += importEventForwarder;
			try {
				IDocumentImportManagerService documentImportManager = (IDocumentImportManagerService)targetDocumentModel.GetService(typeof(IDocumentImportManagerService));
				// Without an import manager on the target, the insertion fails with
				// InvalidOperationException, and the finally block still runs its cleanup.
				if (documentImportManager == null)
					throw new InvalidOperationException("Could not find service: IDocumentImportManagerService");
				DocumentImportHelper helper = new DocumentImportHelper(documentModel);
				helper.Import(stream, EnsureDocumentFormat(format, stream, targetDocumentModel), sourceUri, documentImportManager);
			} finally {
				documentModel.BeforeImport -= importEventForwarder;
				documentModel.RemoveService(typeof(IUriProviderService));
				documentModel.RemoveService(typeof(IUriStreamService));
				documentModel.RemoveService(typeof(IHyperlinkUriProviderService));
				documentModel.RemoveService(typeof(IHtmlFilePathConverterService));
			}
			return documentModel;
		}
		/// <summary>
		/// When the inserter's own format is Undefined and the model offers a format detector, the
		/// detected format is used. Otherwise the documentFormat argument is returned unchanged.
		/// </summary>
		protected internal DocumentFormat EnsureDocumentFormat(DocumentFormat documentFormat, Stream stream, DocumentModel documentModel) {
			if (format == DocumentFormat.Undefined) {
				IFormatDetectorService service = (IFormatDetectorService)documentModel.GetService(typeof(IFormatDetectorService));
				if (service != null)
					return service.DetectFormat(stream);
			}
			return documentFormat;
		}
	}
	#endregion

	#region DocumentRangeContentInserter
	/// <summary>
	/// Copies a range of an existing document into a new model and inserts it. The source range
	/// must be a NativeDocumentRange, since both the constructor path and CreateDocumentModel cast
	/// to it.
	/// </summary>
	public class DocumentRangeContentInserter : DocumentModelContentInserter {
		readonly DocumentRange sourceRange;
		public DocumentRangeContentInserter(DocumentRange sourceRange, InsertOptions insertOptions)
			: base(insertOptions) {
			this.sourceRange = sourceRange;
			// Decided once, at construction, from the source range.
			SuppressCopySectionProperties = !ShouldCopySectionProperties();
		}
		protected override bool CopyLastParagraph { get { return false; } }
		/// <summary>
		/// Section properties are copied only when the normalized range end lies past the end of
		/// the last paragraph of its end section. With that paragraph ending at 40, an end of 41
		/// gives true and an end of 40 gives false. Having no end section gives false.
		/// </summary>
		private bool ShouldCopySectionProperties() {
			NativeDocumentRange range = (NativeDocumentRange)sourceRange;
			Section section = range.GetNormalizedEndSection();
			if (section == null)
				return false;
			NativeDocumentPosition normalizedEnd = range.NormalizedEnd;
			PieceTable pieceTable = normalizedEnd.PieceTable;
			return normalizedEnd.LogPosition > pieceTable.Paragraphs[section.LastParagraphIndex].EndLogPosition;
		}
		public override bool ShouldApplyTargetSectionPropertiesToLastInsertedSection(PieceTable targetPieceTable) {
			return ShouldApplyTargetSectionPropertiesToLastInsertedSectionWordLike(targetPieceTable);
		}
		protected internal override DocumentModel CreateDocumentModel(DocumentModel targetDocumentModel) {
			NativeDocumentRange range = (NativeDocumentRange)sourceRange;
			// A null selection collection makes this return null, which InsertContentCore turns
			// into false.
			SelectionRangeCollection selectedRanges = range.Start.PieceTable.GetSelectionRangeCollection(sourceRange.Start.LogPosition, sourceRange.End.LogPosition);
			if (selectedRanges == null)
				return null;
			Commands.Internal.CopySelectionManager copyManager = new Commands.Internal.CopySelectionManager(range.MainDocument.DocumentServer);
			FormattingCopyOptions options = DocumentModelCopyManager.GetFormattingCopyOptions(InsertOptions);
			// Numbering is copied under CopyIfWholeSelected, with formatting options derived from
			// InsertOptions.
			DocumentModel sourceDocumentModel = copyManager.CreateDocumentModel(ParagraphNumerationCopyOptions.CopyIfWholeSelected, options, range.Start.PieceTable, selectedRanges);
			sourceDocumentModel.CopyPasteOptions.IsInsertOnlyTableProperties = IsInsertOnlyTable(sourceDocumentModel.MainPieceTable.Paragraphs);
			return sourceDocumentModel;
		}
		/// <summary>
		/// True when every paragraph is inside a table cell, and also for an empty collection. The
		/// first paragraph outside a cell ends the loop with false.
		/// </summary>
		protected internal bool IsInsertOnlyTable(ParagraphCollection collection) {
			foreach (Paragraph paragraph in collection)
				if (!paragraph.IsInCell())
					return false;
			return true;
		}
	}
	#endregion
}
