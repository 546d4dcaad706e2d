/*
 * Base for printers that format one content type's piece table on its own. It borrows a shared
 * BoxMeasurer and takes page numbers from a given page.
 */
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
    public abstract class IndependentContentPrinter : SimpleDocumentPrinter {
        readonly ContentTypeBase contentType;
        readonly Page pageNumberSource;
        readonly BoxMeasurer measurer;
        protected IndependentContentPrinter(ContentTypeBase contentType, Page pageNumberSource, BoxMeasurer measurer)
            : base(contentType.DocumentModel, EmptyMeasurementAndDrawingStrategyProvider.Instance) {
            this.contentType = contentType;
            this.pageNumberSource = pageNumberSource;
            this.measurer = measurer;
        }
        public override PieceTable PieceTable { get => contentType.PieceTable; }
        protected override Page PageNumberSource { get { return pageNumberSource; } }
        /// <summary>
        /// Points the shared measurer at this content's piece table while formatting runs. The
        /// finally block restores the previous piece table, so the measurer returns to its old
        /// state even when formatting throws.
        /// </summary>
        public int Format(int maxHeight) {
            var saveMeasurerPieceTable = measurer.PieceTable;
            measurer.PieceTable = this.PieceTable;
            try {
                return Format(measurer, maxHeight);
            }
            finally {
                measurer.PieceTable = saveMeasurerPieceTable;
            }
        }
        protected override ParagraphFinalFormatter CreateParagraphFinalFormatter(DocumentLayout documentLayout) {
            ParagraphFinalFormatter result = base.CreateParagraphFinalFormatter(documentLayout);
            result.CanFormatChangedLineMarkBoxes = false;
            return result;
        }
    }
}
