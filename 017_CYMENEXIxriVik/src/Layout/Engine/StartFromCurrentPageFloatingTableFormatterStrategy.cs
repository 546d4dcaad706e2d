/*
 * Lays out a floating table in its own nested layout and turns each resulting page into a
 * FloatingTableBox placed on the parent layout. The constructor captures the topmost floating
 * table for the current paragraph and reads the origin and preferred Y from the parent rows
 * controller. It then builds a FloatingTableParagraphFormatter over a fresh DocumentLayout. Format
 * lays out every table paragraph, drops an empty leading page, and computes the first part's
 * location with TablePositionCalculator. It emits one box per nested page: the first at that
 * location, later ones at each page's client top. Virtual members let a subclass start the table
 * on the next page.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using CYMENEX.IxriVik.Internal;
    using CYMENEX.IxriVik.Layout;
    using CYMENEX.IxriVik.Layout.TableLayout;
    using CYMENEX.IxriVik.Model;

    public class StartFromCurrentPageFloatingTableFormatterStrategy {

        /// <summary>
        /// Assignment order matters. GetPreferredY reads Table, and the nested formatting context
        /// reads OriginX, OriginY and PreferredY, so the formatter is created last. Overrides of
        /// the virtual getters run here, before any subclass constructor body.
        /// </summary>
        public StartFromCurrentPageFloatingTableFormatterStrategy(ParagraphFormatter paragraphFormatter) {
            this.ParentFormatter = paragraphFormatter;
            this.Table = GetCurrentTable();
            this.OriginX = GetOriginX();
            this.OriginY = GetOriginY();
            this.PreferredY = GetPreferredY();
            this.EndParagraphIndex = Table.EndParagraphIndex;
            this.Formatter = CreateFloatingTableParagraphFormatter();
        }

        int OriginX { get; }
        int OriginY { get; set; }
        int PreferredY { get; }
        /// <summary>
        /// Set by Format from the first nested page and read back through ShouldRestart via the
        /// first box.
        /// </summary>
        int FirstTablePartHeight { get; set; }

        FloatingTableParagraphFormatter Formatter { get; }

        Table Table { get; }

        TablesController TablesController { get { return Controller.RowsController.TablesController; } }

        protected ParagraphFormatter ParentFormatter { get; }

        public FloatingTableDocumentFormattingController Controller { get { return Formatter.Controller; } }

        public ParagraphIndex EndParagraphIndex { get; }

        protected virtual FloatingTableSite FirstPageSite { get { return FloatingTableSite.ParentPage; } }

        /// <summary>
        /// Used as the placement origin Y for the position calculator; a subclass may replace it.
        /// </summary>
        protected virtual int TopOffset { get { return OriginY; } }

        public List<FloatingTableBox> Format() {
            int tableWidth = FormatCore();
            var pages = Controller.DocumentLayout.Pages;
            // An empty first page is dropped only when another page follows, so at least one page
            // always remains.
            if(pages.First.IsEmpty && pages.Count > 1)
                pages.RemoveAt(0);
            this.FirstTablePartHeight = CalculateTableHeight(pages.First);
            var firstPageTableLocation = CalculateFirstPageTableLocation(tableWidth, FirstTablePartHeight);

            // One page gives a single box marked as the last part. N pages give a first box, N-2
            // middle boxes and a last box. Example: with 3 pages, only page 0 uses the computed
            // location; pages 1 and 2 start at their client top Y and reuse page 0's X.
            if(pages.Count == 1)
                return new List<FloatingTableBox>() { ProcessSinglePage(pages.First, firstPageTableLocation, tableWidth, FirstTablePartHeight) };
            var boxes = new List<FloatingTableBox>();
            boxes.Add(ProcessFirstPage(pages.First, firstPageTableLocation, tableWidth, FirstTablePartHeight));
            for(int i = 1; i < pages.Count - 1; i++)
                boxes.Add(ProcessMiddlePage(pages[i], firstPageTableLocation.X, tableWidth));
            boxes.Add(ProcessLastPage(pages.Last, firstPageTableLocation.X, tableWidth));

            return boxes;
        }

        FloatingTableBox ProcessSinglePage(Page page, Point firstPageTableLocation, int tableWidth, int tableHeight) {
            return ProcessPageCore(page, firstPageTableLocation.X, firstPageTableLocation.Y, tableWidth, tableHeight, true);
        }

        FloatingTableBox ProcessFirstPage(Page page, Point firstPageTableLocation, int tableWidth, int tableHeight) {
            return ProcessPageCore(page, firstPageTableLocation.X, firstPageTableLocation.Y, tableWidth, tableHeight, false);
        }

        FloatingTableBox ProcessMiddlePage(Page page, int offsetX, int tableWidth) {
            int tableHeight = CalculateTableHeight(page);
            return ProcessPageCore(page, offsetX, page.ClientBounds.Y, tableWidth, tableHeight, false);
        }

        FloatingTableBox ProcessLastPage(Page page, int offsetX, int tableWidth) {
            int tableHeight = CalculateTableHeight(page);
            return ProcessPageCore(page, offsetX, page.ClientBounds.Y, tableWidth, tableHeight, true);
        }

        /// <summary>
        /// Height of the first table view in the page's first area and first column, measured from
        /// its top to its bottom; 0 when that column holds no table.
        /// </summary>
        int CalculateTableHeight(Page page) {
            TableViewInfo tableViewInfo = page.Areas.First.Columns.First.Tables.FirstOrDefault();
            return tableViewInfo == null ? 0 : tableViewInfo.GetTableBottom() - tableViewInfo.GetTableTop();
        }

        /// <summary>
        /// The nested page is shifted so its content lands at (x, y): horizontally by x, and
        /// vertically by the gap between y and its own client top. Bounds grow the content by the
        /// four from-text distances. Example: content (100,200,300,50) with 10 left and right and 5
        /// top and bottom gives bounds (90,195,320,60).
        /// </summary>
        FloatingTableBox ProcessPageCore(Page page, int x, int y, int width, int height, bool isLast) {
            FloatingTableBox box = new FloatingTableBox(Table);
            box.PageIndex = GetFloatingTableBoxPageIndex(page);
            box.ContentBounds = new Rectangle(x, y, width, height);
            box.Bounds = CreateBoxBounds(box.ContentBounds, Table.TableProperties);
            box.Page = page;
            box.Page.MoveHorizontally(box.ContentBounds.X);
            box.Page.MoveVertically(box.ContentBounds.Y - page.ClientBounds.Y);
            box.IsLastTablePart = isLast;
            box.StartPos = page.GetFirstFormatterPosition();
            box.EndPos = page.GetLastFormatterPosition();
            box.Section = ParentFormatter.PageController.CurrentSection;
            return box;
        }

        /// <summary>
        /// Nested pages are numbered from 0, so they are offset by the page index from the parent's
        /// last page number source. Example: nested page 1 with a parent index of 4 gives 5.
        /// </summary>
        protected virtual int GetFloatingTableBoxPageIndex(Page page) {
            Page parentPage = ParentFormatter.PageController.Pages.Last;
            return page.PageIndex + parentPage.PageNumberSource.PageIndex;
        }

        /// <summary>
        /// The bottom from-text distance is removed first because the box height includes it. A
        /// part fits when the column is empty and DoNotBreakWrappedTables is set. Otherwise a
        /// non-positive height never fits, and a positive one fits when it is at most the column
        /// bottom minus OriginY. Example: 560 minus 60 gives 500, and 900 minus 350 gives 550 of
        /// room, so it fits.
        /// </summary>
        public virtual bool IsTablePartFitted(int tablePartHeight) {
            tablePartHeight -= ToLayoutUnit(Table.TableProperties.FloatingPosition.BottomFromText);
            if(ParentFormatter.RowsController.CurrentColumn.IsEmpty && ParentFormatter.DocumentModel.CompatibilitySettings.DoNotBreakWrappedTables)
                return true;
            if(tablePartHeight <= 0)
                return false;
            if(tablePartHeight <= (ParentFormatter.RowsController.CurrentColumn.Bounds.Bottom - OriginY))
                return true;
            return false;
        }

        /// <summary>
        /// Keeps formatting until the nested formatter's paragraph index passes the table's last
        /// paragraph. The grid width is read before FinishCurrentTable, and completion is then
        /// signalled to the nested controller.
        /// </summary>
        int FormatCore() {
            ParagraphFormatResult result;
            do {
                result = Formatter.FormatParagraph();
            } while(Formatter.ParagraphIndex <= EndParagraphIndex);
            int tableWidth = this.TablesController.GetCurrentTableGrid().GetWidth();
            this.TablesController.FinishCurrentTable();
            Controller.NotifyDocumentFormattingComplete();
            return tableWidth;
        }

        FloatingTableParagraphFormatter CreateFloatingTableParagraphFormatter() {
            FloatingTableParagraphFormatter result = new FloatingTableParagraphFormatter(CreateController(), Table);
            // Nested layout starts at the table's first paragraph and shares the parent's
            // last-page number source for page numbering.
            result.ParagraphIndex = Table.StartParagraphIndex;
            result.LineFormatter.PageNumberSource = ParentFormatter.PageController.Pages.Last.PageNumberSource;
            return result;
        }
        FloatingTableDocumentFormattingController CreateController() {
            return ParentFormatter.Controller.CreateFloatingTableDocumentFormattingController(CreateDocumentFormattingContext());
        }

        /// <summary>
        /// The nested layout is fresh but measures with the parent's measurer. Its origin Y goes
        /// through GetActualY, and the parent page's emptiness and section index are passed along.
        /// </summary>
        FloatingTableFormattingContext CreateDocumentFormattingContext() {
            DocumentLayout documentLayout = new DocumentLayout(ParentFormatter.DocumentModel, new ExplicitBoxMeasurerProvider(ParentFormatter.Measurer));
            Point origin = new Point(OriginX, GetActualY(OriginY));
            bool currentParentPageEmpty = ParentFormatter.ColumnController.IsCurrentPageEmpty();
            SectionIndex sectionIndex = ParentFormatter.PageController.CurrentSectionIndex;
            Page parentPage = ParentFormatter.Context.CurrentPage;
            FloatingTableFormattingContext result = new FloatingTableFormattingContext(documentLayout, parentPage, ParentFormatter.PieceTable, origin, currentParentPageEmpty, sectionIndex, FirstPageSite);
            return result;
        }

        /// <summary>
        /// For a compatibility mode below 15, the result is the larger of y and PreferredY.
        /// Otherwise y is ignored and the result is PreferredY floored at 0. Example: y 300 and
        /// PreferredY 250 give 300 in the first case and 250 in the second.
        /// </summary>
        int GetActualY(int y) {
            if((int)ParentFormatter.DocumentModel.CompatibilitySettings.CompatibilityMode < 15)
                return Math.Max(y, PreferredY);
            return Math.Max(0, PreferredY);
        }

        int GetOriginX() {
            return ParentFormatter.RowsController.CurrentHorizontalPosition;
        }
        /// <summary>
        /// The current row's top minus its spacing before, so the origin includes the space above
        /// that row.
        /// </summary>
        protected virtual int GetOriginY() {
            return ParentFormatter.RowsController.CurrentRow.Bounds.Y - ParentFormatter.RowsController.CurrentRow.SpacingBefore;
        }

        /// <summary>
        /// The column height is passed as the object height when the preferred Y is computed.
        /// </summary>
        protected virtual int GetPreferredY() {
            TablePositionCalculator calculator = new TablePositionCalculator(ParentFormatter.DocumentModel.ToDocumentLayoutUnitConverter);
            ExplicitFloatingTableLocation tableLocation = CreateFloatingTableLocation();
            FloatingObjectTargetPlacementInfo placementInfo = CreatePlacementInfo();
            return calculator.CalculateAbsoluteFloatingObjectY(tableLocation, placementInfo, placementInfo.ColumnBounds.Height);
        }

        Table GetCurrentTable() {
            // Takes the table of the current paragraph's cell and passes it to
            // GetTopmostFloatingTable.
            Table table = ParentFormatter.PieceTable.Paragraphs[ParentFormatter.ParagraphIndex].GetCell().Table;
            return ParentFormatter.GetTopmostFloatingTable(table);
        }

        /// <summary>
        /// Caps the width at the current column width, then lets the rows controller move the
        /// current row down so the table fits; the returned Y replaces the computed one.
        /// </summary>
        protected virtual int ValidateY(int tableWidth, int tableHeight, int y) {
            ParagraphIndex startParagraphIndex = Table.StartParagraphIndex;
            PieceTable pieceTable = ParentFormatter.PieceTable;
            RowsController controller = ParentFormatter.RowsController;
            int actualTableWidth = Math.Min(controller.CurrentColumn.Bounds.Width, tableWidth);
            return controller.MoveCurrentRowDownToFitTable(actualTableWidth, y, tableHeight, true);
        }

        Point CalculateFirstPageTableLocation(int tableWidth, int tableHeight) {
            TablePositionCalculator calculator = new TablePositionCalculator(Table.DocumentModel.ToDocumentLayoutUnitConverter);
            ExplicitFloatingTableLocation tableLocation = CreateFloatingTableLocation();
            FloatingObjectTargetPlacementInfo placementInfo = CreatePlacementInfo();
            int x = calculator.CalculateAbsoluteFloatingObjectX(tableLocation, placementInfo, tableWidth);
            int y = calculator.CalculateAbsoluteFloatingObjectY(tableLocation, placementInfo, tableHeight);
            y = ValidateY(tableWidth, tableHeight, y);
            // Negative coordinates are clamped to 0.
            return new Point(Math.Max(0, x), Math.Max(0, y));
        }

        FloatingObjectTargetPlacementInfo CreatePlacementInfo() {
            FloatingObjectTargetPlacementInfo placementInfo = new FloatingObjectTargetPlacementInfo();
            // Inside a parent table, the page, page-client and column bounds all become the parent
            // cell's client area, and margins are left unset.
            if(ParentFormatter.Controller.RowsController.TablesController.IsInsideTable) {
                Rectangle cellClientBounds = GetParentCellBounds();
                placementInfo.PageBounds = cellClientBounds;
                placementInfo.PageClientBounds = cellClientBounds;
                placementInfo.ColumnBounds = cellClientBounds;
            } else {
                placementInfo.PageBounds = ParentFormatter.Controller.PageController.PageBounds;
                placementInfo.Margins = ParentFormatter.Controller.PageController.CurrentSection.Margins;
                placementInfo.PageClientBounds = ParentFormatter.Controller.PageController.PageClientBounds;
                placementInfo.ColumnBounds = ParentFormatter.RowsController.CurrentColumn.Bounds;
            }
            placementInfo.OriginX = OriginX;
            placementInfo.OriginY = TopOffset;
            return placementInfo;
        }

        /// <summary>
        /// Shrinks the column bounds by the parent cell's four margins converted to layout units.
        /// Example: column (0,0,500,800) with margins of 10 left, 20 right, 5 top and 5 bottom
        /// gives (10,5,470,790).
        /// </summary>
        Rectangle GetParentCellBounds() {
            Rectangle columnBounds = ParentFormatter.RowsController.CurrentColumn.Bounds;
            TableCell tableCell = Table.ParentCell;
            int leftMargin = ToLayoutUnit(tableCell.GetActualLeftMargin().Value);
            int rightMargin = ToLayoutUnit(tableCell.GetActualRightMargin().Value);
            int topMargin = ToLayoutUnit(tableCell.GetActualTopMargin().Value);
            int bottomMargin = ToLayoutUnit(tableCell.GetActualBottomMargin().Value);
            return new Rectangle(columnBounds.X + leftMargin, columnBounds.Y + topMargin, columnBounds.Width - leftMargin - rightMargin, columnBounds.Height - topMargin - bottomMargin);
        }

        ExplicitFloatingTableLocation CreateFloatingTableLocation() {
            ExplicitFloatingTableLocation tableLocation = new ExplicitFloatingTableLocation();
            tableLocation.DocumentModel = Table.DocumentModel;
            TableProperties tableProperties = Table.TableProperties;
            tableLocation.HorizontalAlign = tableProperties.FloatingPosition.HorizontalAlign;
            tableLocation.HorizontalAnchor = tableProperties.FloatingPosition.HorizontalAnchor;
            tableLocation.TableAlignment = tableProperties.TableAlignment;
            tableLocation.TableHorizontalPosition = GetTableHorizontalPosition(tableProperties);
            tableLocation.TableIndent = tableProperties.TableIndent;
            tableLocation.TableVerticalPosition = tableProperties.FloatingPosition.TableVerticalPosition;
            tableLocation.TextWrapping = tableProperties.FloatingPosition.TextWrapping;
            // For a paragraph-anchored table, Inside vertical alignment is mapped to None; every
            // other combination is copied unchanged.
            if(tableProperties.FloatingPosition.VerticalAnchor == VerticalAnchorTypes.Paragraph) {
                if(tableProperties.FloatingPosition.VerticalAlign == VerticalAlignMode.Inside)
                    tableLocation.VerticalAlign = VerticalAlignMode.None;
                else
                    tableLocation.VerticalAlign = tableProperties.FloatingPosition.VerticalAlign;
            } else
                tableLocation.VerticalAlign = tableProperties.FloatingPosition.VerticalAlign;
            tableLocation.VerticalAnchor = tableProperties.FloatingPosition.VerticalAnchor;
            tableLocation.LeftDistance = tableProperties.FloatingPosition.LeftFromText;
            tableLocation.RightDistance = tableProperties.FloatingPosition.RightFromText;
            tableLocation.BottomDistance = tableProperties.FloatingPosition.BottomFromText;
            tableLocation.TopDistance = tableProperties.FloatingPosition.TopFromText;
            return tableLocation;
        }

        /// <summary>
        /// With compatibility mode 15 or higher, or a left cell margin not in model units, the
        /// stored position is returned. Otherwise the left cell margin is subtracted. Example: 720
        /// with a margin of 108 gives 612.
        /// </summary>
        int GetTableHorizontalPosition(TableProperties tableProperties) {
            int tableHorizontalPosition = tableProperties.FloatingPosition.TableHorizontalPosition;
            if((int)ParentFormatter.DocumentModel.CompatibilitySettings.CompatibilityMode >= 15)
                return tableHorizontalPosition;
            MarginUnitBase tableLeftMargin = tableProperties.CellMargins.Left;
            if(tableLeftMargin.Type != WidthUnitType.ModelUnits)
                return tableHorizontalPosition;
            return tableHorizontalPosition - tableLeftMargin.Value;
        }

        Rectangle CreateBoxBounds(Rectangle contentBounds, TableProperties tableProperties) {
            Rectangle result = contentBounds;
            int left = ToLayoutUnit(tableProperties.FloatingPosition.LeftFromText);
            int top = ToLayoutUnit(tableProperties.FloatingPosition.TopFromText);
            int right = ToLayoutUnit(tableProperties.FloatingPosition.RightFromText);
            int bottom = ToLayoutUnit(tableProperties.FloatingPosition.BottomFromText);
            return new Rectangle(result.X - left, result.Y - top, result.Width + left + right, result.Height + top + bottom);
        }

        /// <summary>
        /// Converts model units to layout units through the table's document model converter.
        /// </summary>
        int ToLayoutUnit(int value) {
            return Table.DocumentModel.ToDocumentLayoutUnitConverter.ToLayoutUnits(value);
        }
    }
}
