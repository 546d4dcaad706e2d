/*
 * Exports worksheet pages to PDF on top of the print worksheet exporter. For each page it prepends
 * scale and translation transforms, creates a heading or border painter when grid lines or
 * headings are printed, exports the page, and in a finally block restores the original transform
 * and drops the painter. Overrides supply PDF border and text painters. The Begin and End table
 * hooks open and close nested accessible objects (table, header or body group, row, cell) in
 * matching order for tagged output.
 */
using CYMENEX.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.XtraPrinting.Accessibility;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.TileLayout.Print;
using System.Drawing;

namespace CYMENEX.SyvoRia.Export.Pdf
{
    public class PdfWorksheetExporter : PrintWorksheetExporter, IPdfSheetExporter
    {
        /// <summary>
        /// Set only while ExportPageContent runs; null means headings and the area border are
        /// skipped.
        /// </summary>
        PdfHeadingBorderPainter headingPainter;
        bool inTableBody;
        /// <summary>
        /// The last object opened at each nesting level, kept so the End hook can close the same
        /// instance.
        /// </summary>
        AccessibleObject table = null, tableHeader = null, tableBody = null, row = null, cell = null;

        public PdfWorksheetExporter(WorksheetLayout worksheetLayout, DocumentModel documentModel, PdfSpreadsheetGraphics graphics, FontCache fontCache)
            : base(worksheetLayout, documentModel, graphics, fontCache)
        {}
        
        /// <summary>
        /// Hides the base Graphics with a typed cast to the PDF graphics.
        /// </summary>
        internal new PdfSpreadsheetGraphics Graphics { get { return (PdfSpreadsheetGraphics)base.Graphics; } }

        public override bool BlackAndWhiteMode =>
            WorksheetLayout.Worksheet.Properties.PrintSetup.BlackAndWhite;
        protected internal override bool PrintGridLines =>
            WorksheetLayout.Worksheet.PrintSetup.PrintGridLines;

        public void ExportPageContent(Page page)
        {
            DXMatrix originalTransform = Graphics.Transform;
            try
            {
                Point offset = page.Location;
                Size headingSize = WorksheetLayout.PageInfo.HeadingSize;
                // Both transforms are prepended, so points are translated first and then scaled:
                // with offset X 100 and scale 0.5, a point at X 0 lands at 50 before the original
                // transform applies.
                Graphics.ScaleTransform(WorksheetLayout.ScaleFactor, WorksheetLayout.ScaleFactor, DXMatrixOrder.Prepend);
                Graphics.TranslateTransform(offset.X, offset.Y, DXMatrixOrder.Prepend);
                PrintSetup printSetup = WorksheetLayout.Worksheet.PrintSetup;
                // Grid lines without headings give a border-only painter, headings give a full
                // heading painter, and neither gives no painter.
                this.headingPainter = PrintGridLines || printSetup.PrintHeadings
                    ? CreateHeadingPainter(page.Bounds, headingSize, !printSetup.PrintHeadings)
                    : null;
                ExportPage(page);
            }
            finally
            {
                // Resetting and then multiplying by the saved matrix restores the original
                // transform even when exporting throws.
                Graphics.ResetTransform();
                Graphics.MultiplyTransform(originalTransform, DXMatrixOrder.Append);
                this.headingPainter = null;
            }
        }

        PdfHeadingBorderPainter CreateHeadingPainter(Rectangle clientBounds, Size headingSize, bool printOnlyGridLines)
        {
            float defaultDpi = 16;
            if (printOnlyGridLines)
                return new PdfHeadingBorderPainter(Graphics, clientBounds, headingSize, defaultDpi);
            else
                return new PdfHeadingPainter(Graphics, clientBounds, headingSize, WorksheetLayout, defaultDpi,
                    DocumentModel.Properties.UseR1C1ReferenceStyle);
        }

        protected internal override void ExportHeadings(Pane pane, WorksheetLayout worksheetLayout)
        {
            if (headingPainter != null)
                headingPainter.DrawHeadings(pane, worksheetLayout);
        }

        protected internal override void ExportAreaBorder()
        {
            if (headingPainter != null)
                headingPainter.DrawBorder();
        }
        
        protected override PrintCellBorderPainter CreateCellBorderPainter(TileLayout.TileLayout layout, IExportGraphics graphics, DocumentLayoutUnitConverter layoutUnitConverter)
        {
            // Uses the typed Graphics property and the exporter's own black-and-white mode rather
            // than the graphics argument.
            return new PdfCellBorderPainter(layout, Graphics, layoutUnitConverter, this.BlackAndWhiteMode);
        }
        protected override PrintCellTextPainter CreateCellTextPainter(IExportGraphics graphics, bool blackWhiteMode)
        {
            return new PdfCellTextPainter(Graphics, blackWhiteMode);
        }

        protected override void BeginAccessibleTableObjects(LayoutCellInfo tableInfo)
        {
            // Tagging happens only for PDF export; otherwise no accessible objects are opened.
            if (!IsPdfExport)
                return;

            // The nesting order is table, then header or body group, then row, then cell;
            // EndAccessibleTableObjects closes them in reverse.
            if (tableInfo.IsFirst)
            {
                table = new AccessibleObject(AccessibleRole.Table);
                Graphics.BeginAccessibleObject(table);
            }

            if (tableInfo.IsHeader)
            {
                if (tableInfo.IsFirstInRow)
                {
                    tableHeader = new AccessibleObject(AccessibleRole.RowHeader);
                    Graphics.BeginAccessibleObject(tableHeader);
                }
            }
            else
            {
                // The body group opens once, at the first body cell, and inTableBody records that
                // it is open.
                if (tableInfo.IsFirstInBody)
                {
                    tableBody = new AccessibleObject(AccessibleRole.RowGroup);
                    Graphics.BeginAccessibleObject(tableBody);
                    inTableBody = true;
                }
            }
            if (tableInfo.IsFirstInRow)
            {
                row = new AccessibleObject(AccessibleRole.Row);
                Graphics.BeginAccessibleObject(row);
            }

            cell = new AccessibleObject(AccessibleRole.Cell);
            Graphics.BeginAccessibleObject(cell);
        }

        protected override void EndAccessibleTableObjects(LayoutCellInfo tableInfo)
        {
            if (!IsPdfExport)
                return;

            // The cell always closes first, and the row closes at the row's last cell.
            Graphics.EndAccessibleObject(cell);

            if (tableInfo.IsLastInRow)
                Graphics.EndAccessibleObject(row);

            if (tableInfo.IsHeader)
            {
                // A header group closes at the end of each header row in which one was opened.
                if (tableInfo.IsLastInRow && tableHeader != null)
                    Graphics.EndAccessibleObject(tableHeader);
            }
            else
            {
                // The body group closes only at the table's last cell and only if it was opened,
                // and the flag is then cleared.
                if (tableInfo.IsLast && inTableBody && tableBody != null)
                {
                    Graphics.EndAccessibleObject(tableBody);
                    inTableBody = false;
                }
            }
            // The table closes last, after its cell, row and group.
            if (tableInfo.IsLast)
                Graphics.EndAccessibleObject(table);
        }

    }
}
