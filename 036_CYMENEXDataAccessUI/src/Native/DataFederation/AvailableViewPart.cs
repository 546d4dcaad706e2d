/*
 * Shows AvailableItemData records as a read-only tree and turns user gestures into events for its
 * subscribers. Initialize binds an AvailableItemData.List, whose Id and Parent fields build the
 * hierarchy. As nodes change, each one gets a state icon, and table rows are drawn bold. Focusing
 * a node raises TableSelected, double-clicking a table raises AddTable, and pressing then dragging
 * a table starts a copy drag carrying an AvailableTable. A SelectedTable dropped onto the tree
 * raises RemoveTable. The control only raises events and leaves changing the data to its
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.DataAccess.Native.DataFederation.QueryBuilder;
using CYMENEX.Xtra.Localization;
using CYMENEX.Utils;
using CYMENEX.Utils.Svg;
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.DataAccess.UI;
using CYMENEX.XtraEditors;
using CYMENEX.XtraTreeList;
using CYMENEX.XtraTreeList.Columns;

namespace CYMENEX.DataAccess.UI.Native.DataFederation
{
    [ToolboxItem(false)]
    public sealed class AvailableViewPart : XtraUserControl, IAvailableViewPart
    {
        /// <summary>
        /// The position of each name in this list is the state image index that OnNodeChanged
        /// assigns, so reordering the list changes which icon each node gets.
        /// </summary>
        static readonly List<string> iconNames = new List<string>() { "DataSource", "Table" };

        public event EventHandler<SourceEventArgs> RemoveTable;
        public event EventHandler<SourceEventArgs> AddTable;
        public event EventHandler<SourceEventArgs> TableSelected;

        Func<string, string> tableDisplayNameFunc;
        Point lastMouseDownLocation;
        TreeListColumn columnName;
        AvailableItemData lastMouseDownAvailableTable;
        TreeList treeList;

        public AvailableViewPart()
        {
            InitializeComponent();
            // Attached here so the indexes chosen in OnNodeChanged resolve against the images
            // built from iconNames.
            treeList.StateImageList = InitImageList();

            // Subscribed outside InitializeComponent; it sets each node's state icon when the node
            // reports a Node change.
            treeList.NodeChanged += OnNodeChanged;

        }

        /// <summary>
        /// Expansion runs after binding because the nodes exist only once DataSource is set.
        /// </summary>
        public void Initialize(AvailableItemData.List source, Func<string, string> tableDisplayNameFunc)
        {
            treeList.DataSource = source;
            treeList.ExpandToLevel(1);
            this.tableDisplayNameFunc = tableDisplayNameFunc;
        }

        void OnNodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            if (!(treeList.GetDataRecordByNode(e.Node) is AvailableItemData item))
                return;

            if (item.Type.HasFlag(QueryItemType.Table))
                e.Appearance.FontStyleDelta = FontStyle.Bold;
        }

        void OnFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Skips notifications where focus did not move to a different node.
            if (e.Node == e.OldNode)
                return;

            if (!(treeList.GetDataRecordByNode(e.Node) is AvailableItemData item))
                return;

            // Raised for any focused AvailableItemData record, not only tables, with the item's
            // Source and Name.
            TableSelected?.Invoke(this, new SourceEventArgs(item.Source, item.Name));
        }

        void OnDoubleClick(object sender, EventArgs e)
        {
            // A double click with no focused node, or on a record that is not a table, raises
            // nothing.
            if (treeList.FocusedNode == null)
                return;

            if (!(treeList.GetDataRecordByNode(treeList.FocusedNode) is AvailableItemData item))
                return;

            if (item.Type.HasFlag(QueryItemType.Table))
                AddTable?.Invoke(this, new SourceEventArgs(item.Source, item.Name));
        }
        #region Drag&Drop

        void OnMouseDown(object sender, MouseEventArgs e)
        {
            lastMouseDownLocation = e.Location;
            // Remembered so OnMouseMove starts a drag only when the pointer is still over the row
            // that was pressed; this is null when the press was outside a row.
            lastMouseDownAvailableTable = GetAvailableTable(e.Location);
        }

        void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Needs the left button held, no modifier keys, and a position different from the
            // press; any movement counts because no drag threshold is applied.
            if (e.Button == MouseButtons.Left && ModifierKeys == Keys.None && lastMouseDownLocation != e.Location)
            {
                var tableItem = GetAvailableTable(e.Location);
                if (tableItem != null && tableItem.Type.HasFlag(QueryItemType.Table) && tableItem == lastMouseDownAvailableTable)
                    DoDragDrop(new AvailableTable(tableItem.Source, tableItem.Name), DragDropEffects.Copy);
            }
        }

        void OnDragOver(object sender, DragEventArgs e)
        {
            // Only SelectedTable payloads are accepted, as Move, so the AvailableTable copies this
            // control starts show None when dragged over the tree itself.
            e.Effect = e.Data.GetDataPresent(typeof(SelectedTable)) ? DragDropEffects.Move : DragDropEffects.None;
        }

        void OnDragDrop(object sender, DragEventArgs e)
        {
            // Dropping a SelectedTable here asks subscribers to remove that table.
            if (e.Data.GetData(typeof(SelectedTable)) is SelectedTable selectedTable)
                RemoveTable?.Invoke(this, new SourceEventArgs(selectedTable.Source, selectedTable.TableName));
        }

        /// <summary>
        /// Returns null when the point is not inside a row, or when the row's record is not an
        /// AvailableItemData.
        /// </summary>
        AvailableItemData GetAvailableTable(Point location)
        {
            var hitInfo = treeList.CalcHitInfo(location);

            return hitInfo.InRow
                ? treeList.GetDataRecordByNode(hitInfo.Node) as AvailableItemData
                : null;
        }
        #endregion

        /// <summary>
        /// Id and Parent turn the flat list into a hierarchy, editing and customization are
        /// switched off, and incremental find searches the Name field. The gesture handlers are
        /// wired to the tree rather than to the control itself.
        /// </summary>
        void InitializeComponent()
        {
            this.treeList = new CYMENEX.XtraTreeList.TreeList();
            this.columnName = new CYMENEX.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            this.SuspendLayout();
            // 
            // treeList
            // 
            this.treeList.Columns.AddRange(new CYMENEX.XtraTreeList.Columns.TreeListColumn[] {
            this.columnName});
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.KeyFieldName = "Id";
            this.treeList.Location = new System.Drawing.Point(0, 0);
            this.treeList.Name = "treeList";
            this.treeList.OptionsBehavior.AutoPopulateColumns = false;
            this.treeList.OptionsBehavior.Editable = false;
            this.treeList.OptionsBehavior.ReadOnly = true;
            this.treeList.OptionsCustomization.AllowBandMoving = false;
            this.treeList.OptionsCustomization.AllowBandResizing = false;
            this.treeList.OptionsCustomization.AllowColumnMoving = false;
            this.treeList.OptionsCustomization.AllowColumnResizing = false;
            this.treeList.OptionsCustomization.AllowFilter = false;
            this.treeList.OptionsCustomization.AllowQuickHideColumns = false;
            this.treeList.OptionsCustomization.AllowSort = false;
            this.treeList.OptionsCustomization.ShowBandsInCustomizationForm = false;
            this.treeList.OptionsFilter.AllowFilterEditor = false;
            this.treeList.OptionsFilter.AllowMRUFilterList = false;
            this.treeList.OptionsFind.AllowIncrementalSearch = true;
            this.treeList.OptionsFind.FindFilterColumns = "Name";
            this.treeList.OptionsLayout.AddNewColumns = false;
            this.treeList.OptionsMenu.EnableColumnMenu = false;
            this.treeList.OptionsMenu.EnableFooterMenu = false;
            this.treeList.OptionsNavigation.UseTabKey = false;
            this.treeList.OptionsScrollAnnotations.ShowFocusedRow = DefaultBoolean.False;
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList.OptionsView.FocusRectStyle = CYMENEX.XtraTreeList.DrawFocusRectStyle.None;
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsView.ShowFilterPanelMode = CYMENEX.XtraTreeList.ShowFilterPanelMode.Never;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.ParentFieldName = "Parent";
            this.treeList.Size = new System.Drawing.Size(346, 208);
            this.treeList.TabIndex = 0;
            this.treeList.NodeCellStyle += new CYMENEX.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.OnNodeCellStyle);
            this.treeList.FocusedNodeChanged += new CYMENEX.XtraTreeList.FocusedNodeChangedEventHandler(this.OnFocusedNodeChanged);
            treeList.DragDrop += OnDragDrop;
            treeList.DragOver += OnDragOver;
            treeList.DoubleClick += OnDoubleClick;
            treeList.MouseDown += OnMouseDown;
            treeList.MouseMove += OnMouseMove;
            // 
            // columnName
            // 
            this.columnName.Caption = "Name";
            this.columnName.FieldName = "Name";
            this.columnName.Name = "columnName";
            this.columnName.Visible = true;
            this.columnName.VisibleIndex = 0;
            // 
            // AvailableViewPart
            // 
            this.Controls.Add(this.treeList);
            this.Name = "AvailableViewPart";
            this.Size = new System.Drawing.Size(346, 208);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            this.ResumeLayout(false);

        }

        void OnNodeChanged(object sender, NodeChangedEventArgs e)
        {
            // Only Node changes set the icon: records flagged Column get index 0 and all others
            // get index 1, following the order of iconNames.
            if (e.ChangeType == NodeChangeTypeEnum.Node)
            {
                var item = (AvailableItemData)treeList.GetDataRecordByNode(e.Node);
                e.Node.StateImageIndex = item.Type.HasFlag(QueryItemType.Column) ? 0 : 1;
            }
        }

        SvgImageCollection InitImageList()
        {
            var imageList = new SvgImageCollection();
            iconNames.ForEach(x => imageList.Add(ImageHelper.GetSvgImage(x)));
            return imageList;

        }

        /// <summary>
        /// Base disposal runs first; the SVG state images created by InitImageList are then cleared
        /// and disposed, but only on an explicit Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                (treeList.StateImageList as SvgImageCollection)?.Clear(true);
                (treeList.StateImageList as IDisposable)?.Dispose();
            }
        }
    }
}
