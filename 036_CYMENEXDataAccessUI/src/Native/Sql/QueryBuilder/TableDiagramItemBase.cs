/*
 * Diagram shapes for tables in the query builder. The base item holds the selection node, which
 * supplies the table name and check state, and it makes room for the checkbox. The sealed item
 * takes its starting position and size from the node and writes each later move or resize back to
 * it.
 */
using System;
using System.Drawing;
using System.Linq;
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;
using CYMENEX.Skins;
using CYMENEX.XtraDiagram;
using CYMENEX.XtraDiagram.Base;
using CYMENEX.XtraDiagram.ViewInfo;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
    abstract class TableDiagramItemBase : ColumnsContainerDiagramItem, ICheckableDiagramItem {
        public string TableName { get { return Node?.Name; } }
        public System.Windows.Rect CheckZonePosition { get; set; }
        public bool? Checked {
            get { return Node?.Selected; }
        }
        public SelectionItemDataBase Node { get; }

        /// <summary>
        /// Lets code in this assembly move the item through SetPosition, so for a TableDiagramItem
        /// a move made this way also updates the node.
        /// </summary>
        internal void SetItemPosition(System.Windows.Point value) {
            SetPosition(value);
        }

        protected TableDiagramItemBase(SelectionItemDataBase node, string displayName) : base(displayName) {
            Node = node;
        }

        /// <summary>
        /// The content is never shorter than the checkbox drawn for the current check state.
        /// </summary>
        protected override int CalculateActualContentHeight() {
            return Math.Max(base.CalculateActualContentHeight(), ImageHelper.GetCheckBoxSize(LookAndFeel, Checked).Height);
        }
    }

    sealed class TableDiagramItem : TableDiagramItemBase {
        public new SelectionItemData Node {
            get { return (SelectionItemData)base.Node; }
        }

        public TableDiagramItem(SelectionItemData node, string displayName) : base(node, displayName) {
            // Node values pass through CalculateScaledSize with false here; the setters below
            // write back using true.
            Position = new CYMENEX.Utils.PointFloat(ImageHelper.CalculateScaledSize(Node.Position.X, false), ImageHelper.CalculateScaledSize(Node.Position.Y, false));
            Size = ImageHelper.CalculateScaledSize(Node.Size, false);
            UpdatePadding();
        }

        protected override IDiagramItemView CreateView(DiagramControlViewInfo viewInfo, DiagramAppearanceObject appearance) {
            return new TableDiagramItemView(this, Node, appearance);
        }
        protected override void SetPosition(System.Windows.Point value) {
            base.SetPosition(value);
            // Without a node, only the diagram position changes.
            if(Node == null)
                return;
            Node.Position = new CYMENEX.Utils.PointFloat(ImageHelper.CalculateScaledSize(((float)value.X), true), ImageHelper.CalculateScaledSize(((float)value.Y), true));
        }
        protected override void SetItemSize(System.Windows.Size value) {
            base.SetItemSize(value);
            if(Node == null)
                return;
            Node.Size = new SizeF(ImageHelper.CalculateScaledSize(((float)value.Width), true), ImageHelper.CalculateScaledSize(((float)value.Height), true));
        }
    }
}
