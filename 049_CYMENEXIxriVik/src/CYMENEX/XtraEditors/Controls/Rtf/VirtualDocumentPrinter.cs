/*
 * Lays out a rich-text document into one virtual column, exports that layout, and measures the
 * height the document needs at a given pixel width. VirtualDocumentPrinter plugs in its own nested
 * strategy provider and formatting controller. Through them it chooses a GDI or GDI+ box measurer,
 * builds table grids with TableGridCalculator's extra flag set, and uses the simple-view and
 * forced floating-table formatters. GetEditorHeight formats at a width and sets isFormatPerformed.
 * Export2 then reformats only when the width changed or a GDI measurer is given, and always
 * exports last. ColumnSize and isFormatPerformed are the state these calls share.
 */
using System;
using System.Drawing;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Native;
using CYMENEX.IxriVik.Tables.Native;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Text;
using CYMENEX.IxriVik;
using CYMENEX.Office.Utils;
namespace CYMENEX.XtraEditors.Controls.Rtf {
    public class VirtualDocumentPrinter : SimpleDocumentPrinter {
        /// <summary>
        /// Set by GetEditorHeight or the IsFormatPerformed setter; Export2 reads it to pick which
        /// Format overload to use.
        /// </summary>
        bool isFormatPerformed;
        public VirtualDocumentPrinter(DocumentModel documentModel)
            : base(documentModel, new StrategyProvider()) {
        }
        public Size VirtualColumnSize { get { return ColumnSize; } set {
                // An equal size returns early, so ColumnSize is not reassigned.
                if (ColumnSize.Equals(value))
                    return;
                ColumnSize = value;
            } 
        }
        public void Export2(Graphics graphics, IDocumentLayoutExporter exporter, Size columnSize, BoxMeasurer measurer) {
            // The width is captured before assigning the new size, and only width is compared. For
            // example, 500x300 changed to 500x800 does not reformat unless the measurer is a
            // GdiBoxMeasurer.
            int oldWidth = ColumnSize.Width;
            VirtualColumnSize = columnSize;
            if (oldWidth != ColumnSize.Width || measurer is GdiBoxMeasurer) {
                // After an earlier format, layout is redone with the Graphics and the new column
                // height. Otherwise it uses the measurer with an unbounded height, or Format(null)
                // when there is no measurer.
                if (this.isFormatPerformed)
                    base.Format(graphics, ColumnSize.Height);
                else
                    if (measurer != null)
                    base.Format(measurer, int.MaxValue);
                else
                    base.Format(null);
            }
            // Runs even when no reformat happened, exporting the existing layout.
            Export(exporter);
        }
        protected override void Export(IDocumentLayoutExporter exporter) {
            IPageFloatingObjectExporter floatingExporter = exporter as IPageFloatingObjectExporter;
            // When the exporter handles floating objects and a page exists, the base export runs
            // inside the first page's area callback. The callback ignores its page argument.
            if (floatingExporter != null && Controller.PageController.Pages.Count > 0)
                floatingExporter.ExportPageAreaCore(Controller.PageController.Pages[0], Controller.DocumentModel.MainPieceTable, delegate(Page page) {
                    ExportCore(exporter);
                });
            else
                base.Export(exporter);
        }
        /// <summary>
        /// Calls the base export directly, skipping the floating-object wrapping done by the
        /// override.
        /// </summary>
        void ExportCore(IDocumentLayoutExporter exporter) {
            base.Export(exporter);
        }
        public bool IsFormatPerformed { get { return isFormatPerformed; } set {
                if (this.isFormatPerformed == value)
                    return;
                this.isFormatPerformed = value;
            }
        }
        class StrategyProvider : DocumentPrinterMeasurementAndDrawingStrategyProvider {
            protected override MeasurementAndDrawingStrategy CreateMeasurementAndDrawingStrategyCore(DocumentModel documentModel, Graphics gr) {
                return new VirtualDocumentPrinterMeasurementAndDrawingStrategy(documentModel, gr);
            }
        }
        /// <summary>
        /// Converts the pixel size to layout units, formats within that column, raises the result
        /// to the lowest bottom edge of the first page's floating drawing objects and floating
        /// tables, and converts back to pixels with the vertical DPI.
        /// </summary>
        internal int GetEditorHeight(Graphics graphics, int width, int maxHeight, float scaleFactor) {
            DocumentLayoutUnitConverter converter = DocumentModel.LayoutUnitConverter;
            using (GraphicsToLayoutUnitsModifier modifier = new GraphicsToLayoutUnitsModifier(graphics, converter)) {
                Size documentLayoutSize = converter.PixelsToLayoutUnits(new Size(width, maxHeight), graphics.DpiX, graphics.DpiY);
                ColumnSize = documentLayoutSize;
                int resultHeight = Format(graphics, documentLayoutSize.Height);
                isFormatPerformed = true;
                if (Controller.PageController.Pages.Count > 0) {
                    Page page = Controller.PageController.Pages[0];
                    foreach (DrawingObjectBox box in page.GetSortedNonBackgroundFloatingObjects()) 
                        resultHeight = Math.Max(box.Bounds.Bottom, resultHeight);                    
                    foreach (FloatingTableBox box in page.FloatingTables)
                        resultHeight = Math.Max(box.Bounds.Bottom, resultHeight);
                }
                return converter.LayoutUnitsToPixels(resultHeight, graphics.DpiY);
            }
        }
        internal void ClearColumns() {
            // Going through the property leaves the size untouched when it is already empty.
            VirtualColumnSize = Size.Empty;
        }
        protected internal override DocumentPrinterFormattingController CreateDocumentPrinterFormattingController(IDocumentFormattingContext context) {
            return new VirtualDocumentPrinterFormattingController(context);
        }
    }
    public class VirtualDocumentPrinterMeasurementAndDrawingStrategy : DocumentPrinterMeasurementAndDrawingStrategy {
        readonly Graphics gr;
        public VirtualDocumentPrinterMeasurementAndDrawingStrategy(DocumentModel documentModel, Graphics gr)
            : base(documentModel) {
            this.gr = gr;
        }
        public override BoxMeasurer CreateBoxMeasurer() {
            // The choice is fixed here from the painter's GDI+ setting, using the Graphics passed
            // to the strategy.
            if (RichTextEditPainter.ShouldUseGdiPlus(null))
                return new GdiPlusBoxMeasurer(DocumentModel, gr);
            else
                return new GdiBoxMeasurer(DocumentModel, gr, false);
        }
    }
    public class VirtualRowsController : RowsController {
        public VirtualRowsController(DocumentFormattingController documentFormattingController, ColumnController columnController)
            : base(documentFormattingController, columnController, new ViewLayoutOptionsProvider(documentFormattingController.DocumentModel.LayoutOptions.PrintLayoutView)) {
        }
        public override TableGridCalculator CreateTableGridCalculator(Table table, TableWidthsCalculator widthsCalculator, int maxTableWidth) {
            return new TableGridCalculator(table, widthsCalculator, maxTableWidth, true);
        }
    }
    public class VirtualDocumentPrinterFormattingController : DocumentPrinterFormattingController {
        public VirtualDocumentPrinterFormattingController(IDocumentFormattingContext context)
            : base(context) {
        }
        protected internal override RowsController CreateRowController() {
            return new VirtualRowsController(this, ColumnController);
        }
        public override FloatingTableDocumentFormattingController CreateFloatingTableDocumentFormattingController(FloatingTableFormattingContext context) {
            return new SimpleViewFloatingTableDocumentFormattingController(context);
        }
        protected internal override FloatingTableFormatter CreateFloatingTableFormatter(ParagraphFormatter formatter) {
            return new ForcedFloatingTableFormatter(formatter);
        }
    }
}
