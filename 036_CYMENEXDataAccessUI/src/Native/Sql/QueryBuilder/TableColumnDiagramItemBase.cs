/*
 * Models the column rows inside a table shape on the query builder diagram. The abstract base ties
 * a row to its table item and to a selection node whose Selected value is the row's check state.
 * The middle class adds sort, group, aggregate and foreign-key flags read from the node, sizes the
 * row around its checkbox and text, and creates the row's view. The concrete class supplies the
 * column names and shows the display name. Each abstract level has its own controller that puts
 * connection points at the row's two side edges.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;
using CYMENEX.Diagram.Core;
using CYMENEX.Diagram.Core.Native;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraDiagram;
using CYMENEX.XtraDiagram.Base;
using CYMENEX.XtraDiagram.ViewInfo;
using Point = System.Windows.Point;
using Size = System.Drawing.Size;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
    abstract class TableColumnDiagramItemBase : ColumnDiagramItem, ICheckableDiagramItem {
        const float defaultItemHeight = 20f;
        const float minItemWidth = 90f;

        /// <summary>
        /// Each row starts at zero width and a height of 20 passed through CalculateScaledSize.
        /// MinSize keeps the width at 90 or more and leaves the height unconstrained.
        /// </summary>
        protected TableColumnDiagramItemBase(TableDiagramItemBase parent, SelectionItemDataBase node) : base(parent) {
            Appearance.BorderSize = 3;
            Size = new SizeF(0, (float)ImageHelper.CalculateScaledSize(defaultItemHeight, false));
            MinSize = new SizeF(minItemWidth, 0);
            TableItem = parent;
            Node = node;
        }
        public TableDiagramItemBase TableItem { get; }
        public Rect CheckZonePosition { get; set; }
        /// <summary>
        /// Null when the row has no node; otherwise the node's Selected value.
        /// </summary>
        public bool? Checked {
            get { return Node?.Selected; }
        }
        public SelectionItemDataBase Node { get; }

        #region DiagramItem
        protected override DiagramItemController CreateItemController() {
            return new TableColumnDiagramItemController(this);
        }
        class TableColumnDiagramItemController : DiagramItemController {
            readonly ColumnDiagramItem item;

            public TableColumnDiagramItemController(ColumnDiagramItem item) : base(item) {
                this.item = item;
            }
            /// <summary>
            /// Yields two points at half the row's height, one on each side. Inside a container the
            /// points sit outside the row by the container's padding. With left and right padding
            /// of 5 and a 100×20 row, they are (-5, 10) and (105, 10); without a container they are
            /// (0, 10) and (100, 10).
            /// </summary>
            protected override IEnumerable<Point> GetConnectionPointsCore() {
                ColumnsContainerDiagramItem queryDiagramItem = item.ContainerItem;
                if(queryDiagramItem != null) {
                    yield return new Point(-queryDiagramItem.Padding.Left, Item.Bounds().Height / 2);
                    yield return new Point(Item.Bounds().Width + queryDiagramItem.Padding.Right, Item.Bounds().Height / 2);
                } else {
                    yield return new Point(0, Item.Bounds().Height / 2);
                    yield return new Point(Item.Bounds().Width, Item.Bounds().Height / 2);
                }
            }
        }
        #endregion
    }

    abstract class TableColumnBaseDiagramItem : TableColumnDiagramItemBase {
        const float defaultItemHeight = 20f;
        const float minItemWidth = 90f;

        protected TableColumnBaseDiagramItem(TableDiagramItem parent, SelectionItemData node) : base(parent, node) {
            Appearance.BorderSize = 3;
            Size = new SizeF(0, (float)ImageHelper.CalculateScaledSize(defaultItemHeight, false));
            MinSize = new SizeF(minItemWidth, 0);
        }
        public bool? SortedAsc { get { return Node?.SortedAsc; } }
        public bool? SortedDesc { get { return Node?.SortedDesc; } }
        public bool? GroupedBy { get { return Node?.GroupedBy; } }
        public bool? Aggregated { get { return Node?.Aggregated; } }
        /// <summary>
        /// True only when the node's foreign-key state is Possible. This flag drives both the join
        /// icon and the fixed width in CalculateActualContentSize.
        /// </summary>
        public bool CanBeJoinedByForeignKey { get { return Node.ForeignKey == SelectionItemData.FKState.Possible; } }
        public string ForeignKeyToolTip { get { return Node.Condition.ToString(); } }
        public Rect PlusImagePosition { get; set; }
        /// <summary>
        /// Hides the base Node with the SelectionItemData type. The cast holds because the
        /// constructor only accepts a SelectionItemData.
        /// </summary>
        public new SelectionItemData Node { get { return (SelectionItemData)base.Node; } }

        #region DiagramItem
        /// <summary>
        /// Measures the row from the skin's checkbox images and the base text size. The image index
        /// follows Checked (null picks 8, true picks 4, false picks 0), and only that image's size
        /// is used.
        /// </summary>
        protected internal override Size CalculateActualContentSize() {
            var images = EditorsSkins.GetSkin(LookAndFeel)[EditorsSkins.SkinCheckBox].Image.GetImages();
            var checkboxIndex = Checked == null ? 8 : Checked == true ? 4 : 0;
            var checkbox = images.Images[checkboxIndex];

            var text = base.CalculateActualContentSize();
            // When the text is cropped or any status icon will be drawn, the row keeps its current
            // width. Otherwise it fits its content: text 60 wide plus a checkbox 16 wide plus 1
            // gives 77. The height is the taller of the text and the checkbox.
            var width = TextCropped || CanBeJoinedByForeignKey || (GroupedBy == true) || (SortedAsc == true) || (SortedDesc == true) || (Aggregated == true) ? (int)Width : text.Width + checkbox.Width + 1;
            return new Size(width, Math.Max(text.Height, checkbox.Height));
        }
        protected override IDiagramItemView CreateView(DiagramControlViewInfo viewInfo, DiagramAppearanceObject appearance) {
            return new TableColumnDiagramItemView(Node, appearance, this);
        }
        protected override DiagramItemController CreateItemController() {
            return new TableColumnDiagramItemController(this);
        }
        class TableColumnDiagramItemController : DiagramItemController {
            readonly ColumnDiagramItem item;
            public TableColumnDiagramItemController(ColumnDiagramItem item) : base(item) {
                this.item = item;
            }            
            protected override IEnumerable<Point> GetConnectionPointsCore() {
                ColumnsContainerDiagramItem queryDiagramItem = item.ContainerItem;
                if(queryDiagramItem != null) {
                    yield return new Point(-queryDiagramItem.Padding.Left, Item.Bounds().Height / 2);
                    yield return new Point(Item.Bounds().Width + queryDiagramItem.Padding.Right, Item.Bounds().Height / 2);
                }
                else {
                    yield return new Point(0, Item.Bounds().Height / 2);
                    yield return new Point(Item.Bounds().Width, Item.Bounds().Height / 2);
                }
            }
        }
        #endregion
    }

    class TableColumnDiagramItem : TableColumnBaseDiagramItem {
        string columnName, columnDisplayName;

        public TableColumnDiagramItem(TableDiagramItem parent, SelectionItemData node, string columnName, string columnDisplayName)
            : base(parent, node) {
            ColumnName = columnName;
            ColumnDisplayName = columnDisplayName;
        }

        /// <summary>
        /// Each setter calls OnPropertiesChanged after storing the value, including the first
        /// assignments made in the constructor.
        /// </summary>
        public string ColumnName {
            get { return columnName; }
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
        /// The shown text is the display name; ColumnName is kept separately.
        /// </summary>
        public override string FullText { get { return ColumnDisplayName; } }
    }
}
