/*
 * Commands that change a document model in a fixed sequence. The sequence opens an update batch
 * and a history transaction, computes where the change lands, and marks the affected runs as
 * changed before and after the edit. It then closes the transaction and the batch and checks the
 * model's integrity. DocumentModelCommand drives this through four abstract hooks, and the
 * insert-object bases fill the position hooks by finding the target paragraph, sometimes stepping
 * back one paragraph at a section end. Concrete commands supply ExecuteCore and a change type for
 * inserting text, notes, paragraphs, pictures, embedded or custom objects at a log position.
 */
using CYMENEX.Office.History;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using System.Drawing;
using CYMENEX.IxriVik.Commands;

namespace CYMENEX.IxriVik.Model {
    #region DocumentModelCommand (abstract class)
    public abstract class DocumentModelCommand {
        readonly DocumentModel documentModel;
        /// <summary>
        /// Set by BeginExecute and disposed in EndExecute; it is null before Execute first runs.
        /// </summary>
        HistoryTransaction transaction;

        protected DocumentModelCommand(DocumentModel documentModel) {
            Guard.ArgumentNotNull(documentModel, "documentModel");
            this.documentModel = documentModel;
        }
        #region Properties
        public DocumentModel DocumentModel { get { return documentModel; } }
        public PieceTable PieceTable { get { return documentModel.MainPieceTable; } }
        public HistoryTransaction Transaction { get { return transaction; } }
        #endregion

        /// <summary>
        /// The order matters. BeginExecute computes positions against the model before ExecuteCore
        /// edits it, EndExecute applies changes only after the edit, and CheckIntegrity runs once
        /// the update batch is closed.
        /// </summary>
        public void Execute() {
            BeginExecute();
            ExecuteCore();
            EndExecute();
            DocumentModel.CheckIntegrity();
        }
        /// <summary>
        /// The update batch is opened before the transaction, and EndExecute closes them in reverse
        /// order, so the transaction sits inside the batch. Both calculation hooks run here, before
        /// ExecuteCore, so they see the indexes the document had before the edit.
        /// </summary>
        protected internal virtual void BeginExecute() {
            this.DocumentModel.BeginUpdate();
            this.transaction = new HistoryTransaction(DocumentModel.History);
            CalculateExecutionParameters();
            CalculateApplyChangesParameters();
        }
        /// <summary>
        /// ApplyChanges runs while the transaction and the update batch are still open. The
        /// transaction is disposed before EndUpdate closes the batch.
        /// </summary>
        protected internal virtual void EndExecute() {
            ApplyChanges();
            this.transaction.Dispose();
            this.DocumentModel.EndUpdate();
        }
        protected internal abstract void ExecuteCore();
        protected internal abstract void CalculateExecutionParameters();
        protected internal abstract void CalculateApplyChangesParameters();
        protected internal abstract void ApplyChanges();
    }
    #endregion

    #region DocumentModelInsertObjectCommand (abstract class)
    public abstract class DocumentModelInsertObjectCommand : DocumentModelCommand {
        #region Fields
        /// <summary>
        /// Paragraph that receives the inserted object, fixed in CalculateExecutionParameters
        /// before the edit.
        /// </summary>
        ParagraphIndex paragraphIndex;
        /// <summary>
        /// Paragraph whose runs are reported as changed; it equals paragraphIndex or the paragraph
        /// just before it.
        /// </summary>
        ParagraphIndex applyChangesParagraphIndex;
        #endregion
        protected DocumentModelInsertObjectCommand(DocumentModel documentModel)
            : base(documentModel) {
        }
        public ParagraphIndex ParagraphIndex { get { return paragraphIndex; } }

        protected internal abstract DocumentModelChangeType ChangeType { get; }
        protected internal override void CalculateExecutionParameters() {
            this.paragraphIndex = CalculateInsertionParagraphIndex();
        }
        /// <summary>
        /// Steps back one paragraph when the insertion paragraph is the last of its section and is
        /// not paragraph zero. If a section ends at paragraph 5 and the insertion targets 5,
        /// changes go to paragraph 4; paragraph 0, or a paragraph in mid-section, keeps its index.
        /// The chosen paragraph's runs, up to one past its last run, are then reported as changed
        /// before ExecuteCore runs.
        /// </summary>
        protected internal override void CalculateApplyChangesParameters() {
            SectionIndex sectionIndex = PieceTable.LookupSectionIndexByParagraphIndex(this.ParagraphIndex);
            Section section = DocumentModel.Sections[sectionIndex];
            if (section.LastParagraphIndex == this.ParagraphIndex && this.ParagraphIndex > ParagraphIndex.Zero)
                this.applyChangesParagraphIndex = this.ParagraphIndex - 1;
            else
                this.applyChangesParagraphIndex = this.ParagraphIndex;
            Paragraph paragraph = PieceTable.Paragraphs[applyChangesParagraphIndex];
            PieceTable.ApplyChanges(ChangeType, paragraph.FirstRunIndex, paragraph.LastRunIndex + 1);
        }
        protected internal override void ApplyChanges() {
            PieceTable.ApplyChanges(ChangeType, GetFirstChangedRunIndex(), GetLastChangedRunIndex());
        }

        /// <summary>
        /// Called from CalculateExecutionParameters before ExecuteCore, so the index refers to the
        /// document as it was before the insertion.
        /// </summary>
        protected internal abstract ParagraphIndex CalculateInsertionParagraphIndex();

        /// <summary>
        /// Overridable bounds for the change notice sent after the edit. By default they cover the
        /// paragraph chosen in CalculateApplyChangesParameters, read after insertion so its run
        /// indexes include any new runs.
        /// </summary>
        protected virtual RunIndex GetFirstChangedRunIndex() {
            return PieceTable.Paragraphs[this.applyChangesParagraphIndex].FirstRunIndex;
        }
        protected virtual RunIndex GetLastChangedRunIndex() {
            return PieceTable.Paragraphs[this.applyChangesParagraphIndex].LastRunIndex;
        }
    }
    #endregion

    #region PieceTableInsertObjectCommand (abstract class)
    /// <summary>
    /// Follows the same flow as DocumentModelInsertObjectCommand on a PieceTableCommand base, but
    /// the reported range runs from the chosen paragraph to the insertion paragraph.
    /// </summary>
    public abstract class PieceTableInsertObjectCommand : PieceTableCommand {
        #region Fields
        ParagraphIndex paragraphIndex;
        ParagraphIndex applyChangesParagraphIndex;
        #endregion
        protected PieceTableInsertObjectCommand(PieceTable pieceTable)
            : base(pieceTable) {
        }
        public ParagraphIndex ParagraphIndex { get { return paragraphIndex; } }

        protected internal abstract DocumentModelChangeType ChangeType { get; }
        protected internal override void CalculateExecutionParameters() {
            this.paragraphIndex = CalculateInsertionParagraphIndex();
        }
        /// <summary>
        /// The step back to the previous paragraph happens only in sections after the first; in
        /// section 0 the insertion paragraph is used even when it ends the section. Example: a
        /// begin paragraph 4 with runs 10 to 12 and an insertion paragraph 5 with runs 13 to 15
        /// report runs 10 to 16.
        /// </summary>
        protected internal override void CalculateApplyChangesParameters() {
            SectionIndex sectionIndex = PieceTable.LookupSectionIndexByParagraphIndex(this.ParagraphIndex);
            if (sectionIndex > new SectionIndex(0)) {
                Section section = DocumentModel.Sections[sectionIndex];
                if (section.LastParagraphIndex == this.ParagraphIndex && this.ParagraphIndex > ParagraphIndex.Zero)
                    this.applyChangesParagraphIndex = this.ParagraphIndex - 1;
                else
                    this.applyChangesParagraphIndex = this.ParagraphIndex;
            }
            else
                this.applyChangesParagraphIndex = this.ParagraphIndex;
            Paragraph beginParagraph = PieceTable.Paragraphs[applyChangesParagraphIndex];
            Paragraph endParagraph = PieceTable.Paragraphs[this.ParagraphIndex];

            PieceTable.ApplyChanges(ChangeType, beginParagraph.FirstRunIndex, endParagraph.LastRunIndex + 1);
        }
        /// <summary>
        /// Both paragraphs are looked up again after the edit, so the range covers the runs the
        /// insertion added. The end here is the insertion paragraph's last run, without the +1 used
        /// before the edit.
        /// </summary>
        protected internal override void ApplyChanges() {
            Paragraph beginParagraph = PieceTable.Paragraphs[applyChangesParagraphIndex];
            Paragraph endParagraph = PieceTable.Paragraphs[this.ParagraphIndex];
            PieceTable.ApplyChanges(ChangeType, beginParagraph.FirstRunIndex, endParagraph.LastRunIndex);
        }

        protected internal abstract ParagraphIndex CalculateInsertionParagraphIndex();
    }
    #endregion

    #region PieceTableInsertTextAtLogPositionCommand
    /// <summary>
    /// Inserts a non-empty string at a log position into the paragraph held in ParagraphIndex,
    /// optionally tied to a note.
    /// </summary>
    public class PieceTableInsertTextAtLogPositionCommand : PieceTableInsertObjectAtLogPositionCommand {
        readonly string text;
        public PieceTableInsertTextAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, string text, bool forceVisible)
            : this(pieceTable, logPosition, text, forceVisible, null) {
        }
        /// <summary>
        /// Null or empty text is passed to Exceptions.ThrowArgumentException. associatedNote may be
        /// null, which is what the shorter constructor passes.
        /// </summary>
        public PieceTableInsertTextAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, string text, bool forceVisible, Note associatedNote)
            : base(pieceTable, logPosition, forceVisible) {
            if (string.IsNullOrEmpty(text))
                Exceptions.ThrowArgumentException("text", text);
            this.text = text;
            this.AssociatedNote = associatedNote;
        }
        public string Text { get { return text; } }
        protected internal override DocumentModelChangeType ChangeType { get { return DocumentModelChangeType.InsertText; } }
        public Note AssociatedNote { get; }

        /// <summary>
        /// ParagraphIndex is the value set by CalculateExecutionParameters for this command.
        /// </summary>
        protected internal override void ExecuteCore() {
            PieceTable.InsertTextCore(ParagraphIndex, LogPosition, text, ForceVisible, AssociatedNote);
        }
    }
    #endregion

    #region PieceTableInsertNoteAtLogPositionCommand (abstract class)
    /// <summary>
    /// Note insertions always pass forceVisible as false and report changes as InsertText.
    /// Subclasses choose a footnote or an endnote run in ExecuteCore.
    /// </summary>
    public abstract class PieceTableInsertNoteAtLogPositionCommand : PieceTableInsertObjectAtLogPositionCommand {
        protected PieceTableInsertNoteAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, Note associatedNote)
            : base(pieceTable, logPosition, false) {
            this.AssociatedNote = associatedNote;
        }
        protected internal override DocumentModelChangeType ChangeType { get { return DocumentModelChangeType.InsertText; } }
        public Note AssociatedNote { get; }
    }
    #endregion

    #region PieceTableInsertFootnoteAtLogPositionCommand
    public class PieceTableInsertFootnoteAtLogPositionCommand : PieceTableInsertNoteAtLogPositionCommand {
        public PieceTableInsertFootnoteAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, Note associatedNote)
            : base(pieceTable, logPosition, associatedNote) {
        }
        protected internal override void ExecuteCore() {
            PieceTable.InsertFootnoteRunCore(ParagraphIndex, LogPosition, AssociatedNote);
        }
    }
    #endregion

    #region PieceTableInsertEndnoteAtLogPositionCommand
    public class PieceTableInsertEndnoteAtLogPositionCommand : PieceTableInsertNoteAtLogPositionCommand {
        public PieceTableInsertEndnoteAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, Note associatedNote)
            : base(pieceTable, logPosition, associatedNote) {

        }
        protected internal override void ExecuteCore() {
            PieceTable.InsertEndnoteRunCore(ParagraphIndex, LogPosition, AssociatedNote);
        }
    }
    #endregion

    #region PieceTableInsertPlainTextAtLogPositionCommand
    /// <summary>
    /// Replaces the single InsertTextCore call with a line-by-line insertion through
    /// PieceTable.InsertText and PieceTable.InsertParagraph.
    /// </summary>
    public class PieceTableInsertPlainTextAtLogPositionCommand : PieceTableInsertTextAtLogPositionCommand {
        public PieceTableInsertPlainTextAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, string text, bool forceVisible)
            : base(pieceTable, logPosition, text, forceVisible) {
        }
        protected internal override void ExecuteCore() {
            InsertPlainTextCore(LogPosition, Text);
        }
        /// <summary>
        /// Walks the text line by line. For "ab\r\ncd" at position 10, it inserts "ab" at 10 and
        /// keeps that run as the prototype, then moves to 12. It adds a paragraph at 12 and moves
        /// to 13, then inserts "cd" at 13 and copies the prototype's character properties and style
        /// onto it. An empty line inserts no text but still adds a paragraph, so "\n\n" gives two
        /// paragraph marks, and a trailing break also adds one.
        /// </summary>
        protected internal virtual void InsertPlainTextCore(DocumentLogPosition position, string text) {
            int textLength = text.Length;
            int i = 0;
            // First run inserted by this call; the run of each later line takes its character
            // properties and character style.
            TextRunBase prototypeRun = null;
            while (i < textLength) {
                string nextLine = GetNextLine(text, ref i);
                if (!string.IsNullOrEmpty(nextLine)) {
                    PieceTable.InsertText(position, nextLine, ForceVisible);
                    TextRunBase newRun = PieceTable.LastInsertedRunInfo.Run;
                    if (prototypeRun != null)
                        newRun.ApplyFormatting(prototypeRun.CharacterProperties.Info.Info, prototypeRun.CharacterProperties.Info.Options, prototypeRun.CharacterStyleIndex, ForceVisible);
                    else
                        prototypeRun = newRun;
                    // The position advances past the inserted characters so that the following
                    // paragraph or line lands after them.
                    position += nextLine.Length;
                }
                if (ShouldAddParagraph(text, ref i)) {
                    PieceTable.InsertParagraph(position, ForceVisible);
                    // A paragraph mark occupies one log position.
                    position++;
                }
            }
        }
        /// <summary>
        /// Collects characters from index up to, but not including, the next CR or LF, and leaves
        /// index on that break. It returns an empty string when index already sits on a break or at
        /// the end.
        /// </summary>
        protected internal static string GetNextLine(string source, ref int index) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int sourceLength = source.Length;
            while ((index < sourceLength) && (source[index] != '\x0d') && (source[index] != '\x0a')) {
                sb.Append(source[index]);
                index++;
            }
            return sb.ToString();
        }
        /// <summary>
        /// Consumes one line break at index. CR, LF and CRLF each count as one break, while LFCR
        /// and CRCR count as two. It returns true whenever index was before the end, which after
        /// GetNextLine means index stood on a break.
        /// </summary>
        protected internal static bool ShouldAddParagraph(string source, ref int index) {
            int sourceLength = source.Length;
            if (index < sourceLength) {
                if ((index < sourceLength) && (source[index] == '\x0d'))
                    index++;
                if ((index < sourceLength) && (source[index] == '\x0a'))
                    index++;
                return true;
            }
            else
                return false;
        }
    }
    #endregion

    #region PieceTableInsertNonEditableParagraphAtLogPositionCommand
    /// <summary>
    /// Changes only how the paragraph is inserted; position and change handling stay with
    /// PieceTableInsertParagraphAtLogPositionCommand.
    /// </summary>
    public class PieceTableInsertNonEditableParagraphAtLogPositionCommand : PieceTableInsertParagraphAtLogPositionCommand {
        public PieceTableInsertNonEditableParagraphAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, bool forceVisible)
            : base(pieceTable, logPosition, forceVisible) {
        }
        protected override void PerformInsert() {
            PieceTable.InsertNonEditableParagraphCore(ParagraphIndex, LogPosition, ForceVisible);
        }
    }
    #endregion

    #region PieceTableInsertInlinePictureAtLogPositionCommand
    public class PieceTableInsertInlinePictureAtLogPositionCommand : PieceTableInsertObjectAtLogPositionCommand {
        readonly OfficeImage image;
        readonly Size actualSize;
        public PieceTableInsertInlinePictureAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, OfficeImage image, Size actualSize, bool forceVisible)
            : base(pieceTable, logPosition, forceVisible) {
            // The image must be non-null, the width may be zero, and the height must be positive.
            Guard.ArgumentNotNull(image, "image");
            Guard.ArgumentNonNegative(actualSize.Width, "actualSize.Width");
            Guard.ArgumentPositive(actualSize.Height, "actualSize.Height");
            this.image = image;
            this.actualSize = actualSize;
        }

        public OfficeImage Image { get { return image; } }
        public Size ActualSize { get { return actualSize; } }

        protected internal override DocumentModelChangeType ChangeType { get { return DocumentModelChangeType.InsertInlinePicture; } }

        protected internal override void ExecuteCore() {
            // The fifth argument is passed as false, and the created result is stored in Result.
            this.Result = PieceTable.InsertInlineImageCore(ParagraphIndex, LogPosition, Image, actualSize, false, ForceVisible);
        }
    }
    #endregion

    #region InsertEmbeddedObjectRunAtLogPositionCommand

    public class InsertEmbeddedObjectRunAtLogPositionCommand : PieceTableInsertObjectAtLogPositionCommand {
        readonly IEmbeddedObject embeddedObject;

        public InsertEmbeddedObjectRunAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, IEmbeddedObject embeddedObject, bool forceVisible)
            : base(pieceTable, logPosition, forceVisible) {
            Guard.ArgumentNotNull(embeddedObject, "embeddedObject");
            this.embeddedObject = embeddedObject;
        }

        public IEmbeddedObject EmbeddedObject { get => embeddedObject; }
        /// <summary>
        /// Null until ExecuteCore runs; after that it holds the run the piece table created.
        /// </summary>
        public EmbeddedObjectRun EmbeddedObjectRun { get; private set; }
        protected internal override DocumentModelChangeType ChangeType { get { return DocumentModelChangeType.InsertOleObject; } }

        protected internal override void ExecuteCore() {
            EmbeddedObjectRun = PieceTable.InsertEmbeddedObjectRunCore(ParagraphIndex, LogPosition, EmbeddedObject, ForceVisible);
        }
    }
    #endregion

    #region PieceTableInsertInlineCustomObjectAtLogPositionCommand
    public class PieceTableInsertInlineCustomObjectAtLogPositionCommand : PieceTableInsertObjectAtLogPositionCommand {
        readonly IInlineCustomObject customObject;
        readonly Size actualSize;
        public PieceTableInsertInlineCustomObjectAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, IInlineCustomObject customObject, Size actualSize, bool forceVisible)
            : base(pieceTable, logPosition, forceVisible) {
            // Both dimensions may be zero, unlike the picture command, which requires a positive
            // height.
            Guard.ArgumentNotNull(customObject, "customObject");
            Guard.ArgumentNonNegative(actualSize.Width, "actualSize.Width");
            Guard.ArgumentNonNegative(actualSize.Height, "actualSize.Height");
            this.customObject = customObject;
            this.actualSize = actualSize;
        }
        public IInlineCustomObject CustomObject { get { return customObject; } }
        public Size ActualSize { get { return actualSize; } }
        protected internal override DocumentModelChangeType ChangeType { get { return DocumentModelChangeType.InsertInlineCustomObject; } }
        protected internal override void ExecuteCore() {
            PieceTable.InsertInlineCustomObjectCore(ParagraphIndex, LogPosition, CustomObject, ActualSize, ForceVisible);
        }
    }
    #endregion

}
