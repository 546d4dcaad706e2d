/*
 * Lays out a comment's content with a heading placed beside its first row. PerformPrimaryFormat
 * measures CommentHeading and passes the heading size and the first paragraph's left indent to the
 * comment rows controller before the base formatting runs. Afterwards it pushes the first page
 * down when the heading is taller than the first row. CommentHeading must be set before
 * formatting, since it is measured here.
 */
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
    public class CommentContentPrinter : IndependentContentPrinter {
        public CommentContentPrinter(ContentTypeBase content, Page pageNumberSource, BoxMeasurer measurer) : base(content, pageNumberSource, measurer) {
        }
        public string CommentHeading { get; set; }
        public Rectangle CommentHeadingBounds { get; set; }
        public FontInfo CommentHeadingFontInfo { get; set; }
        public int CommentHeadingOffset { get; set; }
        protected internal override DocumentPrinterFormattingController CreateDocumentPrinterFormattingController(IDocumentFormattingContext context) {
            return new CommentPrinterFormattingController(context);
        }
        protected internal override int PerformPrimaryFormat(int maxHeight) {
            int commentHeadingFontIndex = DocumentModel.FontCache.CalcFontIndex("Calibri", 20, true, false, CharacterFormattingScript.Normal, false, false);
            CommentHeadingFontInfo = DocumentModel.FontCache[commentHeadingFontIndex];
            Size commentHeadingSize = this.DocumentLayout.Measurer.MeasureText(CommentHeading, CommentHeadingFontInfo, AdvancedCharacterMeasuringOptions.Empty);
            Paragraph firstParagraph = PieceTable.Paragraphs[ParagraphIndex.Zero];
            DocumentModelUnitToLayoutUnitConverter unitConverter = DocumentModel.ToDocumentLayoutUnitConverter;
            CommentHeadingOffset = unitConverter.ToLayoutUnits(firstParagraph.LeftIndent);
            this.CommentHeadingBounds = new Rectangle(new Point(0, 0), commentHeadingSize);
            // The cast throws InvalidCastException if the controller's rows controller is any type
            // other than CommentRowsController.
            CommentRowsController commentController = (CommentRowsController)Controller.RowsController;
            commentController.CommentHeadingSize = commentHeadingSize;
            commentController.CommentHeadingOffset = CommentHeadingOffset;
            int result = base.PerformPrimaryFormat(maxHeight);
            Rectangle firstRowBox = this.DocumentLayout.Pages.First.Areas.First.Columns.First.Rows.First.Bounds;
            // The heading competes with the first row for height only when that row starts at the
            // very top. For example, a heading 30 high and a row 20 high give a difference of 10,
            // so the page moves down 10 and the returned height grows by 10. A row at least as
            // tall as the heading needs no shift.
            if (firstRowBox.Y == 0) {
                int heightDifference = CommentHeadingBounds.Height - firstRowBox.Height;
                if (heightDifference > 0) {
                    this.DocumentLayout.Pages.First.MoveVertically(heightDifference);
                    result += heightDifference;
                }
            }
            return result;
        }
    }
}
