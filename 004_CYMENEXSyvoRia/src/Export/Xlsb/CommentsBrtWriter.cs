/*
 * Serializes a worksheet's comments into an XLSB comments part: one block listing each distinct
 * author once, then one block with every comment pointing to its author by position in that list.
 * Each comment record carries a single-cell reference, a zeroed GUID and a text record whose
 * format runs map the comment's runs to exported font indexes. WriteCommentAuthors must run before
 * WriteCommentList because it fills the author lookup the comments use.
 */
using System.Collections.Generic;
using System.IO;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Export.Xlsb {
    public class CommentsBrtWriter : BrtWriterBase {
        #region Fields
        /// <summary>
        /// Maps a model author id to its zero-based position in the written author list; filled by
        /// WriteCommentAuthors and read by WriteComment.
        /// </summary>
        readonly Dictionary<int, int> authorIndex = new Dictionary<int, int>();
        #endregion

        #region Properties
        public Worksheet Worksheet { get; }
        #endregion

        public CommentsBrtWriter(XlsbExporter exporter, BinaryWriter streamWriter, Worksheet worksheet) : base(streamWriter, exporter) {
            Worksheet = worksheet;
        }
        protected override XlsbBeginCommand GetInitialCommand() {
            return new XlsbCommentsInitialCommand();
        }
        protected override void WriteContentCore() {
            BeginCommand(new XlsbBeginCommentsCommand());
            WriteCommentAuthors();
            WriteCommentList();
            EndCommand();
        }
        void WriteCommentAuthors() {
            BeginCommand(new XlsbBeginCommentAuthorsCommand());
            int index = 0;
            // Authors are numbered in order of first appearance: comments by authors 7, 3, 7 give
            // {7→0, 3→1} and write two author records.
            for (int i = 0; i < Worksheet.Comments.Count; i++) {
                int authorId = Worksheet.Comments[i].AuthorId;
                if (authorIndex.ContainsKey(authorId))
                    continue;
                authorIndex.Add(authorId, index);
                index++;
                XlsbCommentAuthorCommand command = new XlsbCommentAuthorCommand();
                command.Author = new XLWideString(DocumentModel.CommentAuthors[authorId]);
                WriteCommand(command);
            }
            EndCommand();
        }
        void WriteCommentList() {
            BeginCommand(new XlsbBeginCommentListCommand());
            foreach (Comment comment in Worksheet.Comments)
                WriteComment(comment);
            EndCommand();
        }
        void WriteComment(Comment comment) {
            XlsbBeginCommentCommand command = new XlsbBeginCommentCommand();
            // The dictionary lookup throws for an author missing from the table, so the author
            // block must be written before any comment.
            command.AuthorIndex = authorIndex[comment.AuthorId];
            // The reference covers one cell: the row and the column are each repeated as first and
            // last.
            command.CellRfx = new UncheckedRfx(comment.Reference.Row, comment.Reference.Row, comment.Reference.Column, comment.Reference.Column);
            // The GUID is written as sixteen zero bytes.
            command.GUID = new byte[16];
            BeginCommand(command);
            WriteCommentText(comment);
            EndCommand();
        }
        void WriteCommentText(Comment comment) {
            XlsbCommentTextCommand command = new XlsbCommentTextCommand();
            command.RichString.Value = comment.GetPlainText();
            command.RichString.FormatRuns = new List<XtraExport.Xls.XlsFormatRun>();
            // Each run starts where the earlier runs end: runs of lengths 5 and 3 give CharIndex 0
            // and 5.
            int index = 0;
            foreach (CommentRun commentRun in comment.Runs) {
                XtraExport.Xls.XlsFormatRun formatRun = new XtraExport.Xls.XlsFormatRun();
                formatRun.CharIndex = index;
                // A run's font is looked up in the model's font cache and then mapped to the index
                // it has in the exported style sheet.
                int fontIndex = DocumentModel.Cache.FontInfoCache.GetItemIndex(commentRun.Info);
                int resultIndex = Exporter.ExportStyleSheet.GetFontIndex(fontIndex);
                formatRun.FontIndex = resultIndex;
                command.RichString.FormatRuns.Add(formatRun);
                index += commentRun.Content.Length;
            }
            // The rich-string flag is set only when at least one format run exists, so a comment
            // with no runs is written as plain text.
            command.RichString.HasRichString = command.RichString.FormatRuns.Count > 0;
            WriteCommand(command);
        }
    }
}
