/*
 * TableDiagramItem is a diagram box for a table node of the selection data; it shows the header
 * with the data source's name on a line below it. Its position and size are kept in step with the
 * node both ways. The constructor reads the node's values through CalculateScaledSize(..., false),
 * and SetPosition and SetItemSize write back through CalculateScaledSize(..., true).
 * TableColumnDiagramItem is a column row inside that box; its text is the column display name, and
 * each change to a name raises OnPropertiesChanged.
 */
using System;
using System.Drawing;
using System.Windows;
using CYMENEX.XtraDiagram;
using CYMENEX.XtraDiagram.Base;
using CYMENEX.XtraDiagram.ViewInfo;
using CYMENEX.DataAccess.Native.DataFederation.QueryBuilder;
using CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder;
using CYMENEX.Utils;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace CYMENEX.DataAccess.UI.Native.DataFederation {
    internal sealed class TableDiagramItem : TableDiagramItemBase {
        internal const int TextSpacing = 3;
        /// <summary>
        /// Each item owns its font, which is used for the source-name line and disposed with the
        /// item.
        /// </summary>
        internal Font Font { get; private set; } = new Font("Tahoma", 8.25f);

        /// <summary>
        /// Measured again on every read, from the header text and the appearance font;
        /// SourceNameHeight does the same with SourceName and Font.
        /// </summary>
        internal int HeaderHeight { get { return ImageHelper.MeasureText(Header, ((AppearanceObject)Appearance).GetFont()).Height; } }
        internal int SourceNameHeight { get { return ImageHelper.MeasureText(SourceName, Font).Height; } }

        public new SelectionItemData Node { get { return (SelectionItemData)base.Node; } }
        public string SourceName { get; private set; }

        public TableDiagramItem(SelectionItemData node, string displayName) : base(node, displayName) {
            ItemsCanMove = false;
            // Null when the data source is not a DataComponentBase; the view then draws an empty
            // string.
            SourceName = (node.Source.DataSource as DataComponentBase)?.Name;
            Position = new Utils.PointFloat(ImageHelper.CalculateScaledSize(Node.Position.X, false), ImageHelper.CalculateScaledSize(Node.Position.Y, false));
            Size = ImageHelper.CalculateScaledSize(Node.Size, false);
            UpdatePadding();
        }

        public override bool? CanEdit { get { return true; } set { base.CanEdit = value; } }

        /// <summary>
        /// Takes the taller of the two text lines and the checkbox. Example: header 13 + spacing 3
        /// + source 13 = 29; against a 13-high checkbox the result is 29.
        /// </summary>
        protected override int CalculateActualContentHeight() {
            return Math.Max(HeaderHeight + TextSpacing + SourceNameHeight, ImageHelper.GetCheckBoxSize(LookAndFeel, Checked).Height);
        }
        protected override IDiagramItemView CreateView(DiagramControlViewInfo viewInfo, DiagramAppearanceObject appearance) {
            return new TableDiagramItemView(this, Node, appearance);
        }
        protected override void Dispose(bool disposing) {
            if (disposing) {
                Font?.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void SetPosition(Point value) {
            base.SetPosition(value);
            // The diagram position is always applied, but the node is written back only when a
            // node exists.
            if(Node == null) return;
            Node.Position = new PointFloat(ImageHelper.CalculateScaledSize((float)value.X, true), ImageHelper.CalculateScaledSize((float)value.Y, true));
        }
        protected override void SetItemSize(Size value) {
            base.SetItemSize(value);
            if (Node == null) return;
            Node.Size = new SizeF(ImageHelper.CalculateScaledSize((float)value.Width, true), ImageHelper.CalculateScaledSize((float)value.Height, true));
        }
    }
    internal sealed class TableColumnDiagramItem : TableColumnBaseDiagramItem {
        string columnName;
        string columnDisplayName;
        public TableColumnDiagramItem(TableDiagramItem parent, SelectionItemData node, string columnName, string columnDisplayName) : base(parent, node) {
            this.ColumnName = columnName;
            this.ColumnDisplayName = columnDisplayName;
        }
        public string ColumnName {
            get { return columnName; }
            // Both name setters raise OnPropertiesChanged on every assignment, even when the value
            // has not changed.
            set {
                columnName = value;
                OnPropertiesChanged();
            }
        }
        public string ColumnDisplayName {
            get { return columnDisplayName; }
            set {
                columnDisplayName = value;
                OnPropertiesChanged();
            }
        }

        /// <summary>
        /// The row shows the display name, not the raw ColumnName.
        /// </summary>
        public override string FullText { get { return ColumnDisplayName; } }
    }
}
