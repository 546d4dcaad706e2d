/*
 * Turns a sheet's row and column page breaks into drawable line segments for the selection layout.
 * The constructor builds one sub-item per gap between consecutive breaks, horizontal for row
 * breaks and vertical for column breaks. Update and Draw are each passed on to every sub-item, row
 * items first. Each sub-item fixes its From/To end points only in Update, so Update must run
 * before Draw for the painter to get current points.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.TileLayout.View;

namespace CYMENEX.SyvoRia.Layout {
    public class PageBreaksSelectionLayoutItem : ISelectionLayoutItem {
        readonly List<PageBreaksSelectionLayoutSubItem> rowItems;
        readonly List<PageBreaksSelectionLayoutSubItem> columnItems;

        public PageBreaksSelectionLayoutItem(SelectionLayout layout, LayoutPageBreaks pageBreaks) {
            // The two lambdas take Position first, then Start or End. For rows the lambda swaps
            // them, so Position goes into the constructor's second argument; for columns it stays
            // first. A row break at Position 5 spanning 0..10 gives new(0, 5) and new(10, 5).
            rowItems = CreateSubItems(layout, pageBreaks.RowBreaks, (row, column) => new(column, row), CreateHorizontalPageBreaksSubItem);
            columnItems = CreateSubItems(layout, pageBreaks.ColumnBreaks, (column, row) => new(column, row), CreateVerticalPageBreaksSubItem);
        }

        #region ISelectionLayoutItem Members
        public void Draw(ISelectionPainter selectionPainter) {
            // Row sub-items are painted before column sub-items.
            foreach (var item in rowItems)
                item.Draw(selectionPainter);
            foreach (var item in columnItems)
                item.Draw(selectionPainter);
        }

        public void Update(IDocumentLayoutPane pane) {
            foreach (var item in rowItems)
                item.Update(pane);
            foreach (var item in columnItems)
                item.Update(pane);
        }
        #endregion

        /// <summary>
        /// A method group returning a derived sub-item type can still bind here, because delegates
        /// allow covariant return types.
        /// </summary>
        delegate PageBreaksSelectionLayoutSubItem CreatePageBreaksSubItem(SelectionLayout layout, Model.CellPosition topLeft, Model.CellPosition bottonRight, bool isCustom);

        List<PageBreaksSelectionLayoutSubItem> CreateSubItems(SelectionLayout layout, List<LayoutPageBreak> pageBreaksItems, Func<int, int, Model.CellPosition> createCellPosition, CreatePageBreaksSubItem create) {
            // With one break no sub-items are made. An empty list gives a capacity of -1, which
            // the List constructor rejects with an exception.
            int count = pageBreaksItems.Count - 1; // All page breaks subItems are between page breaks
            List<PageBreaksSelectionLayoutSubItem> result = new(count);
            for (int i = 0; i < count; i++) {
                LayoutPageBreak item = pageBreaksItems[i];
                Model.CellPosition topLeft = createCellPosition(item.Position, item.Start);
                Model.CellPosition bottomRight = createCellPosition(item.Position, item.End);
                result.Add(create(layout, topLeft, bottomRight, item.IsCustom));
            }
            return result;
        }

        HorizontalPageBreaksSubItem CreateHorizontalPageBreaksSubItem(SelectionLayout layout, Model.CellPosition topLeft, Model.CellPosition bottomRight, bool isCustom) {
            return new HorizontalPageBreaksSubItem(layout, topLeft, bottomRight, isCustom);
        }
        VerticalPageBreaksSubItem CreateVerticalPageBreaksSubItem(SelectionLayout layout, Model.CellPosition topLeft, Model.CellPosition bottomRight, bool isCustom) {
            return new VerticalPageBreaksSubItem(layout, topLeft, bottomRight, isCustom);
        }
    }

    public abstract class PageBreaksSelectionLayoutSubItem : RangeSelectionLayoutItemBase {
        readonly bool isCustom;

        public PageBreaksSelectionLayoutSubItem(SelectionLayout layout, Model.CellPosition topLeft, Model.CellPosition bottomRight, bool isCustom) : base(layout, topLeft, bottomRight) {
            this.isCustom = isCustom;
        }

        /// <summary>
        /// From and To stay at their default (0,0) until a derived Update assigns them.
        /// </summary>
        public bool IsCustom => isCustom;

        public System.Drawing.Point From;
        public System.Drawing.Point To;

        /// <summary>
        /// Both derived types share this override, so the painter gets them through the same
        /// page-break overload.
        /// </summary>
        public override void Draw(ISelectionPainter selectionPainter) {
            selectionPainter.Draw(this);
        }
    }

    public class HorizontalPageBreaksSubItem : PageBreaksSelectionLayoutSubItem {
        public HorizontalPageBreaksSubItem(SelectionLayout layout, Model.CellPosition topLeft, Model.CellPosition bottomRight, bool isCustom) : base(layout, topLeft, bottomRight, isCustom) { }

        public override void Update(IDocumentLayoutPane pane) {
            base.Update(pane);
            // The line runs left to right along the top edge of the bounds, after base.Update has
            // run.
            From = new(Bounds.Left, Bounds.Top);
            To = new(Bounds.Right, Bounds.Top);
        }
    }

    public class VerticalPageBreaksSubItem : PageBreaksSelectionLayoutSubItem {
        public VerticalPageBreaksSubItem(SelectionLayout layout, Model.CellPosition topLeft, Model.CellPosition bottomRight, bool isCustom) : base(layout, topLeft, bottomRight, isCustom) { }

        public override void Update(IDocumentLayoutPane pane) {
            base.Update(pane);
            // The line runs top to bottom down the left edge of the bounds.
            From = new(Bounds.Left, Bounds.Top);
            To = new(Bounds.Left, Bounds.Bottom);
        }
    }
}
