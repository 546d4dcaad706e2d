/*
 * Paints the column rows of the query builder diagram. The abstract view draws a checkbox for any
 * row that has a selection node, and switches the text to the skin's critical color when the node
 * is missing. The sealed view, created by TableColumnBaseDiagramItem, draws the checkbox and then
 * a run of status icons. Both views write back onto the item where they drew: the checkbox into
 * CheckZonePosition and the join icon into PlusImagePosition.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;
using CYMENEX.Diagram.Core.Native;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraDiagram;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
    abstract class TableColumnDiagramItemViewBase : ColumnDiagramItemView {
        Brush criticalBrush;

        protected DiagramAppearanceObject ItemAppearance { get; }
        protected SelectionItemDataBase Node { get; }
        protected TableColumnDiagramItemBase Item { get; }
        /// <summary>
        /// Created on first use from the skin's critical color and kept until Dispose.
        /// </summary>
        Brush CriticalBrush {
            get { return criticalBrush ?? (criticalBrush = new SolidBrush(CommonColors.GetCriticalColor(Item.LookAndFeel))); }
        }

        protected TableColumnDiagramItemViewBase(SelectionItemDataBase node, DiagramAppearanceObject appearance, TableColumnDiagramItemBase item)
            : base(item, appearance) {
            ItemAppearance = appearance;
            Item = item;
            Node = node;
        }

        #region DiagramItemView
        /// <summary>
        /// Moves the bounds one pixel right, then draws the checkbox, mirrored for right-to-left
        /// layouts. The returned bounds are the space left for the text. Without a node no checkbox
        /// is drawn, and the bounds come back with only the shift.
        /// </summary>
        protected override Rectangle DrawCheckBox(GraphicsCache cache, Rectangle textBounds) {
            textBounds.X++;
            bool rightToLeft = ((Control)Item.GetRootDiagram()).RightToLeft == RightToLeft.Yes;
            if(Node != null) {
                textBounds = ImageHelper.DrawCheckBox(Item.LookAndFeel, cache, textBounds, cache.ScaleDPI.ScaleFactorHorz, rightToLeft, Node.Selected,
                    out var position);
                Item.CheckZonePosition = position;
            }
            return textBounds;
        }
        protected override Brush GetFontBrush(GraphicsCache cache) {
            // Missing columns are painted with the critical brush; all others use the appearance's
            // fore brush.
            return Node.IsMissing ? CriticalBrush : ItemAppearance.GetForeBrush(cache);
        }
        /// <summary>
        /// Frees the brush only if it was created.
        /// </summary>
        protected override void Dispose() {
            criticalBrush?.Dispose();
            base.Dispose();
        }
        #endregion
    }

    sealed class TableColumnDiagramItemView : ColumnDiagramItemView {        
        public const int TextSpacingHorizontal = 4;

        public TableColumnDiagramItemView(SelectionItemData node, DiagramAppearanceObject appearance, TableColumnBaseDiagramItem item)
            : base(item, appearance) {
            ItemAppearance = appearance;
            Item = item;
            Node = node;
        }

        DiagramAppearanceObject ItemAppearance { get; }
        SelectionItemData Node { get; }
        TableColumnBaseDiagramItem Item { get; }

        #region SqlTableColumnViewInfo
        /// <summary>
        /// Draws the checkbox the same way as the abstract view but without the one-pixel shift.
        /// </summary>
        protected override Rectangle DrawCheckBox(GraphicsCache cache, Rectangle textBounds) {
            bool rightToLeft = ((Control)Item.GetRootDiagram()).RightToLeft == RightToLeft.Yes;
            if(Node != null) {
                textBounds = ImageHelper.DrawCheckBox(Item.LookAndFeel, cache, textBounds, cache.ScaleDPI.ScaleFactorHorz, rightToLeft, Node.Selected, out var position);
                Item.CheckZonePosition = position;
            }
            return textBounds;
        }
        /// <summary>
        /// Draws icons in a fixed order: join, group by, summary, sort ascending, sort descending.
        /// Each call returns a smaller content area, and the next icon and the text are placed in
        /// what remains. Only the join icon's area is stored, in PlusImagePosition.
        /// </summary>
        protected override Rectangle DrawStatusIcons(GraphicsCache cache, Rectangle textBounds) {
            bool rightToLeft = ((Control)Item.GetRootDiagram()).RightToLeft == RightToLeft.Yes;
            if(Node != null) {
                if(Item.CanBeJoinedByForeignKey) {
                    var result = ImageHelper.DrawSvgIcon(Item.LookAndFeel, cache, textBounds, "JoinTable", rightToLeft);
                    textBounds = result.NewContentArea;
                    Item.PlusImagePosition = result.IconArea;
                }
                if(Node.GroupedBy) {
                    textBounds = ImageHelper.DrawSvgIcon(Item.LookAndFeel, cache, textBounds, "GroupBy", rightToLeft).NewContentArea;
                }
                if(Node.Aggregated) {
                    textBounds = ImageHelper.DrawSvgIcon(Item.LookAndFeel, cache, textBounds, "Summary", rightToLeft).NewContentArea;
                }
                if(Node.SortedAsc) {
                    textBounds = ImageHelper.DrawSvgIcon(Item.LookAndFeel, cache, textBounds, "SortAsc", rightToLeft).NewContentArea;
                }
                if(Node.SortedDesc) {
                    textBounds = ImageHelper.DrawSvgIcon(Item.LookAndFeel, cache, textBounds, "SortDesc", rightToLeft).NewContentArea;
                }
            }
            return textBounds;
        }
        #endregion
    }
}
