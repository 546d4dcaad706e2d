/*
 * Shows expression functions and columns grouped by category in three panes: a category tree, a
 * searchable item tree and a read-only rich-text description. Initialize builds every item node up
 * front into a lookup keyed by category and binds the category tree. Focusing a category refills
 * the item tree from that lookup, and focusing an item renders its HTML description.
 * Double-clicking an item raises ElementSelected with its display name. SetSelectedItem works
 * backwards from an item: it focuses the matching category, which refills the list, and then
 * focuses the item's node, expanding column parents on the way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Data.Browsing.Design;
using CYMENEX.Data.Controls.ExpressionEditor;
using CYMENEX.DataAccess.Native.ExpressionEditor;
using CYMENEX.DataAccess.UI.Native.ExpressionEditor;
using CYMENEX.Portable;
using CYMENEX.Utils;
using CYMENEX.Utils.Menu;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraLayout;
using CYMENEX.XtraLayout.Customization;
using CYMENEX.IxriVik;
using CYMENEX.XtraTreeList;
using CYMENEX.XtraTreeList.Native;
using CYMENEX.XtraTreeList.Nodes;

namespace CYMENEX.DataAccess.UI.ExpressionEditor
{
    [ToolboxItem(false)]
    public class ExpressionDocumentationControl : XtraUserControl, IExpressionDocumentationControl
    {
        /// <summary>
        /// Built in the constructor after InitializeComponent and placed into
        /// layoutItemDescription; it receives the HTML of whichever item node has focus.
        /// </summary>
        protected readonly RichEditControl description;
        readonly IExpressionEditorColorProvider colorProvider;
        private const int findDelay = 200;
        /// <summary>
        /// Maps a category key to its prebuilt item nodes; functions are keyed by Category and
        /// narrowed by FunctionCategory in PopulateItemsList. It stays null until Initialize runs.
        /// </summary>
        private ILookup<string, ColumnTreeListNode> items;
        /// <summary>
        /// Keeps repeated Initialize calls from subscribing the focus handlers more than once.
        /// </summary>
        private bool eventsInitialized;
        protected LayoutControl layoutControl;
        protected LayoutControlGroup layoutControlGroup;
        protected LayoutControlItem layoutItemDescription;
        protected LayoutControlItem layoutItemItemList;
        protected XtraTreeView treeListItems;
        protected SearchControl search;
        protected LayoutControlItem layoutItemSearch;
        protected TreeList treeListCategories;
        protected LayoutControlItem layoutItemCategories;
        private LayoutControlGroup layoutControlGroup1;
        private SplitterItem splitterItem1;
        private SplitterItem splitterItem2;

        public ExpressionDocumentationControl(IExpressionEditorColorProvider colorProvider)
        {
            this.colorProvider = colorProvider;
            InitializeComponent();
            this.TreeListItems.Columns[0].Caption = "Caption";
            // Filtering has to be on for the search box to narrow the item tree, and Smart mode
            // matches against the node text returned by ColumnTreeListNode.
            this.TreeListItems.OptionsBehavior.EnableFiltering = true;
            this.TreeListItems.OptionsFilter.FilterMode = FilterMode.Smart;
            this.TreeListItems.OptionsNavigation.UseTabKey = false;
            this.description = new DocumentationRichEditControl
            {
                ActiveViewType = RichEditViewType.Simple,
                ReadOnly = true,
                Font = new Font("Tahoma", 8.5f, GraphicsUnit.Point),
                Margin = new Padding(0),
                Options = {VerticalScrollbar = {Visibility = RichEditScrollbarVisibility.Hidden}},
                LayoutUnit = DocumentLayoutUnit.Pixel,
                AcceptsTab = false
            };
            this.description.Views.SimpleView.Padding = new PortablePadding(6, 3, 6, 3); 
            this.description.Views.SimpleView.AdjustColorsToSkins = true;
            // ColumnTreeListNode.StateImageIndex indexes into this collection, so column nodes get
            // type icons from the same provider.
            this.TreeListItems.StateImageList = WindowsFormsSettings.GetAllowDefaultSvgImages() ? (object)ColumnImageProvider.Instance.CreateSvgImageCollection() : ColumnImageProvider.Instance.CreateImageCollection();
            this.TreeListItems.MouseDoubleClick+=this.ExpressionColumnNamePicker_MouseDoubleClick;
            this.TreeListItems.CustomDrawNodeImages+=this.ExpressionColumnNamePickerOnCustomDrawNodeImages;
            this.layoutItemDescription.Control = this.description;
            this.layoutItemDescription.TextVisible = false;
            this.search.Properties.FindDelay = findDelay;
        }

        /// <summary>
        /// Data record behind the focused category node, cast to CategoryNode.
        /// </summary>
        CategoryNode CurrentNode => GetDataRecordByNode(treeListCategories.FocusedNode);

        XtraTreeView TreeListItems => treeListItems;

        private CategoryNode GetDataRecordByNode(TreeListNode rootNode)
        {
            return (CategoryNode) treeListCategories.GetDataRecordByNode(rootNode);
        }

        /// <summary>
        /// Builds the text sent with ElementSelected: the DisplayName for a function, the full name
        /// from GetFullName for a column, and Name for anything else.
        /// </summary>
        static string GetDisplayName(ItemInfoBase currentIntelliElement)
        {
            if (currentIntelliElement is FunctionInfo f)
                return f.DisplayName;
            if (currentIntelliElement is ColumnInfo && currentIntelliElement is ColumnInfo colBase)
                return colBase.GetFullName();
            return currentIntelliElement.Name;
        }

        public event EventHandler<IntelliElementSelectedEventArgs> ElementSelected;

        public void SetMenuManager(IDXMenuManager menuManager)
        {
            this.search.MenuManager = menuManager;
            this.layoutControl.MenuManager = menuManager;
            this.description.MenuManager = menuManager;
            this.treeListCategories.MenuManager = menuManager;
            this.TreeListItems.MenuManager = menuManager;
        }

        /// <summary>
        /// Focusing the category first fires the category handler, which refills the item tree and
        /// focuses its first node; the item focus set afterwards then overrides that default.
        /// </summary>
        public virtual void SetSelectedItem(ItemInfoBase item)
        {
            if (item == null)
                return;
            var category = item.Category;
            var isFunction = false;
            var function = item as FunctionInfo;
            if (function != null)
            {
                isFunction = true;
            }
            treeListCategories.FocusedNode = treeListCategories.FindNode(
                node =>
                {
                    var category1 = (CategoryNode)treeListCategories.GetDataRecordByNode(node);
                    // A function's category node is a subcategory: its ParentCategory equals the
                    // item's Category and its own Category equals the FunctionCategory. Any other
                    // item matches a node whose Category equals its Category.
                    return isFunction
                        ? category1.ParentCategory == category && category1.Category == function.FunctionCategory
                        : category1.Category == category;
                });
            if (isFunction)
            {
                this.TreeListItems.FocusedNode = TreeListItems.FindNode(node => (node as ColumnTreeListNode)?.Item.Name == item.Name);
            }
            else
            {
                if (item is ColumnInfo col)
                {
                    // Builds the ancestor chain with the root first, so a column C under B under A
                    // gives [A, B, C].
                    var parents = new List<ColumnInfo> {col};
                    while (col.Parent != null)
                    {
                        parents.Insert(0, col.Parent);
                        col = col.Parent;
                    }
                    TreeListNode node = null;
                    // Each pass finds one level by name and expands it, which turns its
                    // placeholder into real children, then looks for the next level among those
                    // children. For [A, B, C] the loop ends with node set to C.
                    for (var i = 0; i < parents.Count - 1; i++)
                    {
                        var parent = parents[i];
                        var treeListNode = TreeListItems.FindNode(n => (n as ColumnTreeListNode)?.Item.Name == parent.Name);
                        treeListNode?.Expand(false);
                        node = treeListNode?.Nodes.FirstOrDefault(n => (n as ColumnTreeListNode)?.Item.Name == parents[i + 1].Name);
                        if (node == null)
                            break;
                    }
                    // A top-level column skips the loop because the chain holds one entry, and a
                    // failed step leaves node null; in both cases the whole tree is searched for
                    // the item by reference.
                    this.TreeListItems.FocusedNode = node ?? TreeListItems.FindNode(n => (n as ColumnTreeListNode)?.Item == item);
                }
            }
        }

        /// <summary>
        /// The item tree is emptied and all nodes are prebuilt, but nodes only enter the tree in
        /// PopulateItemsList. On the first call the focus handlers are attached after the category
        /// tree is bound, so the binding itself does not reach them.
        /// </summary>
        public virtual void Initialize(IEnumerable<FunctionInfo> functions, ILookup<string, ItemInfoBase> items)
        {
            this.TreeListItems.Nodes.Clear();
            this.items = BuildItems(this.TreeListItems.Nodes, functions, items);
            var rootNodes = DocumentationControlHelper.BuildRootNodes(functions, items);
            this.TreeListItems.OptionsView.RowImagesShowMode = RowImagesShowMode.InCell;
            treeListCategories.DataSource = rootNodes.ToList();
            treeListCategories.ExpandAll();
            if (eventsInitialized)
                return;
            eventsInitialized = true;
            TreeListItems.FocusedNodeChanged += this.ExpressionColumnNamePickerOnFocusedNodeChanged;
            treeListCategories.FocusedNodeChanged += this.TreeListCategories_FocusedNodeChanged;            
        }

        /// <summary>
        /// Merges the column groups with the functions grouped by Category and wraps each item in a
        /// ColumnTreeListNode under its group key. The final ToLookup merges groups that share a
        /// key, so a key present in both inputs yields one group holding both sets of nodes.
        /// </summary>
        static ILookup<string, ColumnTreeListNode> BuildItems(TreeListNodes owner, IEnumerable<FunctionInfo> functions, ILookup<string, ItemInfoBase> items)
        {
            return items.Concat(functions.ToLookup(info => info.Category))
                        .SelectMany(group => group, (@group, item) => new {Key = group.Key, Item = new ColumnTreeListNode(owner, item)})
                        .ToLookup(x => x.Key, x => x.Item);
        }

        /// <summary>
        /// Unhooks handlers and frees the image collection. The item tree is disposed here only
        /// when it has no parent, which happens after the category handler has swapped it out of
        /// the layout; a parented tree goes down with its layout control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                treeListCategories.FocusedNodeChanged -= this.TreeListCategories_FocusedNodeChanged;
                if (TreeListItems != null)
                {
                    TreeListItems.MouseDoubleClick-=this.ExpressionColumnNamePicker_MouseDoubleClick;
                    TreeListItems.CustomDrawNodeImages-=this.ExpressionColumnNamePickerOnCustomDrawNodeImages;
                    TreeListItems.FocusedNodeChanged -= this.ExpressionColumnNamePickerOnFocusedNodeChanged;
                    (TreeListItems.StateImageList as SvgImageCollection)?.Clear();
                    (TreeListItems.StateImageList as IDisposable)?.Dispose();
                    if (TreeListItems.Parent == null)
                    {
                        TreeListItems.Dispose();
                        this.treeListItems = null;
                    }
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// For a function subcategory, the nodes stored under the parent key are filtered by
        /// FunctionCategory, and each is cast to FunctionInfo. Otherwise every node under the
        /// category key is taken, and a missing key yields an empty list.
        /// </summary>
        protected virtual void PopulateItemsList()
        {
            var categoryNode = CurrentNode;
            var nodes = categoryNode.ParentCategory != null
                ? items[categoryNode.ParentCategory].Where(i => ((FunctionInfo) i.Item).FunctionCategory == categoryNode.Category).ToArray()
                : items[categoryNode.Category].ToArray();
            TreeListItems.BeginUpdate();
            TreeListItems.Nodes.Clear();
            foreach (var node in nodes)
            {
                TreeListItems.Nodes.Add(node);
            }
            // Root lines and expand buttons show only when some node has a child, which here means
            // a column with a placeholder child.
            TreeListItems.OptionsView.ShowRoot = nodes.Any(n => n.Nodes.Count > 0);
            if (TreeListItems.Nodes.Count > 0)
            {
                // Focusing the first node fires the items focus handler, so the description
                // follows the new list.
                this.TreeListItems.FocusedNode = this.TreeListItems.Nodes[0];
            }
            TreeListItems.EndUpdate();
        }

        void ExpressionColumnNamePickerOnFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            OnItemsTreeListFocusedNodeChanged();
        }

        /// <summary>
        /// The base version fills and returns the item tree. An override may return another
        /// control, which the category handler then swaps into the middle pane.
        /// </summary>
        protected virtual Control GetEditForCategory(string category)
        {
            PopulateItemsList();
            return TreeListItems;
        }

        protected virtual void OnElementSelected(IntelliElementSelectedEventArgs e)
        {
            ElementSelected?.Invoke(this, e);
        }

        protected virtual void OnTreeListCategoryChanged(string newCategory) { }

        protected void OnItemsTreeListFocusedNodeChanged()
        {
            // A placeholder node is not a ColumnTreeListNode, so focusing one leaves the
            // description unchanged.
            var item = (this.TreeListItems.FocusedNode as ColumnTreeListNode)?.Item;
            if (item == null)
                return;
            var markupColor = colorProvider.GetColorForElement(ExpressionElementKind.MarkupLanguageTag);
            description.HtmlText = ItemDescriptionHelper.FormatItemHtmlDescription(item, markupColor);
        }

        void TreeListCategories_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            var category = CurrentNode.Category;
            // The search box is detached before the pane is possibly swapped, and it is reattached
            // only if the new control can act as a search client.
            search.Client = null;
            var edit = GetEditForCategory(category);
            if (!ReferenceEquals(this.layoutItemItemList.Control, edit))
            {
                layoutControl.BeginInit();
                var oldControl = this.layoutItemItemList.Control;
                if (oldControl != null)
                    oldControl.Parent = null;
                // The object initializer reads Name from the old item before the field is
                // reassigned, so the new layout item keeps the old item's name.
                this.layoutItemItemList.Dispose();
                this.layoutItemItemList = new LayoutControlItem
                {
                    TextVisible = false,
                    Name = this.layoutItemItemList.Name,
                    Control = edit
                };
                this.layoutItemItemList.OptionsTableLayoutItem.ColumnIndex = 1;
                this.layoutItemItemList.OptionsTableLayoutItem.RowIndex = 1;
                this.layoutItemItemList.OptionsTableLayoutItem.RowSpan = 0;
                // Places the new item after the search box inside the middle group, stacked
                // vertically, which is the slot the old item had.
                new LayoutItemDragController(layoutItemItemList, layoutItemSearch, CYMENEX.XtraLayout.Utils.MoveType.Inside, CYMENEX.XtraLayout.Utils.InsertLocation.After, CYMENEX.XtraLayout.Utils.LayoutType.Vertical).DragWildItem();
                layoutControl.EndInit();
            }
            else
            {
                // Reached when the same control comes back, so the list is refilled in place.
                this.PopulateItemsList();
            }
            if (edit is ISearchControlClient client)
            {
                search.Client = client;
            }
            OnTreeListCategoryChanged(category);
        }

        void ExpressionColumnNamePickerOnCustomDrawNodeImages(object sender, CustomDrawNodeImagesEventArgs e)
        {
            // Nodes without a column icon carry index -1, and marking them handled draws no image
            // for them.
            e.Handled = e.StateImageIndex < 0;
        }

        void ExpressionColumnNamePicker_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Hit-testing ignores double-clicks on empty space or on a placeholder node.
            if (!(TreeListItems.CalcHitInfo(e.Location).Node is ColumnTreeListNode node))
                return;
            OnElementSelected(new IntelliElementSelectedEventArgs(GetDisplayName(node.Item)));
        }

        /// <summary>
        /// Lays out the categories on the left, the search box above the item tree in the middle
        /// group, and the description on the right, with splitters between the panes.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl = new LayoutControl();
            this.treeListCategories = new TreeList();
            this.search = new SearchControl();
            this.treeListItems = new XtraTreeView();
            this.layoutControlGroup = new LayoutControlGroup();
            this.layoutItemDescription = new LayoutControlItem();
            this.layoutItemCategories = new LayoutControlItem();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutItemSearch = new LayoutControlItem();
            this.layoutItemItemList = new LayoutControlItem();
            this.splitterItem1 = new SplitterItem();
            this.splitterItem2 = new SplitterItem();
            ((ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((ISupportInitialize)(this.treeListCategories)).BeginInit();
            ((ISupportInitialize)(this.search.Properties)).BeginInit();
            ((ISupportInitialize)(this.treeListItems)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup)).BeginInit();
            ((ISupportInitialize)(this.layoutItemDescription)).BeginInit();
            ((ISupportInitialize)(this.layoutItemCategories)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.layoutItemSearch)).BeginInit();
            ((ISupportInitialize)(this.layoutItemItemList)).BeginInit();
            ((ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((ISupportInitialize)(this.splitterItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.treeListCategories);
            this.layoutControl.Controls.Add(this.search);
            this.layoutControl.Controls.Add(this.treeListItems);
            this.layoutControl.Dock = DockStyle.Fill;
            this.layoutControl.Location = new Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(415, 166, 863, 561);
            this.layoutControl.Root = this.layoutControlGroup;
            this.layoutControl.Size = new Size(384, 261);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl1";
            // 
            // treeListCategories
            // 
            this.treeListCategories.Location = new Point(2, 2);
            this.treeListCategories.Name = "treeListCategories";
            this.treeListCategories.OptionsBehavior.Editable = false;
            this.treeListCategories.OptionsSelection.InvertSelection = true;
            this.treeListCategories.OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
            this.treeListCategories.OptionsView.ShowColumns = false;
            this.treeListCategories.OptionsView.ShowHorzLines = false;
            this.treeListCategories.OptionsView.ShowIndicator = false;
            this.treeListCategories.OptionsView.ShowVertLines = false;
            this.treeListCategories.OptionsView.TreeLineStyle = LineStyle.None;
            this.treeListCategories.Size = new Size(83, 257);
            this.treeListCategories.TabIndex = 11;
            // 
            // search
            // 
            this.search.Client = this.treeListItems;
            this.search.Location = new Point(99, 2);
            this.search.Name = "search";
            this.search.Properties.Buttons.AddRange(new EditorButton[] {
                new ClearButton(),
                new SearchButton()});
            this.search.Properties.Client = this.treeListItems;
            this.search.Size = new Size(148, 20);
            this.search.StyleController = this.layoutControl;
            this.search.TabIndex = 10;
            // 
            // treeListItems
            // 
            this.treeListItems.DraggedNode = null;
            this.treeListItems.Location = new Point(99, 28);
            this.treeListItems.Name = "treeListItems";
            this.treeListItems.OptionsFilter.FilterMode = FilterMode.Smart;
            this.treeListItems.OptionsNavigation.UseTabKey = false;
            this.treeListItems.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            this.treeListItems.Size = new Size(148, 231);
            this.treeListItems.TabIndex = 12;
            // 
            // layoutControlGroup
            // 
            this.layoutControlGroup.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.layoutControlGroup.GroupBordersVisible = false;
            this.layoutControlGroup.Items.AddRange(new BaseLayoutItem[] {
                this.layoutItemDescription,
                this.layoutItemCategories,
                this.layoutControlGroup1,
                this.splitterItem1,
                this.splitterItem2});
            this.layoutControlGroup.Name = "Root";
            this.layoutControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup.Size = new Size(384, 261);
            this.layoutControlGroup.TextVisible = false;
            // 
            // layoutItemDescription
            // 
            this.layoutItemDescription.Location = new Point(259, 0);
            this.layoutItemDescription.Name = "layoutItemDescription";
            this.layoutItemDescription.OptionsTableLayoutItem.ColumnIndex = 2;
            this.layoutItemDescription.OptionsTableLayoutItem.RowSpan = 2;
            this.layoutItemDescription.Size = new Size(125, 261);
            this.layoutItemDescription.TextSize = new Size(0, 0);
            this.layoutItemDescription.TextVisible = false;
            // 
            // layoutItemCategories
            // 
            this.layoutItemCategories.Control = this.treeListCategories;
            this.layoutItemCategories.CustomizationFormText = "layoutControlItem1";
            this.layoutItemCategories.Location = new Point(0, 0);
            this.layoutItemCategories.MinSize = new Size(84, 24);
            this.layoutItemCategories.Name = "layoutItemCategories";
            this.layoutItemCategories.OptionsTableLayoutItem.RowSpan = 2;
            this.layoutItemCategories.Size = new Size(87, 261);
            this.layoutItemCategories.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutItemCategories.TextSize = new Size(0, 0);
            this.layoutItemCategories.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
                this.layoutItemSearch,
                this.layoutItemItemList});
            this.layoutControlGroup1.Location = new Point(97, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new Size(152, 261);
            // 
            // layoutItemSearch
            // 
            this.layoutItemSearch.Control = this.search;
            this.layoutItemSearch.Location = new Point(0, 0);
            this.layoutItemSearch.Name = "layoutItemSearch";
            this.layoutItemSearch.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutItemSearch.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 2, 3);
            this.layoutItemSearch.Size = new Size(152, 25);
            this.layoutItemSearch.TextSize = new Size(0, 0);
            this.layoutItemSearch.TextVisible = false;
            // 
            // layoutItemItemList
            // 
            this.layoutItemItemList.Control = this.treeListItems;
            this.layoutItemItemList.Location = new Point(0, 25);
            this.layoutItemItemList.Name = "layoutItemItemList";
            this.layoutItemItemList.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutItemItemList.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutItemItemList.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 3, 2);
            this.layoutItemItemList.Size = new Size(152, 236);
            this.layoutItemItemList.TextSize = new Size(0, 0);
            this.layoutItemItemList.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new Point(87, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new Size(10, 261);
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.Location = new Point(249, 0);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.Size = new Size(10, 261);
            // 
            // ExpressionDocumentationControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl);
            this.Name = "ExpressionDocumentationControl";
            this.Size = new Size(384, 261);
            ((ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((ISupportInitialize)(this.treeListCategories)).EndInit();
            ((ISupportInitialize)(this.search.Properties)).EndInit();
            ((ISupportInitialize)(this.treeListItems)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup)).EndInit();
            ((ISupportInitialize)(this.layoutItemDescription)).EndInit();
            ((ISupportInitialize)(this.layoutItemCategories)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this.layoutItemSearch)).EndInit();
            ((ISupportInitialize)(this.layoutItemItemList)).EndInit();
            ((ISupportInitialize)(this.splitterItem1)).EndInit();
            ((ISupportInitialize)(this.splitterItem2)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Wraps one item for the item tree. A column node gets a type icon, and if it has child
        /// columns it gets a placeholder child so that it can be expanded; real children are
        /// created only on the first expand.
        /// </summary>
        internal class ColumnTreeListNode : XtraListNode
        {
            /// <summary>
            /// Stays -1 for items that are not columns, so their image drawing is suppressed.
            /// </summary>
            private readonly int stateImageIndex = -1;
            public ColumnTreeListNode(TreeListNodes owner, ItemInfoBase item)
                : base(owner)
            {
                this.Owner = owner;
                this.Item = item;
                if (!(item is ColumnInfo column))
                    return;
                var typeSpecifics = new TypeSpecificsService().GetTypeSpecifics(column.Type);
                this.stateImageIndex = ColumnImageProvider.Instance.GetColumnImageIndex(null,
                    typeSpecifics == TypeSpecifics.String ? TypeSpecifics.Default : typeSpecifics);
                AddDummyNodeIfColumnHasChildren(owner, column, this);
            }

            static void AddDummyNodeIfColumnHasChildren(TreeListNodes owner, ColumnInfo column, ColumnTreeListNode columnTreeListNode)
            {
                if (column.Children?.Count > 0)
                {
                    columnTreeListNode.Nodes.Add(new ColumnDummyNode(owner));
                }
            }

            public override int StateImageIndex => stateImageIndex;
            public ItemInfoBase Item { get; }
            ColumnInfo Column => this.Item as ColumnInfo;
            TreeListNodes Owner { get; }

            protected override void OnExpandedChanged(bool value)
            {
                // Expanding swaps the placeholder for one node per child column, and each child
                // gets its own placeholder if it has children. Later expands find a real node
                // first and skip the rebuild.
                if (value && this.Nodes[0] is ColumnDummyNode)
                {
                    this.Nodes.RemoveAt(0);
                    foreach (ColumnInfo child in Column.Children)
                    {
                        this.Nodes.Add(new ColumnTreeListNode(Owner, child));
                    }
                }
                base.OnExpandedChanged(value);
            }
            /// <summary>
            /// Value and display text are both the item's Name, so the search filter matches on
            /// Name.
            /// </summary>
            public override object GetValue(object columnID) { return Item.Name; }
            public override string GetDisplayText(object columnID) { return Item.Name; }
        }

        /// <summary>
        /// Marks an expandable column before its children are built; it holds no item, so the
        /// description and the double-click handler skip it.
        /// </summary>
        private class ColumnDummyNode : XtraListNode
        {
            public ColumnDummyNode(TreeListNodes owner)
                : base(owner)
            {
            }
        }
    }
}
