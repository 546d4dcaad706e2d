/*
 * Shows the current document's comments as a virtual tree grouped by a sort mode, with a toolbar
 * for a menu, sorting, filtering and text search. BindComments asks the comment view model for a
 * group collection and binds it as the tree's data source. VirtualTreeGetChildNodes and
 * VirtualTreeGetCellValue then supply each node's children and cell content on demand. Filter
 * changes are pushed to the document state before the tree is rebuilt and the visible/total
 * caption is recounted. Selection is synced both ways between tree focus and the view model's
 * SelectedComment, with focusLocked keeping the two paths from echoing into each other. Call
 * DocumentChanging before a document switch and DocumentChanged after it, so the
 * SelectedCommentChanged handler moves to the new view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Pdf;
using CYMENEX.Pdf.Drawing;
using CYMENEX.Pdf.Native;
using CYMENEX.Skins;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraBars;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.CustomEditor;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraPdfViewer;
using CYMENEX.XtraPdfViewer.Commands;
using CYMENEX.XtraPdfViewer.Forms;
using CYMENEX.XtraPdfViewer.Localization;
using CYMENEX.XtraPdfViewer.Native;
using CYMENEX.XtraTreeList;
using CYMENEX.XtraTreeList.Columns;
using CYMENEX.XtraTreeList.Data;
using CYMENEX.XtraTreeList.Nodes;
using CYMENEX.XtraTreeList.ViewInfo;

namespace CYMENEX.XtraPdfViewer.Controls {
    [DXToolboxItem(false)]
    public class PdfCommentTreeControl : XtraUserControl {
        /// <summary>
        /// Field name of the single tree column. VirtualTreeGetCellValue only fills cells whose
        /// column carries this name.
        /// </summary>
        const string columnName = "UnboundColumn";
        readonly PdfViewer viewer;
        /// <summary>
        /// Last mouse-down on a node, with coordinates made relative to its cell value rectangle.
        /// TreeListShownEditor replays it once into the comment editor and then clears it.
        /// </summary>
        MouseEventArgs lastMouseEventArgs;
        bool allowCommentFiltering = true;
        bool allowCommentSorting = true;
        bool allowCommentReplies = true;
        PdfCommentSortMode sort;
        /// <summary>
        /// Link of the search editor while it is open. It is set on ShownEditor, cleared on
        /// HiddenEditor, and used to post typed text.
        /// </summary>
        BarEditItemLink activeLink;
        IContainer components;
        BarManager commentTreeBarManager;
        Bar commentTreeBar;
        PopupMenu popupMenu;
        CustomTreeList commentsTreeList;
        LabelControl emptyCommentListLabel;
        PdfCommentTreeSubItem commentTreeMenu;
        PdfCommentTreeSortSubItem commentTreeSort;
        PdfCommentTreeFilterSubItem commentTreeFilter;
        BarEditItem commentTreeSearch;
        RepositoryItemTextEdit commentTreeSearchTextEdit;

        internal bool AllowCommentReplies {
            get { return allowCommentReplies; }
            set { allowCommentReplies = value; }
        }
        internal bool AllowCommentFiltering {
            get { return allowCommentFiltering; }
            set {
                allowCommentFiltering = value;
                // The search box and the filter submenu are shown or hidden together by this one
                // flag.
                commentTreeSearch.Visibility = commentTreeFilter.Visibility = allowCommentFiltering ? BarItemVisibility.Always : BarItemVisibility.Never;
            }
        }
        internal bool AllowCommentSorting {
            get { return allowCommentSorting; }
            set {
                allowCommentSorting = value;
                commentTreeSort.Visibility = allowCommentSorting ? BarItemVisibility.Always : BarItemVisibility.Never;
            }
        }
        internal PdfCommentFilter Filter { get; } = new PdfCommentFilter();

        /// <summary>
        /// True when the data source is null or not an IGroupCollection, or when the bound
        /// collection has no groups.
        /// </summary>
        internal bool IsEmpty => !(commentsTreeList.DataSource is IGroupCollection groupCollection) || groupCollection.Count == 0;

        internal PdfViewer Viewer => viewer;

        /// <summary>
        /// Null when there is no viewer or no document controller, so every caller checks it before
        /// use.
        /// </summary>
        IPdfCommentTreeViewModel CommentViewModel => Viewer?.ViewerBackend.DocumentController?.CommentTreeViewModel;

        internal PdfCommentTreeFilterItems FilterItems => CommentViewModel?.FilterItems;

        internal PdfCommentSortMode Sort {
            get { return sort; }
            set {
                // Assigning the current mode returns early, so no rebuild happens. Otherwise the
                // tree is rebuilt with the new grouping and then expanded to level 0.
                if(sort == value) return;
                sort = value;
                BindComments();
                commentsTreeList.ExpandToLevel(0);
            }
        }

        public BarManager BarManager => commentTreeBarManager;

        /// <summary>
        /// Builds and wires the UI but leaves viewer null. The PdfViewer constructor chains to this
        /// one and fills it in.
        /// </summary>
        public PdfCommentTreeControl() {
            InitializeComponent();
            Filter.FilterChanged += FilterChanged;
            commentTreeMenu.CommentTreeControl = this;
            commentTreeSort.CommentTreeControl = this;
            commentTreeFilter.CommentTreeControl = this;
            commentsTreeList.OptionsView.ShowIndicator = false;
            commentsTreeList.OptionsView.ShowColumns = false;
            commentsTreeList.OptionsView.ShowVertLines = false;
            commentsTreeList.OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
            commentsTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            commentsTreeList.OptionsBehavior.AllowPixelScrolling = Utils.DefaultBoolean.True;
            commentsTreeList.OptionsBehavior.AllowExpandAnimation = Utils.DefaultBoolean.False;
            // The one column that holds every row's content. Its field name equals columnName so
            // the virtual cell handler answers for it, and it is kept at least 150 pixels wide.
            var treeListColumn = new TreeListColumn() {
                UnboundType = UnboundColumnType.Bound,
                FieldName = columnName,
                Caption = XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.NavigationPaneCommentsPageCaption),
                MinWidth = 150
            };
            commentsTreeList.Columns.Add(treeListColumn);
            treeListColumn.Visible = true;
            // Every handler attached here is detached again in Dispose.
            commentsTreeList.ShownEditor += TreeListShownEditor;
            commentsTreeList.PopupMenuShowing += PopupMenuShowing;
            commentsTreeList.VirtualTreeGetChildNodes += VirtualTreeGetChildNodes;
            commentsTreeList.VirtualTreeGetCellValue += VirtualTreeGetCellValue;
            commentsTreeList.MouseDown += CommentsTreeList_MouseDown;
            commentsTreeList.FocusedNodeChanged += FocusedNodeChanged;
            commentTreeSearch.EditValueChanged += OnCommentTreeSearchEditValueChanged;
            commentTreeSearch.ShownEditor += OnCommentTreeSearchShownEditor;
            commentTreeSearch.HiddenEditor += OnCommentTreeSearchHiddenEditor;
            commentTreeSearchTextEdit.EditValueChanged += OnCommentTreeSearchTextEditEditValueChanged;
        }

        /// <summary>
        /// The filter goes to the document state first so hidden flags are current before the
        /// rebuild and the recount. The rebuild only happens once a collection has been bound.
        /// </summary>
        private void FilterChanged(object sender, EventArgs e) {
            viewer?.DocumentState?.SetFilter(Filter);
            if(boundCollection != null)
                BindComments();
            SetFilteredCount();
        }

        /// <summary>
        /// Counts commented markup annotations on every page: the total counts all of them, the
        /// filtered count only those not Hidden. For pages holding 2, 0 and 3 such annotations with
        /// one hidden, the caption is formatted with 4 and 5.
        /// </summary>
        void SetFilteredCount() {
            int filteredCount = 0, totalCount = 0;
            if(viewer?.DocumentState != null) {
                for(int i = 0; i < viewer.DocumentState.PageCount; i++)
                    foreach(var markupAnnotationState in viewer.DocumentState[i].AnnotationStates.OfType<IPdfMarkupAnnotationState>().Where(state => state.Comment != null)) {
                        totalCount++;
                        if(!markupAnnotationState.Hidden)
                            filteredCount++;
                    }
            }
            commentTreeFilter.Caption = string.Format(XtraPdfViewerLocalizer.GetString(XtraPdfViewerStringId.FilterCommentsCountCaption), filteredCount, totalCount);
        }

        void OnCommentTreeSearchTextEditEditValueChanged(object sender, EventArgs e) {
            // The text edit fires in buffered mode after 1000 ms. PostEditor commits the open
            // editor's text to the bar item's EditValue, which raises
            // OnCommentTreeSearchEditValueChanged.
            activeLink?.PostEditor();
        }

        void OnCommentTreeSearchHiddenEditor(object sender, ItemClickEventArgs e) {
            activeLink = null;
        }

        void OnCommentTreeSearchShownEditor(object sender, ItemClickEventArgs e) {
            activeLink = (BarEditItemLink)e.Link;
        }

        void OnCommentTreeSearchEditValueChanged(object sender, EventArgs e) {
            // Expands everything after the search text changes so that matches inside collapsed
            // groups become visible.
            Filter.SearchText = commentTreeSearch.EditValue.ToString();
            commentsTreeList.ExpandAll();
        }

        /// <summary>
        /// Disposes the bound group collection when it is disposable, and removes each handler
        /// attached in the constructor, including the Filter handler.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                if(components != null)
                    components.Dispose();
                (commentsTreeList.DataSource as IDisposable)?.Dispose();
                commentsTreeList.ShownEditor -= TreeListShownEditor;
                commentsTreeList.PopupMenuShowing -= PopupMenuShowing;
                commentsTreeList.VirtualTreeGetChildNodes -= VirtualTreeGetChildNodes;
                commentsTreeList.VirtualTreeGetCellValue -= VirtualTreeGetCellValue;
                commentsTreeList.MouseDown -= CommentsTreeList_MouseDown;
                commentsTreeList.FocusedNodeChanged -= FocusedNodeChanged;
                commentTreeSearch.EditValueChanged -= OnCommentTreeSearchEditValueChanged;
                commentTreeSearch.ShownEditor -= OnCommentTreeSearchShownEditor;
                commentTreeSearch.HiddenEditor -= OnCommentTreeSearchHiddenEditor;
                commentTreeSearchTextEdit.EditValueChanged -= OnCommentTreeSearchTextEditEditValueChanged;
                Filter.FilterChanged -= FilterChanged;
            }
            base.Dispose(disposing);
        }

        internal void ShowCommentEditor(IPdfDocumentCommentViewModel comment) {
            if(commentsTreeList.Visible) {
                // Looks only at second-level nodes, the comments directly under each group, so a
                // reply is not found here and node stays null.
                var node = commentsTreeList.Nodes.SelectMany(n => n.Nodes).FirstOrDefault(n1 => commentsTreeList.GetRow(n1.Id) == comment);
                if(commentsTreeList.FocusedNode != node)
                    commentsTreeList.SetFocusedNode(node);
                commentsTreeList.ShowCommentEditor();
            }
        }

        internal void ExpandAll() {
            commentsTreeList.ExpandAll();
        }

        internal void CollapseAll() {
            commentsTreeList.CollapseAll();
        }
        /// <summary>
        /// Images are assigned once a window handle exists.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            UpdateImages();
        }

        void UpdateImages() {
            PdfViewerImageHelpers.UpdateBarItemImage(commentTreeMenu, "Menu");
            PdfViewerImageHelpers.UpdateBarItemImage(commentTreeSort, "SortAsc");
            PdfViewerImageHelpers.UpdateBarItemImage(commentTreeFilter, "Filter");
        }

        /// <summary>
        /// A null node passes null, which clears the view model's selection.
        /// </summary>
        void FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e) {
            IPdfDocumentCommentViewModel pdfDocumentComment = null;
            if(e.Node != null)
                pdfDocumentComment = commentsTreeList.GetRow(e.Node.Id) as IPdfDocumentCommentViewModel;
            SelectComment(pdfDocumentComment);
        }

        /// <summary>
        /// True while this control writes SelectedComment itself, so OnSelectedCommentChanged
        /// ignores the resulting event instead of re-expanding and refocusing.
        /// </summary>
        bool focusLocked;

        void SelectComment(IPdfDocumentCommentViewModel comment) {
            // The finally block resets the flag even if the SelectedComment setter throws.
            try {
                focusLocked = true;
                if(CommentViewModel != null && CommentViewModel.SelectedComment != comment)
                    CommentViewModel.SelectedComment = comment;
            } finally {
                focusLocked = false;
            }
        }

        void CommentsTreeList_MouseDown(object sender, MouseEventArgs e) {
            // Clicks that hit no node are ignored.
            var node = commentsTreeList.CalcHitInfo(e.Location)?.Node;
            if(node == null) return;
            var rect = ((RowInfo)commentsTreeList.ViewInfo.RowsInfo[node]).Cells[0].CellValueRect;
            // Stores the click relative to the cell value rectangle. A click at (120, 40) with the
            // rectangle at (20, 30) is stored as (100, 10).
            lastMouseEventArgs = new MouseEventArgs(e.Button, e.Clicks, e.X - rect.X, e.Y - rect.Y, e.Delta);
            // A right click rebuilds the menu for this node and the current author each time. The
            // viewer's PopupMenuShowing is raised before the menu opens.
            if(e.Button == MouseButtons.Right) {
                popupMenu.ClearLinks();
                PdfCommentTreeContextMenuBuilder.BuildNodeContextMenu(viewer.MarkupToolsSettings.Author, node, popupMenu.ItemLinks, BarManager, Viewer);
                viewer.RaisePopupMenuShowing(new PdfPopupMenuShowingEventArgs(popupMenu, PdfPopupMenuKind.Comment));
                if(sender is Control senderControl)
                    popupMenu.ShowPopup(BarManager, senderControl.PointToScreen(new Point(e.X, e.Y)));
            }
        }

        /// <summary>
        /// Parents both this control's and the tree's look and feel to the viewer's. The empty
        /// label takes the skin's disabled-text colour, falling back to ForeColor when there is no
        /// skin. DocumentChanged then subscribes to the current view model.
        /// </summary>
        public PdfCommentTreeControl(PdfViewer viewer) : this() {
            this.viewer = viewer;
            UserLookAndFeel viewerLookAndFeel = viewer.LookAndFeel;
            LookAndFeel.ParentLookAndFeel = viewerLookAndFeel;
            commentsTreeList.Viewer = viewer;
            commentsTreeList.LookAndFeel.ParentLookAndFeel = viewerLookAndFeel;
            UpdateMenuManager();
            Skin skin = CommonSkins.GetSkin(LookAndFeel);
            emptyCommentListLabel.ForeColor = skin != null ? skin.Colors[CommonColors.DisabledText] : ForeColor;
            DocumentChanged();
        }

        public void UpdateMenuManager() {
            // Takes the bar controller from the viewer's menu manager, so the toolbar follows the
            // viewer's menus.
            commentTreeBarManager.Controller = BarAndDockingController.GetController(viewer.MenuManager, viewer);
        }

        /// <summary>
        /// Collection currently bound to the tree. It is null before the first bind, after
        /// DocumentChanging, and after a failed or cancelled build.
        /// </summary>
        IGroupCollection boundCollection;

        public void BindComments() {
            // Expansion is remembered by group key and by comment reference, because the rebuilt
            // collection produces new nodes.
            HashSet<IPdfDocumentCommentViewModel> expandedComments = new HashSet<IPdfDocumentCommentViewModel>();
            HashSet<object> expandedKeys = new HashSet<object>();
            if(commentsTreeList.DataSource != null) {
                foreach(TreeListNode node in commentsTreeList.NodesIterator.All) {
                    if(!node.Expanded)
                        continue;
                    var row = commentsTreeList.GetDataRecordByNode(node);
                    if(row is IGroupWrapper group)
                        expandedKeys.Add(group.Key);
                    if(row is IPdfDocumentCommentViewModel comment)
                        expandedComments.Add(comment);
                }
                // The open editor is closed and the old collection's handler detached before the
                // source is replaced.
                commentsTreeList.HideEditor();
                commentsTreeList.ResetNodeIndices();
                ((IGroupCollection)commentsTreeList.DataSource).CollectionChanged -= BoundCollectionChanged;
            }
            // The progress form is sized by the viewer's page count. Its callback cancels the
            // build by throwing.
            var progressFunc = new PdfProgressFormHelper(viewer?.ParentForm, viewer?.PageCount ?? 0, 100);
            try {
                boundCollection = CommentViewModel?.GetGroupCollection(sort, LocalizationProvider.Instance, progressFunc.OnProgressChangedCancelWithException);
            } catch {
                boundCollection = null;
            } finally {
                progressFunc.Close();
            }
            if(boundCollection != null) {
                boundCollection.CollectionChanged += BoundCollectionChanged;
                commentsTreeList.DataSource = boundCollection;
                bool isEmpty = boundCollection.Count == 0;
                emptyCommentListLabel.Visible = isEmpty;
                commentTreeBar.Visible = !isEmpty;
                // Re-expands nodes whose group key or comment was expanded before the rebuild.
                foreach(TreeListNode node in commentsTreeList.NodesIterator.All) {
                    var row = commentsTreeList.GetDataRecordByNode(node);
                    if(row is IGroupWrapper group && expandedKeys.Contains(group.Key) || row is IPdfDocumentCommentViewModel comment && expandedComments.Contains(comment))
                        node.Expand();
                }
                SetFilteredCount();
            } else {
                // With no collection, the filter is reset without raising FilterChanged and the
                // search box shows the cleared text. A cancel forces the empty state; otherwise
                // IsEmpty is read from the data source, which this branch leaves unchanged.
                Filter.ClearWithoutNotification();
                commentTreeSearch.EditValue = Filter.SearchText;
                if(progressFunc.Canceled) {
                    emptyCommentListLabel.Visible = true;
                    commentTreeBar.Visible = false;
                } else UpdateFiltersAndEmptyPanel();
            }
        }

        /// <summary>
        /// Shared by the failed-build path and by changes inside the bound collection.
        /// </summary>
        private void UpdateFiltersAndEmptyPanel() {
            emptyCommentListLabel.Visible = IsEmpty;
            commentTreeBar.Visible = !emptyCommentListLabel.Visible;
            SetFilteredCount();
        }

        void ExpandAndFocusComment(IPdfDocumentCommentViewModel item) {
            // A null item clears tree focus and expands nothing.
            if(item == null) {
                commentsTreeList.FocusedNode = null;
                return;
            }
            // Expands the top-level group whose key matches the item under the current grouping:
            // the author string, the Marked flag, the modification date's day, the filter type, or
            // the page number.
            switch(Sort) {
                case PdfCommentSortMode.ByAuthor:
                    commentsTreeList.Nodes.FirstOrDefault(n => (string)((IGroupWrapper)commentsTreeList.GetRow(n.Id)).Key == item.Author)?.Expand();
                    break;
                case PdfCommentSortMode.ByState:
                    commentsTreeList.Nodes.FirstOrDefault(n => (bool)((IGroupWrapper)commentsTreeList.GetRow(n.Id)).Key == item.Marked)?.Expand();
                    break;
                case PdfCommentSortMode.ByDate:
                    // Only the date part is compared, so a 14:30 edit matches that day's group. A
                    // comment with no modification date yields null and matches no group.
                    commentsTreeList.Nodes.FirstOrDefault(n => (DateTime)((IGroupWrapper)commentsTreeList.GetRow(n.Id)).Key == item.ModificationDate?.Date)?.Expand();
                    break;
                case PdfCommentSortMode.ByType:
                    commentsTreeList.Nodes.FirstOrDefault(n => (PdfFilterAnnotationType)((IGroupWrapper)commentsTreeList.GetRow(n.Id)).Key == item.FilterType)?.Expand();
                    break;
                case PdfCommentSortMode.ByPage:
                    commentsTreeList.Nodes.FirstOrDefault(n => (int)((IGroupWrapper)commentsTreeList.GetRow(n.Id)).Key == item.PageNumber)?.Expand();
                    break;
            }
            // Searches every node, so replies are found too. Every ancestor is then expanded so
            // that a nested reply becomes visible.
            var comment = commentsTreeList.NodesIterator.All.FirstOrDefault(n => commentsTreeList.GetRow(n.Id) == item);
            if(comment != null) {
                var parentNode = comment.ParentNode;
                if(parentNode != null)
                    for(var node = parentNode; node != null; node = node.ParentNode)
                        node.Expand();
            }
            if(commentsTreeList.FocusedNode != comment)
                commentsTreeList.FocusedNode = comment;
            commentsTreeList.MakeNodeVisible(comment);
        }

        /// <summary>
        /// Must run while the old document's view model is still current, so the unsubscribe
        /// reaches the same instance DocumentChanged subscribed to.
        /// </summary>
        public void DocumentChanging() {
            if(commentsTreeList.DataSource is IGroupCollection groupCollection)
                groupCollection.CollectionChanged -= BoundCollectionChanged;
            commentsTreeList.DataSource = null;
            boundCollection = null;
            if(CommentViewModel != null)
                CommentViewModel.SelectedCommentChanged -= OnSelectedCommentChanged;
        }

        public void DocumentChanged() {
            if(CommentViewModel != null)
                CommentViewModel.SelectedCommentChanged += OnSelectedCommentChanged;
        }

        void OnSelectedCommentChanged(object sender, EventArgs e) {
            // Ignores changes this control caused itself through SelectComment.
            if(focusLocked) return;
            ExpandAndFocusComment(CommentViewModel.SelectedComment);
        }

        void BoundCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            // Changes inside the collection only refresh the empty label, the toolbar and the
            // count; they do not rebuild the tree.
            UpdateFiltersAndEmptyPanel();
        }

        void VirtualTreeGetCellValue(object sender, VirtualTreeGetCellValueInfo e) {
            if(e.Column.FieldName == columnName) {
                // Comment rows pass the view model object itself as cell data; group rows pass
                // their ToString text.
                if(e.Node is IPdfDocumentCommentViewModel comment)
                    e.CellData = comment;
                else e.CellData = e.Node?.ToString();
            }
        }

        void VirtualTreeGetChildNodes(object sender, VirtualTreeGetChildNodesInfo e) {
            // Comments yield their replies, the root collection its groups' Replies, and a group
            // its own Replies. The checks are independent, so a node matching several types takes
            // the last.
            if(e.Node is IPdfDocumentCommentViewModel pdfDocumentComment)
                e.Children = pdfDocumentComment.Replies;
            if(e.Node is IGroupCollection groupCollection)
                e.Children = groupCollection.Replies;
            if(e.Node is IGroupWrapper group)
                e.Children = group.Replies;
        }

        void PopupMenuShowing(object sender, PopupMenuShowingEventArgs e) {
            // Suppresses the tree's built-in menu; CommentsTreeList_MouseDown shows its own
            // instead.
            e.Allow = false;
        }

        void TreeListShownEditor(object sender, EventArgs e) {
            // Wires the inner comment editor to the focused row, node, tree, author and viewer,
            // and replays any pending click. It then syncs the selection through SelectComment so
            // the view model's echo is ignored.
            if(commentsTreeList.ActiveEditor is AnyControlEdit editor) {
                var commentEditor = (PdfCommentEdit)editor.InnerControl;
                if(commentEditor == null)
                    return;
                var comment = (PdfDocumentCommentViewModel)commentsTreeList.GetFocusedRow();
                commentEditor.Object = comment;
                var node = commentsTreeList.FocusedNode;
                commentEditor.Node = node;
                commentEditor.TreeList = commentsTreeList;
                commentEditor.Author = viewer.MarkupToolsSettings.Author;
                commentEditor.Viewer = viewer;
                if(lastMouseEventArgs != null) {
                    commentEditor.HandleMouseDown(lastMouseEventArgs);
                    lastMouseEventArgs = null;
                }
                commentEditor.NotifyEditorShowing();
                SelectComment(comment);
            }
        }

        /// <summary>
        /// Creates one bar manager with a single top-docked bar holding the menu, sort, filter and
        /// search items, plus a buffered text editor for search. Captions and layout are applied
        /// from localized resources. BeginInit and EndInit bracket the setup so the components
        /// apply their settings together.
        /// </summary>
        void InitializeComponent() {
            components = new Container();
            ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(PdfCommentTreeControl));
            commentTreeBarManager = new BarManager(components);
            commentTreeBar = new Bar();
            commentTreeMenu = new PdfCommentTreeSubItem();
            commentTreeSort = new PdfCommentTreeSortSubItem();
            commentTreeFilter = new PdfCommentTreeFilterSubItem();
            commentTreeSearch = new BarEditItem();
            commentTreeSearchTextEdit = new RepositoryItemTextEdit();
            popupMenu = new PopupMenu(components);
            commentsTreeList = new CustomTreeList();
            emptyCommentListLabel = new LabelControl();
            ((ISupportInitialize)commentTreeBarManager).BeginInit();
            ((ISupportInitialize)commentTreeSearchTextEdit).BeginInit();
            ((ISupportInitialize)popupMenu).BeginInit();
            ((ISupportInitialize)commentsTreeList).BeginInit();
            SuspendLayout();
            commentTreeBarManager.AllowShowToolbarsPopup = false;
            commentTreeBarManager.Bars.AddRange(new Bar[] { commentTreeBar });
            commentTreeBarManager.Form = this;
            commentTreeBarManager.Items.AddRange(new BarItem[] { commentTreeMenu, commentTreeSort, commentTreeFilter, commentTreeSearch });
            commentTreeBarManager.MaxItemId = 7;
            commentTreeBarManager.RepositoryItems.AddRange(new RepositoryItem[] { commentTreeSearchTextEdit });
            commentTreeBar.BarName = "commentTreeBar";
            commentTreeBar.CanDockStyle = BarCanDockStyle.Top;
            commentTreeBar.DockCol = 0;
            commentTreeBar.DockRow = 0;
            commentTreeBar.DockStyle = BarDockStyle.Top;
            commentTreeBar.FloatLocation = new Point(1904, 711);
            commentTreeBar.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                new LinkPersistInfo(commentTreeMenu),
                new LinkPersistInfo(commentTreeSort),
                new LinkPersistInfo(commentTreeFilter),
                new LinkPersistInfo(commentTreeSearch)
            });
            commentTreeBar.OptionsBar.AllowQuickCustomization = false;
            commentTreeBar.OptionsBar.DrawBorder = false;
            commentTreeBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(commentTreeBar, "commentTreeBar");
            commentTreeMenu.AllowRightClickInMenu = false;
            resources.ApplyResources(commentTreeMenu, "commentTreeMenu");
            commentTreeMenu.Id = 1;
            commentTreeMenu.Name = "commentTreeMenu";
            commentTreeMenu.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            commentTreeSort.AllowRightClickInMenu = false;
            resources.ApplyResources(commentTreeSort, "commentTreeSort");
            commentTreeSort.Id = 2;
            commentTreeSort.Name = "commentTreeSort";
            commentTreeSort.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            commentTreeFilter.AllowRightClickInMenu = false;
            resources.ApplyResources(commentTreeFilter, "commentTreeFilter");
            commentTreeFilter.Id = 2;
            commentTreeFilter.Name = "commentTreeFilter";
            commentTreeFilter.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            commentTreeSearch.AutoFillWidth = true;
            commentTreeSearch.AutoFillWidthInMenu = Utils.DefaultBoolean.True;
            resources.ApplyResources(commentTreeSearch, "commentTreeSearch");
            commentTreeSearch.Edit = commentTreeSearchTextEdit;
            commentTreeSearch.Id = 5;
            commentTreeSearch.Name = "commentTreeSearch";
            resources.ApplyResources(commentTreeSearchTextEdit, "commentTreeSearchTextEdit");
            commentTreeSearchTextEdit.EditValueChangedDelay = 1000;
            commentTreeSearchTextEdit.EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered;
            commentTreeSearchTextEdit.Name = "commentTreeSearchTextEdit";
            popupMenu.Manager = commentTreeBarManager;
            popupMenu.Name = "popupMenu";
            commentsTreeList.BorderStyle = BorderStyles.NoBorder;
            resources.ApplyResources(commentsTreeList, "commentsTreeList");
            commentsTreeList.Name = "commentsTreeList";
            emptyCommentListLabel.Appearance.Font = (Font)resources.GetObject("emptyCommentListLabel.Appearance.Font");
            emptyCommentListLabel.Appearance.Options.UseFont = true;
            emptyCommentListLabel.Appearance.Options.UseTextOptions = true;
            emptyCommentListLabel.Appearance.TextOptions.HAlignment = Utils.HorzAlignment.Center;
            emptyCommentListLabel.Appearance.TextOptions.VAlignment = Utils.VertAlignment.Center;
            resources.ApplyResources(emptyCommentListLabel, "emptyCommentListLabel");
            emptyCommentListLabel.Name = "emptyCommentListLabel";
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(emptyCommentListLabel);
            Controls.Add(commentsTreeList);
            Name = "PdfCommentTreeControl";
            ((ISupportInitialize)commentTreeBarManager).EndInit();
            ((ISupportInitialize)commentTreeSearchTextEdit).EndInit();
            ((ISupportInitialize)popupMenu).EndInit();
            ((ISupportInitialize)commentsTreeList).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
