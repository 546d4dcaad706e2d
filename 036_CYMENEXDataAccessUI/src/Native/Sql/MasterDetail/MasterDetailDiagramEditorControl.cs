/*
 * Shows master-detail relations between queries as an editable diagram: each query becomes a box
 * with one child item per column, and each key-column pair of a valid relation becomes a connector
 * between two column items. Initialize must be called with a presenter first. It lays out queries
 * that have no saved position, builds the column lookup that all connectors share, and hooks
 * RefreshData to the presenter's DataChanged so connectors are rebuilt whenever the data changes.
 * User actions go back to the presenter: dragging one column onto another adds a condition, Delete
 * or the context menu removes one, and double-clicks open the query or relation editor. Errors and
 * warnings are passed on through events, and a warning's approval is read back from the event
 * arguments.
 */
using CYMENEX.DataAccess.Native.Sql.MasterDetail;
using CYMENEX.DataAccess.Sql;
using CYMENEX.Diagram.Core;
using CYMENEX.Diagram.Core.Native;
using CYMENEX.Diagram.Core.Routing;
using CYMENEX.Diagram.Core.UI;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Images;
using CYMENEX.Utils.Tools;
using CYMENEX.XtraBars;
using CYMENEX.XtraDiagram;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ErrorEventArgs = CYMENEX.DataAccess.Native.Sql.MasterDetail.ErrorEventArgs;
using IDiagramControl = CYMENEX.Diagram.Core.IDiagramControl;

namespace CYMENEX.DataAccess.UI.Native.Sql.MasterDetail {
    [ToolboxItem(false)]
    public class MasterDetailDiagramEditorControl : EditorDiagramControl, IMasterDetailView {
        /// <summary>
        /// Maps query name, then column name, to its column item. Initialize fills it, and every
        /// connector receives it so it can find its two endpoints.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, QueryColumnDiagramItem>> queryColumns;
        private readonly List<MasterDetailDiagramConnector> connectors;
        /// <summary>
        /// Column under the cursor during a drag; OnDragDrop uses it as the drop target.
        /// </summary>
        private QueryColumnDiagramItem highlightedItem;
        /// <summary>
        /// Set while the left button is down, so Delete pressed mid-drag is not taken as a request
        /// to remove a relation.
        /// </summary>
        private bool leftMouseButtonPressed;
        private System.ComponentModel.IContainer components;
        private BarAndDockingController barAndDockingController;
        protected BarManager barManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private PopupMenu popupMenuCondition;

        /// <summary>
        /// Dropping a query box onto another query box would nest it, so such moves are redirected
        /// to the diagram root and query boxes stay top-level.
        /// </summary>
        protected override void OnItemsMoving(DiagramItemsMovingEventArgs e) {
            base.OnItemsMoving(e);
            foreach (var result in e.Items.Where(x => x.NewParent is QueryDiagramItem && x.Item is QueryDiagramItem)) {
                result.NewParent = (DiagramItem)this.RootItem();
            }
        }

        public event EventHandler Ok {
            add { }
            remove { }
        }

        /// <summary>
        /// Raised by ShowError and ShowWarning so the host can present the messages.
        /// </summary>
        public event EventHandler<ErrorEventArgs> NeedShowError;
        public event EventHandler<WarningEventArgs> NeedShowWarning;

        /// <summary>
        /// InitializeComponent must run first because it creates barManager and popupMenuCondition,
        /// which the two menu buttons are added to below.
        /// </summary>
        public MasterDetailDiagramEditorControl() {
            queryColumns = new Dictionary<string, Dictionary<string, QueryColumnDiagramItem>>();
            connectors = new List<MasterDetailDiagramConnector>();
            this.InitializeComponent();
            BarButtonEditRelation = new BarButtonItem();
            BarButtonDeleteCondition = new BarButtonItem();
            BarButtonEditRelation.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.EditCondition_Relations_Text);
            BarButtonEditRelation.Id = 1;
            BarButtonEditRelation.Name = "barButtonEditRelation";
            barManager.Items.Add(BarButtonEditRelation);
            BarButtonEditRelation.ItemClick += this.barButtonEditRelation_ItemClick;
            BarButtonDeleteCondition.Caption = DataAccessUILocalizer.GetString(DataAccessUIStringId.DeleteCondition_Relations_Text);
            BarButtonDeleteCondition.Id = 2;
            BarButtonDeleteCondition.Name = "barButtonDeleteCondition";
            BarButtonDeleteCondition.Glyph = ImageHelper.GetUtilsImage("Delete");
            barManager.Items.Add(BarButtonDeleteCondition);
            BarButtonDeleteCondition.ItemClick += this.barButtonDeleteCondition_ItemClick;
            popupMenuCondition.ItemLinks.AddRange(new BarItem[] { BarButtonEditRelation, BarButtonDeleteCondition });
            // Created in components so it is disposed together with the bar manager and popup
            // menu.
            this.ToolTipController = new ToolTipController(this.components) { ToolTipType = ToolTipType.SuperTip };
            this.MouseDoubleClick += this.OnMouseDoubleClick;
            this.ShowingEditor += this.OnShowingEditor;
        }

        /// <summary>
        /// Always reports NoBorder; assigned values are ignored.
        /// </summary>
        public override BorderStyles BorderStyle {
            get {
                return BorderStyles.NoBorder;
            }
            set { }
        }

        /// <summary>
        /// Both buttons carry the right-clicked connector in Tag, set in OnMouseUp.
        /// </summary>
        protected BarButtonItem BarButtonEditRelation { get; }
        protected BarButtonItem BarButtonDeleteCondition { get; }

        /// <summary>
        /// Set only by Initialize; the mouse, key and menu handlers dereference it, so Initialize
        /// must be called before the user interacts.
        /// </summary>
        private MasterDetailPresenter Presenter { get; set; }

        void barButtonDeleteCondition_ItemClick(object sender, ItemClickEventArgs e) {
            // Reads the connector from the edit button's Tag, which OnMouseUp sets to the same
            // connector as the delete button's Tag.
            var masterDetailConnector = BarButtonEditRelation.Tag as MasterDetailDiagramConnector;
            if (masterDetailConnector == null)
                return;
            this.Presenter.RemoveCondition(masterDetailConnector.RelationName, masterDetailConnector.MasterQueryName, masterDetailConnector.MasterColumnName, masterDetailConnector.DetailQueryName, masterDetailConnector.DetailColumnName);
        }

        void barButtonEditRelation_ItemClick(object sender, ItemClickEventArgs e) {
            var masterDetailConnector = BarButtonEditRelation.Tag as MasterDetailDiagramConnector;
            if (masterDetailConnector == null)
                return;
            this.Presenter.EditRelation(masterDetailConnector.RelationName);
        }

        public void Initialize(MasterDetailPresenter presenter) {
            this.Presenter = presenter;
            presenter.DataChanged += (_, __) => this.RefreshData();
            var Shape = this.Appearance.GetAppearance("Shape");
            var padding = ImageHelper.CalculateColumnsContainerPadding(LookAndFeel, Shape, 0, 8);
            // Rightmost edge of all queries that already have a layout, so new boxes start to the
            // right of them. Union with 0 keeps Max from throwing when none has a layout. Example:
            // boxes at X=10 width 120 and X=200 width 80 give 280, so placement starts at 300.
            var x = presenter.Queries.Values.Select(q => q.Meta)
                .Where(meta => meta != null && !meta.IsEmpty).Select(meta => meta.Pos.X + meta.Size.Width).Union(new float[] {0}).Max();
            var pos = new PointFloat(x + 20, 20);
            foreach (var kvp in Presenter.ObjectNames) {
                var queryName = kvp.Key;
                SqlQuery query;
                presenter.Queries.TryGetValue(queryName, out query);
                // A query missing from Queries still gets a box, using fresh metadata that is
                // never stored back.
                var meta = query?.Meta ?? new TableMetaInfo();
                if (meta.IsEmpty) {
                    // Starts at 100 minus padding so that, once padding is added back, every box
                    // is at least 100 wide. The width then grows to the widest DPI-scaled title or
                    // column text and is capped at 300. Example: with padding totalling 16, a
                    // 150-wide title gives min(150 + 16, 300) = 166.
                    float width = 100 - padding.Left - padding.Right;
                    var queryTitleSize = ImageHelper.MeasureText(queryName, Shape.GetFont());
                    width = Math.Max(ImageHelper.ScaleSize(queryTitleSize.Width, this.ScaleDPI.ScaleFactorHorz, true), width);
                    foreach (var column in kvp.Value) {
                        queryTitleSize = ImageHelper.MeasureText(column, Shape.GetFont());
                        width = Math.Max(ImageHelper.ScaleSize(queryTitleSize.Width, this.ScaleDPI.ScaleFactorHorz, true), width);
                    }
                    width = Math.Min(width + padding.Left + padding.Right, 300);
                    meta.Size = new SizeF(width, 0);
                    meta.Pos = pos;
                    // Places the next unlaid-out query 20 units to the right of this one.
                    pos.Offset(width + 20, 0);
                    // Writing the computed layout back keeps the query at the same place on later
                    // loads.
                    if (query != null)
                        query.Meta = meta;
                }
                var diagramItem = new QueryDiagramItem(queryName, meta);
                this.Items.Add(diagramItem);
                diagramItem.UpdateSkinColors(LookAndFeel);
                foreach (var columnName in kvp.Value) {
                    var column = new QueryColumnDiagramItem(diagramItem, columnName);
                    // Queries without columns get no entry. A column name repeated within one
                    // query makes Add throw.
                    if (!queryColumns.ContainsKey(queryName))
                        queryColumns.Add(queryName, new Dictionary<string, QueryColumnDiagramItem>());
                    queryColumns[queryName].Add(columnName, column);
                    diagramItem.Items.Add(column);
                    column.UpdateSkinColors(LookAndFeel);
                }
            }
            this.RefreshData();
        }

        /// <summary>
        /// Rebuilds every connector from scratch: the old ones are removed from the diagram, then
        /// one connector is created per key-column pair of each valid relation. A relation with two
        /// key pairs therefore yields two connectors with the same RelationName.
        /// </summary>
        public void RefreshData() {
            foreach (var connector in connectors) {
                this.Items.Remove(connector);
            }
            connectors.Clear();
            foreach (var info in Presenter.ValidRelations) {
                foreach (var info2 in info.KeyColumns) {
                    var masterDetailConnector = new MasterDetailDiagramConnector(queryColumns, info.Name, info.MasterQueryName, info2.ParentKeyColumn, info.DetailQueryName, info2.NestedKeyColumn);
                    this.Items.Add(masterDetailConnector);
                    masterDetailConnector.UpdateSkinColors(LookAndFeel);
                    connectors.Add(masterDetailConnector);
                }
            }
        }

        public void ShowError(IEnumerable<Error> errors) {
            var args = new ErrorEventArgs(errors);
            NeedShowError?.Invoke(this, args);
        }

        /// <summary>
        /// Returns whatever Approved holds after the handlers run; with no handler, that is the
        /// value the arguments start with.
        /// </summary>
        public bool ShowWarning(Warning warning) {
            var args = new WarningEventArgs(warning);
            NeedShowWarning?.Invoke(this, args);
            return args.Approved;
        }

        protected override DiagramController CreateController() {
            return new TablesDiagramController(this);
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left) {
                this.leftMouseButtonPressed = true;
            }
        }

        /// <summary>
        /// The hint shows only while no button is held and the item under the cursor reports
        /// cropped text; every other move hides it.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            var curHit = this.CalcHitItem(e.Location);
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.None) {
                var curProvider = curHit as ISupportTooltipForCroppedText;
                if (curProvider != null && curProvider.TextCropped) {
                    this.ToolTipController.ShowHint(curProvider.FullText, this.PointToScreen(e.Location));
                    return;
                }
            }
            this.ToolTipController.HideHint();
        }

        /// <summary>
        /// A right-click release on a connector puts it on both menu buttons before the menu opens,
        /// so either menu action knows which relation it targets.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            var curHit = this.CalcHitItem(e.Location);
            base.OnMouseUp(e);
            this.leftMouseButtonPressed = false;

            var ep = curHit as MasterDetailDiagramConnector;
            if (ep != null && e.Button == MouseButtons.Right) {
                this.BarButtonEditRelation.Tag = ep;
                this.BarButtonDeleteCondition.Tag = ep;
                this.popupMenuCondition.ShowPopup(this.PointToScreen(e.Location));
            }
        }

        /// <summary>
        /// Delete removes a condition only when exactly one item is selected and it is a connector.
        /// The key is passed to the base control in every case.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData) {
            if (!leftMouseButtonPressed && keyData == Keys.Delete) {
                var selectedItems = this.SelectedItems.ToList();
                if (selectedItems.Count == 1) {
                    var connector = selectedItems[0] as MasterDetailDiagramConnector;
                    if (connector != null) {
                        Presenter.RemoveCondition(connector.RelationName, connector.MasterQueryName, connector.MasterColumnName, connector.DetailQueryName, connector.DetailColumnName);
                    }
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// A double-click on a query box or any of its columns opens the editor for that query.
        /// </summary>
        private void OnMouseDoubleClick(object sender, MouseEventArgs e) {
            if (e.Button != MouseButtons.Left) {
                return;
            }
            var hitItem = this.CalcHitItem(e.Location);
            var queryItem = hitItem as QueryDiagramItem;
            if (queryItem != null) {
                this.Presenter.EditQuery(queryItem.Header);
                return;
            }
            var columnItem = hitItem as QueryColumnDiagramItem;
            if (columnItem != null) {
                this.Presenter.EditQuery(columnItem.QueryItem.Header);
            }
        }
        /// <summary>
        /// In-place editing is cancelled for every item; editing a connector's text opens the
        /// relation editor instead.
        /// </summary>
        private void OnShowingEditor(object sender, DiagramShowingEditorEventArgs e) {
            e.Cancel = true;
            var masterDetailConnector = e.Item as MasterDetailDiagramConnector;
            if (masterDetailConnector == null) {
                return;
            }
            this.Presenter.EditRelation(masterDetailConnector.RelationName);
        }

        /// <summary>
        /// Handles dragging a single column. Before the drag starts, every other column that would
        /// pair with it under a TableRelationMayExistsInQuery warning is shadowed. DoDragDrop runs
        /// the whole drag and returns when it ends, after which all shadows are cleared and the
        /// diagram's own drag handling is skipped.
        /// </summary>
        protected override void OnCustomItemDrag(DiagramCustomItemDragEventArgs e) {
            base.OnCustomItemDrag(e);
            if (e.Items.Count != 1) return;
            var columnItem = e.Items.Single() as QueryColumnDiagramItem;
            if (columnItem == null) return;
            foreach (var item in this.Items.SelectMany(i => i.GetSelfAndChildren()).OfType<QueryColumnDiagramItem>()) {
                if (item == columnItem) continue;
                var info = new MasterDetailInfo(columnItem.QueryItem.Header, item.QueryItem.Header, columnItem.ColumnName, item.ColumnName);
                var warning = Presenter.CheckForWarningsRelation(info);
                item.Shadowed = warning.Code == WarningCode.TableRelationMayExistsInQuery;
            }

            var dragData = new DataObject(columnItem);
            e.Result = this.DoDragDrop(dragData, DragDropEffects.Move);
            foreach (var item in this.Items.SelectMany(i => i.GetSelfAndChildren()).OfType<QueryColumnDiagramItem>()) {
                item.Shadowed = false;
            }
            e.Handled = true;
        }
        /// <summary>
        /// Moves the highlight to the column under the cursor, converting the screen coordinates in
        /// the event to client coordinates. Over anything that is not a column, the previous
        /// highlight is kept and Effect is left unchanged.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e) {
            base.OnDragOver(e);
            if (!e.Data.GetDataPresent(typeof(QueryColumnDiagramItem)))
                return;

            var diagramItem = this.CalcHitItem(this.PointToClient(new Point(e.X, e.Y))) as QueryColumnDiagramItem;
            if (diagramItem == null)
                return;
            if (highlightedItem != null) {
                highlightedItem.Highlighted = false;
            }
            highlightedItem = diagramItem;
            highlightedItem.Highlighted = true;
            e.Effect = DragDropEffects.Move;
        }
        /// <summary>
        /// Clears the highlight so a drop after leaving the control creates nothing.
        /// </summary>
        protected override void OnDragLeave(EventArgs e) {
            base.OnDragLeave(e);
            if (highlightedItem != null) {
                highlightedItem.Highlighted = false;
                highlightedItem = null;
            }
        }
        /// <summary>
        /// The drop target is the last highlighted column, not the point under the cursor. The
        /// highlight is cleared before the presenter is called. ShowWarning is passed so the
        /// presenter can ask the host to approve a warning.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent) {
            base.OnDragDrop(drgevent);
            if (highlightedItem == null) {
                return;
            }

            var hotTrackedItem = highlightedItem;
            highlightedItem.Highlighted = false;
            highlightedItem = null;

            var selectedItem = (QueryColumnDiagramItem)drgevent.Data.GetData(typeof(QueryColumnDiagramItem));
            if (selectedItem == null) {
                return;
            }
            this.Presenter.AddCondition(selectedItem.QueryItem.Header, selectedItem.ColumnName, hotTrackedItem.QueryItem.Header, hotTrackedItem.ColumnName, this.ShowWarning);
        }

        /// <summary>
        /// components owns the bar manager, popup menu and tooltip controller, so disposing it
        /// releases them too.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Creates the bar manager, its dock controls and the empty popup menu that the constructor
        /// fills, and turns off the grid, rulers, page breaks and snapping on the diagram.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.barAndDockingController = new CYMENEX.XtraBars.BarAndDockingController(this.components);
            this.barManager = new CYMENEX.XtraBars.BarManager(this.components);
            this.barDockControlTop = new CYMENEX.XtraBars.BarDockControl();
            this.barDockControlBottom = new CYMENEX.XtraBars.BarDockControl();
            this.barDockControlLeft = new CYMENEX.XtraBars.BarDockControl();
            this.barDockControlRight = new CYMENEX.XtraBars.BarDockControl();
            this.popupMenuCondition = new CYMENEX.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // barAndDockingController
            // 
            this.barAndDockingController.PropertiesBar.DefaultGlyphSize = new System.Drawing.Size(16, 16);
            this.barAndDockingController.PropertiesBar.DefaultLargeGlyphSize = new System.Drawing.Size(32, 32);
            // 
            // barManager
            // 
            this.barManager.Controller = this.barAndDockingController;
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.MaxItemId = 5;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(250, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 200);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(250, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 200);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(250, 0);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 200);
            // 
            // popupMenuCondition
            // 
            this.popupMenuCondition.Manager = this.barManager;
            this.popupMenuCondition.Name = "popupMenuCondition";
            // 
            // MasterDetailDiagramEditorControl
            // 
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.OptionsBehavior.SelectedStencils = new CYMENEX.Diagram.Core.StencilCollection(new string[0]);
            this.OptionsBehavior.SnapToItems = false;
            this.OptionsConnector.LineJumpPlacement = CYMENEX.Diagram.Core.LineJumpPlacement.None;
            this.OptionsView.CanvasSizeMode = CYMENEX.Diagram.Core.CanvasSizeMode.DrawingAreaOrPage;
            this.OptionsView.FitToDrawingMargin = new System.Windows.Forms.Padding(10);
            this.OptionsView.PageMargin = new System.Windows.Forms.Padding(0);
            this.OptionsView.ShowGrid = false;
            this.OptionsView.ShowPageBreaks = false;
            this.OptionsView.ShowRulers = false;
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// Controller for this diagram that routes curved connectors with the editor's curved
        /// routing strategy and draws no selection stroke.
        /// </summary>
        sealed class TablesDiagramController : DiagramController {
            public TablesDiagramController(MasterDetailDiagramEditorControl diagramEditor)
                : base(diagramEditor) {
                this.RegisterRoutingStrategy(ConnectorType.Curved, EditorCurvedRoutingStrategy.Instance);
            }

            internal override double SelectionStrokeThickness { get { return 0; } }

            /// <summary>
            /// Resizing is allowed only when exactly one item is selected and it is a query box,
            /// and then only horizontally.
            /// </summary>
            internal override IEnumerable<ResizeMode> GetSelectionResizeModes() {
                if (SelectedItems.Count != 1 || !(SelectedItems.First() is QueryDiagramItem)) {
                    return Enumerable.Empty<ResizeMode>();
                }
                return new[] { ResizeMode.Horizontal, ResizeMode.None };
            }
        }
    }
}
