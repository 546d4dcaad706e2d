/*
 * Turns content already appended to the piece table's text buffer into runs. Each inserter builds
 * a history item, adds it to the document history and then executes it. The inserted characters
 * are taken to be the last TextLength characters of the buffer, so start indexes are the buffer
 * length minus TextLength, or minus one for single-character marks. Only TextInserter can merge:
 * when CanMerge holds, Merge extends the last text run instead of PerformInsert creating a new
 * one. PerformInsert records the log position after the text, so the next insert can be compared
 * with it. Subclasses choose the history item type, which decides what kind of run appears.
 */
using System;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Model {
	#region ObjectInserter
	/// <summary>
	/// Holds the target piece table, its document model, the length of the pending insert and an
	/// optional associated note.
	/// </summary>
	public abstract class ObjectInserter {
		#region Fields
		readonly PieceTable pieceTable;
		readonly DocumentModel documentModel;
		int textLength;
		#endregion
		/// <summary>
		/// Merge is valid only after CanMerge returned true; inserters whose CanMerge always
		/// returns false throw an internal exception from Merge.
		/// </summary>
		public abstract bool CanMerge(DocumentLogPosition logPosition);
		public abstract void Merge(DocumentLogPosition logPosition, ParagraphIndex paragraphIndex);
		public abstract void PerformInsert(Paragraph paragraph, RunIndex runIndex, DocumentLogPosition logPosition, bool forceVisible);
		protected ObjectInserter(PieceTable pieceTable) {
			this.pieceTable = pieceTable;
			this.documentModel = pieceTable.DocumentModel;
		}
		#region Properties
		/// <summary>
		/// When this is set, TextInserter refuses to merge, and text and note inserters wrap their
		/// history items in a note decorator.
		/// </summary>
		public Note AssociatedNote { get; set; }
		/// <summary>
		/// Gives the number of characters at the end of the text buffer that the insert covers;
		/// ParagraphInserter and NonBreakingHyphenInserter set it to 1 in their constructors.
		/// </summary>
		public int TextLength { get { return textLength; } set { textLength = value; } }
		protected DocumentModel DocumentModel { get { return documentModel; } }
		protected PieceTable PieceTable { get { return pieceTable; } }
		#endregion
	}
	#endregion
	#region TextInserter
	/// <summary>
	/// Inserts plain text, or math text when ShouldInsertMathTextRun is set, and can append
	/// consecutive inserts to the last text run.
	/// </summary>
	public class TextInserter : ObjectInserter {
		#region Properties
		public bool ShouldInsertMathTextRun { get; set; }
		#endregion
		public TextInserter(PieceTable pieceTable)
			: base(pieceTable) {
		}
		public override bool CanMerge(DocumentLogPosition logPosition) {
			LastInsertedRunInfo info = PieceTable.LastInsertedRunInfo;
			// A merge needs the new insert to start exactly where the last text insert ended, and
			// the last run must not be layout dependent.
			if (logPosition != info.LogPosition || info.Run is LayoutDependentTextRun)
				return false;
			// A line break run is never extended, even when the positions match.
			if (info.Run.Type == RunType.LineBreakRun)
				return false;
			// The new text is already in the buffer, so the last run must end just before it. With
			// a buffer length of 50 and TextLength 3, the new text occupies 47..49 and the run
			// must end at 46.
			int runEndIndex = PieceTable.TextBuffer.Length - 1 - this.TextLength;
			return info.Run.EndIndex == runEndIndex && AssociatedNote == null;
		}
		public override void Merge(DocumentLogPosition logPosition, ParagraphIndex paragraphIndex) {
			History.TextRunAppendTextHistoryItem item = new History.TextRunAppendTextHistoryItem(this.PieceTable);
			item.ParagraphIndex = paragraphIndex;
			// Targets the run recorded by the last insertion, which is the run CanMerge just
			// validated.
			item.RunIndex = PieceTable.LastInsertedRunInfo.RunIndex;
			item.LogPosition = logPosition;
			item.TextLength = this.TextLength;
			// A RichEditDocumentHistory receives the item through its text-appended method; any
			// other history type gets a plain Add.
			History.RichEditDocumentHistory history = DocumentModel.History as History.RichEditDocumentHistory;
			if (history != null)
				history.AddRangeTextAppendedHistoryItem(item);
			else
				this.DocumentModel.History.Add(item);
			item.Execute();
		}
		public override void PerformInsert(Paragraph paragraph, RunIndex runIndex, DocumentLogPosition logPosition, bool forceVisible) {
			// With a buffer length of 50 and TextLength 3, the run starts at 47 and covers 3
			// characters.
			int startIndex = PieceTable.TextBuffer.Length - this.TextLength;
			InsertTextRun(paragraph, runIndex, startIndex, this.TextLength, forceVisible);
			// Stores the position just after the inserted text, which CanMerge compares with the
			// next insert's position.
			PieceTable.LastInsertedRunInfo.LogPosition = logPosition + this.TextLength;
		}
		void InsertTextRun(Paragraph paragraph, RunIndex where, int startIndex, int length, bool forceVisible) {
			History.TextRunInsertedHistoryItem item = CreateRunInsertedHistoryItem();
			item.ForceVisible = forceVisible;
			item.RunIndex = where;
			item.StartIndex = startIndex;
			item.NewLength = length;
			item.ParagraphIndex = paragraph.Index;
			// The note decorator is applied before the item enters the history.
			if (this.AssociatedNote != null)
				item.Decorate(new History.NoteHistoryItemDecorator(item, this.AssociatedNote));
			this.DocumentModel.History.Add(item);
			item.Execute();
		}
		/// <summary>
		/// An overridable factory that returns the math item when ShouldInsertMathTextRun is true
		/// and the plain text item otherwise.
		/// </summary>
		protected virtual History.TextRunInsertedHistoryItem CreateRunInsertedHistoryItem() {
			return ShouldInsertMathTextRun ? new History.MathTextRunInsertedHistoryItem(this.PieceTable) : new History.TextRunInsertedHistoryItem(this.PieceTable);
		}
	}
	#endregion
	#region LayoutDependentTextInserter
	/// <summary>
	/// Inserts layout dependent text without ever merging, and copies FieldResultFormatting onto
	/// each history item.
	/// </summary>
	public class LayoutDependentTextInserter : ObjectInserter {
		Fields.FieldResultFormatting fieldResultFormatting;
		public LayoutDependentTextInserter(PieceTable pieceTable)
			: base(pieceTable) {
		}
		public Fields.FieldResultFormatting FieldResultFormatting {
			get { return fieldResultFormatting; }
			set { fieldResultFormatting = value; }
		}
		public override bool CanMerge(DocumentLogPosition logPosition) {
			return false;
		}
		public override void Merge(DocumentLogPosition logPosition, ParagraphIndex paragraphIndex) {
			Exceptions.ThrowInternalException();
		}
		public override void PerformInsert(Paragraph paragraph, RunIndex runIndex, DocumentLogPosition logPosition, bool forceVisible) {
			int startIndex = PieceTable.TextBuffer.Length - this.TextLength;
			InsertLayoutDependenTextRun(paragraph, runIndex, startIndex, this.TextLength, forceVisible);
			// Also updates the shared LastInsertedRunInfo position, although TextInserter.CanMerge
			// refuses to merge into a layout dependent run.
			PieceTable.LastInsertedRunInfo.LogPosition = logPosition + this.TextLength;
		}
		void InsertLayoutDependenTextRun(Paragraph paragraph, RunIndex @where, int startIndex, int length, bool forceVisible) {
			History.LayoutDependentTextRunInsertedHistoryItem item = CreateRunInsertedHistoryItem();
			AssignHistoryItemProperties(item, paragraph, @where, startIndex, length, forceVisible);
			this.DocumentModel.History.Add(item);
			item.Execute();
		}
		/// <summary>
		/// Is overridable so subclasses can extend the item before it is added to the history;
		/// NoteRunInserter adds its note decorator here.
		/// </summary>
		protected internal virtual void AssignHistoryItemProperties(History.LayoutDependentTextRunInsertedHistoryItem item, Paragraph paragraph, RunIndex @where, int startIndex, int length, bool forceVisible) {
			item.ForceVisible = forceVisible;
			item.RunIndex = @where;
			item.StartIndex = startIndex;
			item.NewLength = length;
			item.ParagraphIndex = paragraph.Index;
			item.FieldResultFormatting = FieldResultFormatting;
		}
		protected virtual History.LayoutDependentTextRunInsertedHistoryItem CreateRunInsertedHistoryItem() {
			return new History.LayoutDependentTextRunInsertedHistoryItem(this.PieceTable);
		}
	}
	#endregion
	#region NoteRunInserter (abstract class)
	/// <summary>
	/// Is the base for footnote and endnote reference inserters; after the base properties are set,
	/// it decorates the item with the associated note when there is one.
	/// </summary>
	public abstract class NoteRunInserter : LayoutDependentTextInserter {
		protected NoteRunInserter(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected internal override void AssignHistoryItemProperties(History.LayoutDependentTextRunInsertedHistoryItem item, Paragraph paragraph, RunIndex @where, int startIndex, int length, bool forceVisible) {
			base.AssignHistoryItemProperties(item, paragraph, @where, startIndex, length, forceVisible);
			if(AssociatedNote != null)
				item.Decorate(new History.NoteHistoryItemDecorator(item, AssociatedNote));
		}
	}
	#endregion
	#region FootNoteRunInserter
	public class FootNoteRunInserter : NoteRunInserter {
		public FootNoteRunInserter(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected override History.LayoutDependentTextRunInsertedHistoryItem CreateRunInsertedHistoryItem() {
			return new History.FootNoteRunInsertedHistoryItem(this.PieceTable);
		}
	}
	#endregion
	#region EndNoteRunInserter
	public class EndNoteRunInserter : NoteRunInserter {
		public EndNoteRunInserter(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected override History.LayoutDependentTextRunInsertedHistoryItem CreateRunInsertedHistoryItem() {
			return new History.EndNoteRunInsertedHistoryItem(this.PieceTable);
		}
	}
	#endregion
	#region SinglePositionObjectInserter (abstract class)
	/// <summary>
	/// Inserts a run for the one character that is last in the buffer, so no length is set on the
	/// item; subclasses only choose the history item type.
	/// </summary>
	public abstract class SinglePositionObjectInserter : ObjectInserter {
		protected SinglePositionObjectInserter(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected abstract History.RunInsertedHistoryItem CreateHistoryItem();
		public override bool CanMerge(DocumentLogPosition logPosition) {
			return false;
		}
		public override void Merge(DocumentLogPosition logPosition, ParagraphIndex paragraphIndex) {
			Exceptions.ThrowInternalException();
		}
		public override void PerformInsert(Paragraph paragraph, RunIndex runIndex, DocumentLogPosition logPosition, bool forceVisible) {
			History.RunInsertedHistoryItem item = CreateHistoryItem();
			item.ForceVisible = forceVisible;
			item.RunIndex = runIndex;
			// For example, a buffer length of 20 places the run at index 19.
			item.StartIndex = PieceTable.TextBuffer.Length - 1;
			item.ParagraphIndex = paragraph.Index;
			DocumentModel.History.Add(item);
			item.Execute();
		}
	}
	#endregion
	#region FieldResultEndRunInserter
	public class FieldResultEndRunInserter : SinglePositionObjectInserter {
		public FieldResultEndRunInserter(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected override History.RunInsertedHistoryItem CreateHistoryItem() {
			return new History.FieldResultEndRunInsertedHistoryItem(this.PieceTable);
		}
	}
	#endregion
	#region FieldCodeStartRunInserter
	public class FieldCodeStartRunInserter : SinglePositionObjectInserter {
		public FieldCodeStartRunInserter(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected override History.RunInsertedHistoryItem CreateHistoryItem() {
			return new History.FieldCodeStartRunInsertedHistoryItem(this.PieceTable);
		}
	}
	#endregion
	#region FieldCodeEndRunInserter
	public class FieldCodeEndRunInserter : SinglePositionObjectInserter {
		public FieldCodeEndRunInserter(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected override History.RunInsertedHistoryItem CreateHistoryItem() {
			return new History.FieldCodeEndRunInsertedHistoryItem(this.PieceTable);
		}
	}
	#endregion
	#region CheckBoxRunInserter
	public class CheckBoxRunInserter : SinglePositionObjectInserter {
		public CheckBoxRunInserter(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected override History.RunInsertedHistoryItem CreateHistoryItem() {
			return new History.CheckBoxRunInsertedHistoryItem(this.PieceTable);
		}
	}
	#endregion
	#region ParagraphInserter
	/// <summary>
	/// Inserts a paragraph mark in two history steps: first the one-character paragraph run, then
	/// the paragraph's entry in the paragraph table.
	/// </summary>
	public class ParagraphInserter : ObjectInserter {
		public ParagraphInserter(PieceTable pieceTable)
			: base(pieceTable) {
			TextLength = 1;
		}
		public override bool CanMerge(DocumentLogPosition logPosition) {
			return false;
		}
		public override void Merge(DocumentLogPosition logPosition, ParagraphIndex paragraphIndex) {
			Exceptions.ThrowInternalException();
		}
		public override void PerformInsert(Paragraph paragraph, RunIndex runIndex, DocumentLogPosition logPosition, bool forceVisible) {
			int startIndex = PieceTable.TextBuffer.Length - 1;
			InsertParagraphRun(paragraph, runIndex, startIndex, forceVisible);
			// The paragraph-table item receives the same runIndex as the run just inserted,
			// recording it as the paragraph mark run.
			InsertParagraphIntoParagraphTable(paragraph, runIndex, logPosition);
		}
		void InsertParagraphRun(Paragraph paragraph, RunIndex where, int startIndex, bool forceVisible) {
			History.ParagraphRunInsertedHistoryItem item = CreateInsertParagraphRangeHistoryItem();
			item.ForceVisible = forceVisible;
			item.RunIndex = where;
			item.StartIndex = startIndex;
			item.ParagraphIndex = paragraph.Index;
			this.DocumentModel.History.Add(item);
			item.Execute();
		}
		public virtual History.ParagraphRunInsertedHistoryItem CreateInsertParagraphRangeHistoryItem() {
			return new History.ParagraphRunInsertedHistoryItem(this.PieceTable);
		}
		void InsertParagraphIntoParagraphTable(Paragraph paragraph, RunIndex paragraphMarkRunIndex, DocumentLogPosition logPosition) {
			History.ParagraphInsertedBaseHistoryItem item = new History.ParagraphInsertedBaseHistoryItem(this.PieceTable);
			item.ParagraphIndex = paragraph.Index;
			item.LogPosition = logPosition;
			item.ParagraphMarkRunIndex = paragraphMarkRunIndex;
			// Records on the item the table cell that paragraph.GetCell() returns for the
			// paragraph.
			item.SetTableCell(paragraph.GetCell());
			this.DocumentModel.History.Add(item);
			item.Execute();
		}
	}
	#endregion
	#region NonEditableParagraphInserter
	/// <summary>
	/// Performs the same two-step insert, but creates a non-editable paragraph run item for the
	/// mark.
	/// </summary>
	public class NonEditableParagraphInserter : ParagraphInserter {
		public NonEditableParagraphInserter(PieceTable pieceTable)
			: base(pieceTable) {
		}
		public override History.ParagraphRunInsertedHistoryItem CreateInsertParagraphRangeHistoryItem() {
			return new History.NonEditableParagraphRunInsertedHistoryItem(this.PieceTable);
		}
	}
	#endregion
	#region NonBreakingHyphenInserter
	/// <summary>
	/// Inserts a non-breaking hyphen run from the last buffer character, with NewLength taken from
	/// TextLength, which is 1.
	/// </summary>
	public class NonBreakingHyphenInserter : ObjectInserter {
		public NonBreakingHyphenInserter(PieceTable pieceTable)
			: base(pieceTable) {
			TextLength = 1;
		}
		public override bool CanMerge(DocumentLogPosition logPosition) {
			return false;
		}
		public override void Merge(DocumentLogPosition logPosition, ParagraphIndex paragraphIndex) {
			Exceptions.ThrowInternalException();
		}
		public override void PerformInsert(Paragraph paragraph, RunIndex runIndex, DocumentLogPosition logPosition, bool forceVisible) {
			int startIndex = PieceTable.TextBuffer.Length - 1;
			InsertRun(paragraph, runIndex, startIndex, forceVisible);
		}
		void InsertRun(Paragraph paragraph, RunIndex where, int startIndex, bool forceVisible) {
			History.NonBreakingHyphenRunInsertedHistoryItem item = new History.NonBreakingHyphenRunInsertedHistoryItem(this.PieceTable);
			item.ForceVisible = forceVisible;
			item.RunIndex = where;
			item.StartIndex = startIndex;
			item.NewLength = TextLength;
			item.ParagraphIndex = paragraph.Index;
			this.DocumentModel.History.Add(item);
			item.Execute();
		}
	}
	#endregion
}
