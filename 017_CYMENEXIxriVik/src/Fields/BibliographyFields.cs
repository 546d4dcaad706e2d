/*
 * Evaluates a REF field by building a separate result document from the bookmark the field names.
 * Initialize turns the field's switches into a bookmark name, a hyperlink flag, a separator and a
 * set of RefFieldParams flags. GetCalculatedValueCore then looks up the bookmark and rejects a
 * field that lies inside it. It fills a fresh result model either with a numbering string from
 * RefFieldHelper or with a formatted copy of the bookmarked content, and can wrap the whole result
 * in a hyperlink back to the bookmark. A bookmark that spans cells of one table is copied as one
 * range per row, chosen by grid column. RefFieldDocumentModelCopyManager limits what such a copy
 * may carry: a fixed set of run types, no revisions and no field processing, with notes, comments
 * and drawing objects only when its flag is set.
 */
using System;
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services.Implementation;
namespace CYMENEX.IxriVik.Fields {
	public abstract class RefFieldBase : CalculatedFieldBase {
		/// <summary>
		/// Built with no switch names, so the base REF handling treats every switch as a flag that
		/// takes no argument.
		/// </summary>
		static readonly Dictionary<string, bool> switchesWithArgument = CreateSwitchesWithArgument();
		bool createHyperlink;
		string bookmarkName;
		#region Internals
		protected override Dictionary<string, bool> SwitchesWithArguments { get { return switchesWithArgument; } }
		#endregion
		#region Properties
		public override bool CanPrepare { get { return true; } }
		public bool CreateHyperlink { get { return createHyperlink; } }
		public string BookmarkName { get { return bookmarkName; } set { bookmarkName = value; } }
		#endregion
		/// <summary>
		/// The base call runs first and parses the instructions; then \h turns on hyperlink
		/// creation and the first plain argument becomes the bookmark name.
		/// </summary>
		public override void Initialize(PieceTable pieceTable, InstructionCollection instructions) {
			base.Initialize(pieceTable, instructions);
			createHyperlink = instructions.GetBool("h");
			bookmarkName = instructions.GetArgumentAsString(0);
		}
		/// <summary>
		/// Only a normal update is allowed, whatever update-on-load options are passed in.
		/// </summary>
		protected internal override UpdateFieldOperationType GetAllowedUpdateFieldTypes(FieldUpdateOnLoadOptions options) {
			return UpdateFieldOperationType.Normal;
		}
		/// <summary>
		/// Uses a registered IBookmarkResolutionService when there is one; otherwise it falls back
		/// to the document model's own lookup by name.
		/// </summary>
		protected Bookmark FindBookmarkByName(PieceTable sourcePieceTable, string bookmarkName) {
			IBookmarkResolutionService service = sourcePieceTable.DocumentModel.GetService<IBookmarkResolutionService>();
			return service == null ? sourcePieceTable.DocumentModel.FindBookmarkByName(bookmarkName) : service.FindBookmarkByName(bookmarkName);
		}
	}
	public class RefField : RefFieldBase {
		public static readonly string FieldType = "REF";
		/// <summary>
		/// Only \d takes an argument, which is the separator; every other REF switch is a plain
		/// flag.
		/// </summary>
		static readonly Dictionary<string, bool> switchesWithArgument = CreateSwitchesWithArgument("d");
		RefFieldParams fieldParams;
		string separator = string.Empty;
		public static CalculatedFieldBase Create() { return new RefField(); }
		/// <summary>
		/// Each flag switch ORs its own bit into fieldParams, so the order of switches in the field
		/// code has no effect; \d fills the separator.
		/// </summary>
		public override void Initialize(PieceTable pieceTable, InstructionCollection instructions) {
			base.Initialize(pieceTable, instructions);
			if(instructions.GetBool("f"))
				fieldParams |= RefFieldParams.InsertNote;
			if(instructions.GetBool("p")) 
				fieldParams |= RefFieldParams.RelativePosition;
			if(instructions.GetBool("n"))
				fieldParams |= RefFieldParams.DisplayParagraphNumber;
			if(instructions.GetBool("r"))
				fieldParams |= RefFieldParams.SuppressNonDelimiters;
			if(instructions.GetBool("t"))
				fieldParams |= RefFieldParams.OnlyNumbers;
			if(instructions.GetBool("s"))
				fieldParams |= RefFieldParams.SuppressSeparator;
			if(instructions.GetBool("w"))
				fieldParams |= RefFieldParams.FullParagraphNumber;
			separator = instructions.GetString("d");
		}
		#region Internal
		protected override string FieldTypeName { get { return FieldType; } }
		protected override Dictionary<string, bool> SwitchesWithArguments { get { return switchesWithArgument; } }
		/// <summary>
		/// Returns true when the field's code start or its result end falls inside the bookmark,
		/// bounds included; a field in another piece table never counts. CalculateFieldResult then
		/// returns null, so the field gives an empty result instead of copying itself.
		/// </summary>
		bool IsFieldInBookmark(Field field, Bookmark bookmark) {
			PieceTable fieldPieceTable = field.PieceTable;
			if(!fieldPieceTable.Equals(bookmark.PieceTable))
				return false;
			DocumentLogPosition fieldCodeStartPos = fieldPieceTable.GetRunLogPosition(field.Code.Start);
			// The end positions are exclusive, so 1 is subtracted to get the last character. For
			// example, a bookmark whose runs span 10 up to 20 covers positions 10 through 19.
			DocumentLogPosition fieldResultEndPos = fieldPieceTable.GetRunLogPosition(field.Result.End) - 1;
			DocumentLogPosition startBookmark = bookmark.Interval.Start.RunStartLogPosition;
			DocumentLogPosition endBookmark = bookmark.Interval.End.RunEndLogPosition - 1;
			if(fieldCodeStartPos >= startBookmark && fieldCodeStartPos <= endBookmark)
				return true;
			if(fieldResultEndPos >= startBookmark && fieldResultEndPos <= endBookmark)
				return true;
			return false;
		}
		/// <summary>
		/// Chooses between a numbering-based result and a copy of the bookmark content, based on
		/// the RefFieldParams flags and on whether the field comes after the bookmark.
		/// </summary>
		void InsertFieldResult(DocumentModel targetModel, PieceTable sourcePieceTable, Field documentField, Bookmark bookmark) {
			Paragraph bookmarkParagraph = bookmark.Interval.Start.Paragraph;
			Paragraph fieldParagraph = sourcePieceTable.Runs[documentField.Code.Start].Paragraph;
			// The field counts as after the bookmark when the bookmark's paragraph starts at an
			// earlier run than the field's paragraph.
			bool isFieldParagraphAfterBookmark = bookmarkParagraph.FirstRunIndex < fieldParagraph.FirstRunIndex;
			string fieldResultByNumberingParams = RefFieldHelper.GetFieldResultByNumberingParams(sourcePieceTable.Paragraphs, bookmarkParagraph, fieldParagraph, isFieldParagraphAfterBookmark, separator, fieldParams);
			// An empty string from the helper means the numbering switches produce no text, so the
			// bookmarked content is copied instead.
			if (fieldResultByNumberingParams == string.Empty) {
				InsertBookmarkContent(targetModel, sourcePieceTable, documentField, bookmark);
			} else { 
				targetModel.MainPieceTable.InsertText(new DocumentLogPosition(0), fieldResultByNumberingParams); 
			}
		}
		/// <summary>
		/// Copies the bookmark ranges into the result with destination formatting, default
		/// properties and document variables; notes come along only when \f set InsertNote.
		/// Afterwards the properties of the paragraph just after the field result are copied onto
		/// the result's last paragraph.
		/// </summary>
		void InsertBookmarkContent(DocumentModel targetModel, PieceTable sourcePieceTable, Field documentField, Bookmark bookmark) {
			SelectionRangeCollection rangesCollection = PrepareSelectionRanges(bookmark);
			DocumentModelCopyOptions options = new DocumentModelCopyOptions(rangesCollection);
			options.DefaultPropertiesCopyOptions = DefaultPropertiesCopyOptions.Always;
			options.CopyDocumentVariables = true;
			options.FormattingCopyOptions = FormattingCopyOptions.MatchDestinationFormatting;
			RefFieldDocumentModelCopyCommand command = new RefFieldDocumentModelCopyCommand(bookmark.PieceTable, targetModel, options, (fieldParams & RefFieldParams.InsertNote) != 0);
			command.Execute();
			DocumentModelCopyManager copyManager = new DocumentModelCopyManager(sourcePieceTable, targetModel.MainPieceTable, ParagraphNumerationCopyOptions.CopyIfWholeSelected);
			// Result.End + 1 is the first run after the field result, so this is the paragraph
			// that contains the field's end.
			Paragraph paragraphAfterField = sourcePieceTable.Runs[documentField.Result.End + 1].Paragraph;
			copyManager.ParagraphCopyManager.Copy(paragraphAfterField, targetModel.MainPieceTable.Paragraphs.Last);
		}
		/// <summary>
		/// When the bookmark spans several paragraphs, the paragraph before the end position's
		/// paragraph is taken as the last one. Cell-by-row ranges are used only when both ends lie
		/// in different cells of the same table. Everything else, including a bookmark within a
		/// single cell, becomes one linear range.
		/// </summary>
		internal SelectionRangeCollection PrepareSelectionRanges(Bookmark bookmark) {
			PieceTable pieceTable = bookmark.PieceTable;
			DocumentModelPosition bookmarkBegin = bookmark.Interval.Start;
			DocumentModelPosition bookmarkEnd = bookmark.Interval.End;
			Paragraph bookmarkBeginParagraph = pieceTable.Paragraphs[bookmarkBegin.ParagraphIndex];
			Paragraph bookmarkEndParagraph;
			if (bookmarkBegin.ParagraphIndex != bookmarkEnd.ParagraphIndex)
				bookmarkEndParagraph = pieceTable.Paragraphs[bookmarkEnd.ParagraphIndex - 1];
			else
				bookmarkEndParagraph = bookmarkBeginParagraph;
			TableCell bookmarkBeginCell = bookmarkBeginParagraph.GetCell();
			TableCell endBeginCell = bookmarkEndParagraph.GetCell();
			bool isRangeInTable = bookmarkBeginCell != null && endBeginCell != null && bookmarkBeginCell.Table.Index == endBeginCell.Table.Index && !bookmarkBeginCell.Equals(endBeginCell);
			if (isRangeInTable)
				return GetTableRanges(pieceTable.Paragraphs, bookmarkEnd.ParagraphIndex, bookmarkBeginCell, endBeginCell);
			return new SelectionRangeCollection(bookmarkBegin.LogPosition, bookmarkEnd.LogPosition - bookmarkBegin.LogPosition);
		}
		/// <summary>
		/// The column span comes from the start row: from the start cell's first grid column to the
		/// end cell's last one. If endCellIndex is past the end of that row, the row's last cell is
		/// used. Each row from the start row to the end row then gets one range covering the cells
		/// that overlap that span.
		/// </summary>
		SelectionRangeCollection GetTableRanges(ParagraphCollection paragraphs, ParagraphIndex bookmarkEndParagraphIndex, TableCell startCell, TableCell endCell) {
			SelectionRangeCollection result = new SelectionRangeCollection();
			Table table = startCell.Table;
			int startCellIndex = startCell.IndexInRow;
			int endCellIndex = endCell.IndexInRow;
			TableCellCollection cells = table.Rows[startCell.RowIndex].Cells;
			int firstColumnIndex = cells[startCellIndex].GetStartColumnIndexConsiderRowGrid();
			int lastColumnIndex = cells.Count <= endCellIndex ? cells.Last.GetEndColumnIndexConsiderRowGrid() : cells[endCellIndex].GetEndColumnIndexConsiderRowGrid();
			for(int rowIndex = startCell.RowIndex; rowIndex <= endCell.RowIndex; rowIndex ++) {
				TableCellCollection rowCells = table.Rows[rowIndex].Cells;
				int startCellIndexCorrected = FindCellIndexByColumnIndex(firstColumnIndex, rowCells);
				int endCellIndexCorrected = FindCellIndexByColumnIndex(lastColumnIndex, rowCells);
				ParagraphIndex currentRowStartIndex = rowCells[startCellIndexCorrected].StartParagraphIndex;
				// The end is taken at the paragraph after the end cell's last paragraph, so the
				// range takes in all of that paragraph.
				ParagraphIndex currentRowEndIndex = rowCells[endCellIndexCorrected].EndParagraphIndex + 1;
				DocumentLogPosition startPosition = paragraphs[currentRowStartIndex].LogPosition;
				DocumentLogPosition endPosition = paragraphs[currentRowEndIndex].LogPosition;
				result.Add(new SelectionRange(startPosition, endPosition - startPosition));
			}
			return result;
		}
		/// <summary>
		/// Returns the first cell whose grid columns include columnIndex, and the last cell if none
		/// does. For example, with cells spanning columns 0-1 and 2-4, column 3 gives index 1 and
		/// column 7 also gives index 1.
		/// </summary>
		internal int FindCellIndexByColumnIndex(int columnIndex, TableCellCollection cells) {
			for (int i = 0; i < cells.Count; i++)
				if (cells[i].GetStartColumnIndexConsiderRowGrid() <= columnIndex &&
				   cells[i].GetEndColumnIndexConsiderRowGrid() >= columnIndex)
					return i;
			return cells.Count - 1;
		}
		#endregion
		/// <summary>
		/// A missing bookmark or a self-referencing field gives empty text. Otherwise the fields in
		/// the copied content are unlinked, and with \h the whole result becomes one hyperlink
		/// anchored at the bookmark name. That hyperlink is updated at once so it gets its own
		/// result.
		/// </summary>
		public override CalculatedFieldValue GetCalculatedValueCore(PieceTable sourcePieceTable, MailMergeDataMode mailMergeDataMode, Field documentField) {
			DocumentModel fieldResultModel = CalculateFieldResult(sourcePieceTable, documentField);
			if (fieldResultModel == null)
				return new CalculatedFieldValue(string.Empty);
			PieceTable resultPieceTable = fieldResultModel.MainPieceTable;
			resultPieceTable.DocumentModel.UnlinkAllFields();
			if (CreateHyperlink) {
				HyperlinkInfo info = new HyperlinkInfo();
				info.Anchor = BookmarkName;
				// The hyperlink starts at position zero and its length is the full document span
				// of the result piece table.
				Field newField = resultPieceTable.CreateHyperlinkField(DocumentLogPosition.Zero, resultPieceTable.DocumentEndLogPosition - resultPieceTable.DocumentStartLogPosition, info);
				resultPieceTable.FieldUpdater.UpdateField(newField, mailMergeDataMode, FieldLocation.OrdinaryText);
			}
			return new CalculatedFieldValue(fieldResultModel, FieldResultOptions.DoNotApplyFieldCodeFormatting | FieldResultOptions.SuppressMergeUseFirstParagraphStyle);
		}
		/// <summary>
		/// Bookmarks and inline pictures are disabled in the result model before content is
		/// inserted. The insert runs between BeginUpdate and EndUpdate, with EndUpdate in finally
		/// so it runs even when insertion throws.
		/// </summary>
		DocumentModel CalculateFieldResult(PieceTable sourcePieceTable, Field documentField) {
			Bookmark bookmark = FindBookmarkByName(sourcePieceTable, BookmarkName);
			if (bookmark == null || IsFieldInBookmark(documentField, bookmark))
				return null;
			DocumentModel targetModel = sourcePieceTable.DocumentModel.GetFieldResultModel();
			targetModel.DocumentCapabilities.Bookmarks = DocumentCapability.Disabled;
			targetModel.DocumentCapabilities.InlinePictures = DocumentCapability.Disabled;
			targetModel.BeginUpdate();
			try {
				InsertFieldResult(targetModel, sourcePieceTable, documentField, bookmark);
			} finally {
				targetModel.EndUpdate();
			}
			return targetModel;
		}
	}
	#region RefFieldDocumentModelCopyManager
	/// <summary>
	/// Copy manager for REF content: it allows only the listed run types and never copies revisions
	/// or processes fields. Notes, comments and drawing objects are allowed only when
	/// withNotesAndComments is true.
	/// </summary>
	class RefFieldDocumentModelCopyManager : DocumentModelCopyManager {
		readonly bool withNotesAndComments;
		public RefFieldDocumentModelCopyManager(PieceTable sourcePieceTable, PieceTable targetPieceTable, ParagraphNumerationCopyOptions paragraphNumerationCopyOptions, FormattingCopyOptions formattingCopyOptions, bool withNotesAndComments)
			: base(sourcePieceTable, targetPieceTable, paragraphNumerationCopyOptions, formattingCopyOptions) {
			this.withNotesAndComments = withNotesAndComments;
		}
		public override bool CanCopyRun(TextRunBase run) {
		// A run must pass the base checks and the run-type filter below.
		if(!base.CanCopyRun(run))
			return false;
			return CanCopy(run.Type);
		}
		private bool CanCopy(RunType type) {
		switch(type) { 
				case RunType.TextRun:
				case RunType.FieldCodeEndRun:
				case RunType.NonBreakingHyphenRun:
				case RunType.OptionalHyphenRun:
				case RunType.FieldResultEndRun:
				case RunType.FieldCodeStartRun:
				case RunType.ParagraphRun:
				case RunType.SectionRun:
			return true;
				case RunType.FootnoteRun:
				case RunType.EndnoteRun:
			return withNotesAndComments;
			}
			// Any run type not listed above is dropped from the copy.
			return false;
		}
		public override bool ShouldCopyRevisions() {
			return false;
		}
		protected override bool ShouldCopyNotes() {
			return withNotesAndComments;
		}
		public override bool ShouldProcessFields() {
			return false;
		}
		public override bool ShouldInsertComments() {
			return withNotesAndComments;
		}
		public override bool ShouldInsertDrawingObject(DrawingObjectType drawingObjectType, bool inline) {
			// A drawing object needs both the base manager's approval and the notes-and-comments
			// flag.
			return base.ShouldInsertDrawingObject(drawingObjectType, inline) && withNotesAndComments;
		}
	}
	#endregion
}
