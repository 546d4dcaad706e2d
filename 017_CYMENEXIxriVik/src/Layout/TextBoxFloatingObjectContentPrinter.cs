/*
 * Formats a text box's content as independent content. It differs from its base only in the
 * formatting controller, which also receives the parent rows controller passed in, or null when
 * none is given.
 */
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
    public class TextBoxFloatingObjectContentPrinter : IndependentContentPrinter {
        readonly RowsController parentRowsController;
        public TextBoxFloatingObjectContentPrinter(ContentTypeBase textBoxContentType, Page pageNumberSource, BoxMeasurer measurer, RowsController parentRowsController = null) : base(textBoxContentType, pageNumberSource, measurer) {
            this.parentRowsController = parentRowsController;
        }
        protected internal override DocumentPrinterFormattingController CreateDocumentPrinterFormattingController(IDocumentFormattingContext context) {
            return new TextBoxDocumentPrinterFormattingController(context, parentRowsController);
        }
    }
}
