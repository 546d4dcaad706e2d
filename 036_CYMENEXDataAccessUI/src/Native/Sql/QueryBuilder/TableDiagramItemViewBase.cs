/*
 * Base view for table shapes. It draws a checkbox for the check state before the table text,
 * records on the item where the checkbox landed, and uses the skin's critical color for the text
 * when the table is missing.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Diagram.Core;
using CYMENEX.Diagram.Core.Native;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraDiagram;
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;
using CYMENEX.Skins;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
    abstract class TableDiagramItemViewBase : ColumnsContainerDiagramItemView {
        Brush criticalBrush;

        /// <summary>
        /// Built on first request; Dispose frees it only if it exists.
        /// </summary>
        Brush CriticalBrush {
            get { return criticalBrush ?? (criticalBrush = new SolidBrush(CommonColors.GetCriticalColor(Item.LookAndFeel))); }
        }

        protected TableDiagramItemBase Item { get; }
        protected SelectionItemDataBase Node { get; }

        protected TableDiagramItemViewBase(TableDiagramItemBase item, SelectionItemDataBase node, DiagramAppearanceObject appearance) : base(item, appearance) {
            Item = item;
            Node = node;
        }

    #region DiagramItemView
        protected override Rectangle DrawCheckBox(GraphicsCache cache, Rectangle textBounds) {
            bool rightToLeft = ((Control)Item.GetRootDiagram()).RightToLeft == RightToLeft.Yes;
            if(Node != null) {
                // Mirrored for right-to-left layouts; the returned rectangle is the space left for
                // the title text.
                textBounds = ImageHelper.DrawCheckBox(Item.LookAndFeel, cache, textBounds, cache.ScaleDPI.ScaleFactorHorz, rightToLeft, Node.Selected, out var position);
                Item.CheckZonePosition = position;
            }
            return textBounds;
        }
        protected override Brush GetFontBrush(GraphicsCache cache) {
            // Missing tables use the critical brush; all others keep the base brush.
            return Node.IsMissing ? CriticalBrush : base.GetFontBrush(cache);
        }
        protected override void Dispose() {
            criticalBrush?.Dispose();
        }
        #endregion
    }
}
