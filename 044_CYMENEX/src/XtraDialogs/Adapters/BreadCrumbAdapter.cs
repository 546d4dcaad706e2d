/*
 * Presents a path of data items in a BreadCrumbEdit and turns user actions on it back into adapter
 * events. SetDataSource hands over an IBindingList ordered from the first item to the current one,
 * and UpdateNodes builds a single chain of nodes from it: the last node is selected, gets that
 * item's sub-items as children and supplies the root glyph. Display text, parsing names, images
 * and child items all come from the host through the Query* events, while node selection, dropdown
 * picks, typed paths and the Copy or Edit address menu leave through TryUpdateCurrentPath and
 * SelectedPathChanged. BeginUpdate and EndUpdate nest through a counter, and data source changes
 * made while the counter is above zero are replayed at the outermost EndUpdate. Several non-public
 * members are reached by reflection: the control's ScaleDpiChanged event and EnsureEditMode
 * method, the node's populatedOnDemand field and the editors' resources type.
 */
namespace CYMENEX.XtraDialogs.Adapters
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices.ComTypes;
    using System.Windows.Forms;

    using CYMENEX.Data.Internal;
    using CYMENEX.Data.Utils;
    using CYMENEX.Dialogs.Core;
    using CYMENEX.Dialogs.Core.Base;
    using CYMENEX.Dialogs.Core.Controllers;
    using CYMENEX.Dialogs.Core.DragDrop;
    using CYMENEX.Dialogs.Core.Items;
    using CYMENEX.Dialogs.Core.MRU;
    using CYMENEX.Dialogs.Core.Platform;
    using CYMENEX.Dialogs.Core.PropertiesSystem;
    using CYMENEX.Dialogs.Core.Services;
    using CYMENEX.Dialogs.Core.SystemLayer;
    using CYMENEX.Dialogs.Core.SystemLayer.Windows.Helpers;
    using CYMENEX.Dialogs.Core.ViewModel;
    using CYMENEX.Utils;
    using CYMENEX.Utils.DPI.Internal;
    using CYMENEX.Utils.Menu;
    using CYMENEX.XtraDialogs.Base;
    using CYMENEX.XtraDialogs.Base.ContextMenus;
    using CYMENEX.XtraDialogs.Base.DragAndDrop;
    using CYMENEX.XtraDialogs.Base.DragAndDrop.WindowsProperties;
    using CYMENEX.XtraDialogs.FileExplorerExtensions;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.Properties;
    using CYMENEX.XtraEditors.ViewInfo;

    using IDataObject = System.Runtime.InteropServices.ComTypes.IDataObject;

    public class BreadCrumbAdapter : BaseAdapter<BreadCrumbEdit>, IFlatTreeViewAdapter
    {
        /// <summary>
        /// The strategy is created first because its Provider is passed to the drag-drop handler
        /// and, later, to every context menu provider; the drag-drop handler gets CalcHitItem so it
        /// can map a drop point to the data item under it.
        /// </summary>
        public BreadCrumbAdapter(BreadCrumbEdit breadCrumbEdit,
            BreadCrumbExtension extension)
            : base(breadCrumbEdit)
        {
            this.extension = extension;
            
            this.strategy = WindowPresenterProviderStrategyFactory.Create(this.Control);
            this.dragDropHandler = new ControlDragDropHandler<BreadCrumbEdit>(this.Control, this.strategy.Provider, this.CalcHitItem);
            this.contextMenuPaintProvider = new ContextMenuPaintProvider(this.Control.LookAndFeel);
        }

        /// <summary>
        /// Identifies TryUpdateCurrentPath event in an events collection
        /// </summary>
        private static readonly object selectedItemChangedEventKey;

        /// <summary>
        /// Identifies QueryItemImageEntry event in an events collection
        /// </summary>
        private static readonly object queryItemImageEntryEventKey;

        /// <summary>
        /// Identifies QueryNodeItems event in an events collection
        /// </summary>
        private static readonly object queryNodeItemsEventKey;

        /// <summary>
        /// Identifies DoDragDrop event in an events collection
        /// </summary>
        private static readonly object doDragDropEventKey;
        /// <summary>
        /// Identifies QueryShowMenu event in an events collection
        /// </summary>
        private static readonly object queryShowMenuEventKey;

        /// <summary>
        /// Identifies QueryItemData event in an events collection
        /// </summary>
        private static readonly object queryItemDataEventKey;

        /// <summary>
        /// Each key is a fresh object that is compared only by reference, so every event gets its
        /// own slot in Events; note that TryUpdateCurrentPath is stored under
        /// selectedItemChangedEventKey.
        /// </summary>
        static BreadCrumbAdapter()
        {
            BreadCrumbAdapter.selectedItemChangedEventKey = new object();
            BreadCrumbAdapter.queryItemImageEntryEventKey = new object();
            BreadCrumbAdapter.queryNodeItemsEventKey = new object();
            BreadCrumbAdapter.doDragDropEventKey = new object();
            BreadCrumbAdapter.queryShowMenuEventKey = new object();
            BreadCrumbAdapter.queryItemDataEventKey = new object();
        }


        /// <summary>
        /// Identifies SelectedPathChanged event in an events collection
        /// </summary>
        private static readonly object selectedPathChangedEventKey = new object();

        #region Fields

        /// <summary>
        /// Identifies ScaleFactorChanged event in an events collection
        /// </summary>
        private static readonly object scaleFactorChangedEventKey = new object();

        /// <summary>
        /// Specifies EventInfo of the ScaleDpiChanged event
        /// </summary>
        private EventInfo scaleDpiChangedEventInfo;

        /// <summary>
        /// Specify a FieldInfo of the populatedOnDemand field
        /// </summary>
        private static readonly FieldInfo populatedOnDemandFieldInfo = typeof(BreadCrumbNode).GetField(
            "populatedOnDemand", 
            BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Shared by the drag-drop handler, each context menu provider and the
        /// WindowPresenterProvider property, so all of them see the same presenter provider.
        /// </summary>
        private readonly IWindowPresenterProviderStrategy strategy;
        private readonly IContextMenuPaintProvider contextMenuPaintProvider;
        private readonly ControlDragDropHandler<BreadCrumbEdit> dragDropHandler;
        private readonly BreadCrumbExtension extension;

        /// <summary>
        /// Specifies the icons of the nodes
        /// </summary>
        private ImageCollection fakeImageCollection;

        /// <summary>
        /// Specifies the icon of the root node
        /// </summary>
        private Image rootGlyph;

        /// <summary>
        /// Specifies the name of the EnsureEditMode method
        /// </summary>
        private const String ensureEditModeMethodName = "EnsureEditMode";

        /// <summary>
        /// Points to the CYMENEX.XtraEditors.Properies.Resources type name
        /// </summary>
        private const String editorsResourcesTypeName = "CYMENEX.XtraEditors.Properties.Resources";

        /// <summary>
        /// Specifies the size of the icons
        /// </summary>
        private CYMENEX.Dialogs.Core.Base.Structures.SIZE iconSize;

        /// <summary>
        /// Specify the value of the edit box before the edit operation
        /// </summary>
        private String beginEditText;

        /// <summary>
        /// Specify the value of the edit box after the edit operation
        /// </summary>
        private String endEditText;

        /// <summary>
        /// Specifies the selected node before the edit operation
        /// </summary>
        private BreadCrumbNode initialSelectedNode;

        /// <summary>
        /// Specifies the node to be activated when the popup window is closed
        /// </summary>
        private BreadCrumbNode postponedPopupNode;

        /// <summary>
        /// Specifies a counter to lock an update operation on the control
        /// </summary>
        private Int32 lockUpdateCounter;

        /// <summary>
        /// Specifies the data source of the control
        /// </summary>
        private IBindingList dataSource;

        /// <summary>
        /// Specifies number of clients who attempted to change the data source
        /// </summary>
        private Int32 dataSourceChanged;

        /// <summary>
        /// Specifies number of callers of the <see cref="RefreshDataSource"/> method
        /// </summary>
        private Int32 dataSourceRefresed;

        #endregion

        #region Utils

        /// <summary>
        /// Sets the node's non-public populatedOnDemand field to false through reflection; a null
        /// node is ignored. It runs after children are queried and after a node dropdown is hidden,
        /// so the flag is not left set once these handlers finish.
        /// </summary>
        private static void ClearNodePopulatedOnDemandField(BreadCrumbNode node)
        {
            if (node != null)
            {
                populatedOnDemandFieldInfo.SetValue(node, false);
            }
        }

        /// <summary>
        /// Calculates hit item
        /// </summary>
        /// <param name="control"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private Object CalcHitItem(BreadCrumbEdit control, DragEventArgs args)
        {
            // DragEventArgs carries screen coordinates, so the point is converted to client
            // coordinates before the hit test.
            var point = control.PointToClient(new Point(args.X, args.Y));
            
            // Returns the data item held in the Tag of the node under the point, or null when no
            // node is hit.
            return control.CalcHitInfo(point)?.Node?.Tag;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Requires the control to implement IScaleDpiProvider; the cast throws otherwise.
        /// </summary>
        public SizeF ScaleFactor => ((IScaleDpiProvider)this.Control).ScaleDPI.ScaleFactor;

        public IWindowPresenterProvider WindowPresenterProvider => this.strategy.Provider;

        #endregion

        /// <summary>
        /// Attached by reflection in SubscribeEvents to the control's non-public ScaleDpiChanged
        /// event, and forwards each change to ScaleFactorChanged subscribers.
        /// </summary>
        private void OnScaleDpiChanged(Object sender, EventArgs args)
        {
            RaiseScaleFactorChanged();
        }

        #region Events
        /// <summary>
        /// Raised through RaiseSelectedItemChanged with the data item the user picked: a node's
        /// Tag, a postponed dropdown node, or a ShellItemLink for a typed path.
        /// </summary>
        public event EventHandler<SingleItemChangedEventArgs> TryUpdateCurrentPath
        {
            add => Events.AddHandler(selectedItemChangedEventKey, value);
            remove => Events.RemoveHandler(selectedItemChangedEventKey, value);
        }

        public event EventHandler<QueryItemImageEntryEventArgs> QueryItemImageEntry
        {
            add => Events.AddHandler(queryItemImageEntryEventKey, value);
            remove => Events.RemoveHandler(queryItemImageEntryEventKey, value);
        }

        public event EventHandler<QueryNodeItemsEventArgs> QueryNodeItems
        {
            add => Events.AddHandler(queryNodeItemsEventKey, value);
            remove => Events.RemoveHandler(queryNodeItemsEventKey, value);
        }

        public event EventHandler<DoDragDropEventArgs> DoDragDrop
        {
            add => Events.AddHandler(doDragDropEventKey, value);
            remove => Events.RemoveHandler(doDragDropEventKey, value);
        }

        public event EventHandler<QueryShowMenuEventArgs> QueryShowMenu
        {
            add => Events.AddHandler(queryShowMenuEventKey, value);
            remove => Events.RemoveHandler(queryShowMenuEventKey, value);
        }

        public event EventHandler<QueryItemDataEventArgs> QueryItemData
        {
            add => Events.AddHandler(queryItemDataEventKey, value);
            remove => Events.RemoveHandler(queryItemDataEventKey, value);
        }

        /// <summary>
        /// Carries typed path text from OnControlTextChanged; handlers report success through the
        /// args' Result.
        /// </summary>
        public event EventHandler<TryUpdateCurrentPathEventArgs> SelectedPathChanged
        {
            add => Events.AddHandler(selectedPathChangedEventKey, value);
            remove => Events.RemoveHandler(selectedPathChangedEventKey, value);
        }

        public event EventHandler ScaleFactorChanged
        {
            add => Events.AddHandler(scaleFactorChangedEventKey, value);
            remove => Events.RemoveHandler(scaleFactorChangedEventKey, value);
        }
        #endregion

        #region RaiseEvents

        protected void RaiseSelectedItemChanged(Object dataItem)
        {
            // Events returns null when nobody subscribed, the type pattern then fails and nothing
            // is raised; the same pattern is used by each Raise method below.
            if (Events[selectedItemChangedEventKey] is EventHandler<SingleItemChangedEventArgs> selectedItemChanged)
                selectedItemChanged(this, new SingleItemChangedEventArgs(dataItem));
        }

        protected void RaiseQueryItemImageEntry(QueryItemImageEntryEventArgs args)
        {
            if (Events[queryItemImageEntryEventKey] is EventHandler<QueryItemImageEntryEventArgs> queryItemImageEntry)
                queryItemImageEntry(this, args);
        }

        protected void RaiseQueryNodeItems(QueryNodeItemsEventArgs args)
        {
            if (Events[queryNodeItemsEventKey] is EventHandler<QueryNodeItemsEventArgs> queryNodeItems)
                queryNodeItems(this, args);
        }

        protected void RaiseDoDragDropInternal(DoDragDropEventArgs args)
        {
            if (Events[doDragDropEventKey] is EventHandler<DoDragDropEventArgs> doDragDrop)
                doDragDrop(this, args);
        }

        /// <summary>
        /// Packs the presenter provider, the current mouse position and the effects converted to
        /// shell effects into one args object for DoDragDrop subscribers.
        /// </summary>
        protected void RaiseDoDragDrop(DragDropEffects effects, IEnumerable<Object> items)
        {
            this.RaiseDoDragDropInternal(
                new DoDragDropEventArgs(
                    this.strategy.Provider, 
                    KeyboardAndMouseHelper.GetMousePosition(), 
                    effects.ConvertToShellEffects(), 
                    items));
        }

        protected void RaiseQueryShowMenu(QueryShowMenuEventArgs args)
        {
            if (Events[queryShowMenuEventKey] is EventHandler<QueryShowMenuEventArgs> queryShowMenu)
                queryShowMenu(this, args);
        }

        /// <summary>
        /// Handlers fill args.Data; the caller receives whatever it holds after they run, so with
        /// no subscriber it gets the args' initial value. Callers cast with as String, so a
        /// non-string result becomes null.
        /// </summary>
        protected Object RaiseQueryItemData(Object item, PropertyKey property)
        {
            var args = new QueryItemDataEventArgs(item, property);

            if (Events[queryItemDataEventKey] is EventHandler<QueryItemDataEventArgs> queryItemData)
                queryItemData(this, args);

            return args.Data;
        }

        protected void RaiseSelectedPathChanged(TryUpdateCurrentPathEventArgs args)
        {
            if (Events[selectedPathChangedEventKey] is EventHandler<TryUpdateCurrentPathEventArgs> selectedPathChanged)
                selectedPathChanged(this, args);
        }

        private void RaiseScaleFactorChanged()
        {
            if (Events[scaleFactorChangedEventKey] is EventHandler scaleFactorChanged)
                scaleFactorChanged(this, EventArgs.Empty);
        }

        #endregion

        #region AdapterCore

        /// <summary>
        /// SubscribeEvents and UnsubscribeEvents dereference scaleDpiChangedEventInfo, so this
        /// lookup must have happened before either runs.
        /// </summary>
        protected override void InitializeControl()
        {
            var type = this.Control.GetType();
            this.scaleDpiChangedEventInfo = type.GetEvent("ScaleDpiChanged", BindingFlags.Instance | BindingFlags.NonPublic);

            // The collection gets no images; UpdateIconSize sets its ImageSize and the pictures
            // themselves are painted in Properties_DrawItem.
            this.fakeImageCollection = new ImageCollection();
            
            // The property changes are made inside BeginInit/EndInit pairs so they are applied as
            // one batch.
            this.Control.Properties.BeginInit();
            this.fakeImageCollection.BeginInit();

            // Switched off here and switched back on in RestoreControlState.
            this.Control.Properties.AllowPathValidation = false;
            this.Control.Properties.ShowRootGlyph = true;
            // Any existing buttons are removed so the editor ends up with exactly one drop-down
            // button.
            this.Control.Properties.Buttons.Clear();
            this.Control.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton(ButtonPredefines.DropDown)
            });
            this.Control.Properties.Images = this.fakeImageCollection;

            this.Control.Properties.EndInit();
            this.fakeImageCollection.EndInit();
        }

        /// <summary>
        /// Windows Forms DataObject also implements the COM IDataObject, so the wrapper can be
        /// returned as the same interface type.
        /// </summary>
        public IDataObject ConvertTo(IDataObject dataObject)
        {
            return new DataObject(dataObject);
        }

        /// <summary>
        /// Returns the one handler built in the constructor on every call; DisposeCore disposes it,
        /// so callers must not.
        /// </summary>
        public IDragDropHandler CreateDragDropHandler()
        {
            return this.dragDropHandler;
        }

        /// <summary>
        /// A new provider per call, all sharing the same presenter provider and paint provider.
        /// </summary>
        public IContextMenuPlatformProvider CreateContextMenuProvider(IServiceProvider serviceProvider)
        {
            return new ContextMenuPlatformProvider(serviceProvider, this.strategy.Provider, this.contextMenuPaintProvider);
        }

        /// <summary>
        /// The ScaleDpiChanged event is non-public, so its add accessor is invoked through
        /// EventInfo.AddMethod with the handler passed as a one-element argument array.
        /// </summary>
        protected override void SubscribeEvents()
        {
            base.SubscribeEvents();

            this.scaleDpiChangedEventInfo.AddMethod.Invoke(this.Control, new EventHandler[] { this.OnScaleDpiChanged });

            this.Control.Closed += this.Control_Closed;

            this.Control.KeyDown += this.Control_KeyDown;
            this.Control.Properties.BeginEdit += this.Properties_BeginEdit;
            this.Control.Properties.EndEdit += this.Properties_EndEdit;

            this.Control.Properties.QueryChildNodes += this.Properties_QueryChildNodes;
            this.Control.Properties.ShownNodeDropdown += this.Properties_ShownNodeDropdown;
            this.Control.Properties.CloseUp += this.Properties_CloseUp;
            this.Control.Properties.HiddenNodeDropDown += this.Properties_HiddenNodeDropDown;
            this.Control.Properties.SelectorClientEmptySpaceClick += this.Properties_SelectorClientEmptySpaceClick;
            this.Control.Properties.SelectedNodeChanged += this.Properties_SelectedNodeChanged;

            this.Control.Properties.DrawItem += this.Properties_DrawItem;
            this.Control.Properties.QueryPopUp += this.Properties_QueryPopUp;
            this.Control.Properties.ShowUserActionMenu += this.Properties_ShowUserActionMenu;
        }

        /// <summary>
        /// Detaches the same handlers as SubscribeEvents, in the same order, before the base class
        /// detaches its own.
        /// </summary>
        protected override void UnsubscribeEvents()
        {
            this.scaleDpiChangedEventInfo.RemoveMethod.Invoke(this.Control, new EventHandler[] { this.OnScaleDpiChanged });

            this.Control.Closed -= this.Control_Closed;

            this.Control.KeyDown -= this.Control_KeyDown;
            this.Control.Properties.BeginEdit -= this.Properties_BeginEdit;
            this.Control.Properties.EndEdit -= this.Properties_EndEdit;

            this.Control.Properties.QueryChildNodes -= this.Properties_QueryChildNodes;
            this.Control.Properties.ShownNodeDropdown -= this.Properties_ShownNodeDropdown;
            this.Control.Properties.CloseUp -= this.Properties_CloseUp;
            this.Control.Properties.HiddenNodeDropDown -= this.Properties_HiddenNodeDropDown;
            this.Control.Properties.SelectorClientEmptySpaceClick -= this.Properties_SelectorClientEmptySpaceClick;
            this.Control.Properties.SelectedNodeChanged -= this.Properties_SelectedNodeChanged;

            this.Control.Properties.DrawItem -= this.Properties_DrawItem;
            this.Control.Properties.QueryPopUp -= this.Properties_QueryPopUp;
            this.Control.Properties.ShowUserActionMenu -= this.Properties_ShowUserActionMenu;

            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Undoes InitializeControl: the image collection and all nodes are removed and path
        /// validation is turned back on.
        /// </summary>
        protected override void RestoreControlState()
        {
            base.RestoreControlState();

            this.Control.Properties.Images = null;

            this.Control.Properties.Nodes.Clear();
            this.Control.Properties.AllowPathValidation = true;
        }

        /// <summary>
        /// The root glyph is released first while the control still references it; the data source
        /// is only dropped, not disposed, since the adapter never created it.
        /// </summary>
        protected override void DisposeCore()
        {
            this.DisposeRootGlyph();
            this.dataSource = null;
            this.dragDropHandler.Dispose();
            this.fakeImageCollection.Dispose();
            
            base.DisposeCore();
        }

        /// <summary>
        /// Clearing RootGlyph after disposing the clone keeps the control from painting a disposed
        /// image.
        /// </summary>
        private void DisposeRootGlyph()
        {
            this.rootGlyph?.Dispose();
            this.Control.Properties.RootGlyph = null;
        }

        // created on demand
        // must be disposed
        private void UpdateRootGlyph(Object dataItem)
        {
            // The entry is disposed when the using block ends, so its image is cloned to outlive
            // it; the clone belongs to the adapter and is released by DisposeRootGlyph before the
            // next one is made.
            using (IImageEntry entry = this.QueryImageEntry(dataItem))
            {
                this.rootGlyph = (Image)entry.Image?.Clone();
                this.Control.Properties.RootGlyph = this.rootGlyph;
            }
        }

        /// <summary>
        /// Replaces the control's own menu items with Copy address and, only when the editor allows
        /// editing, Edit address; the menu is assumed to be a DXSubMenuItem.
        /// </summary>
        private void Properties_ShowUserActionMenu(Object sender, BreadCrumbShowUserActionMenuEventArgs e)
        {
            ((DXSubMenuItem)e.PopupMenu).Items.Clear();
            ((DXSubMenuItem)e.PopupMenu).Items.Add(this.CreateCopyAddressItem());
            if (this.AllowEditAddressItem)
                ((DXSubMenuItem)e.PopupMenu).Items.Add(this.CreateEditAddressItem());
        }

        private Boolean AllowEditAddressItem => this.Control.Properties.AllowEdit;

        /// <summary>
        /// A new item with its own Click handler is built every time the menu is shown, with the
        /// caption taken from the editors' resources.
        /// </summary>
        private DXMenuItem CreateEditAddressItem()
        {
            var editAddressItem = new DXMenuItem { Caption = this.GetCaptionFromEditorsResources("EditAddressCaption") };
            editAddressItem.Click += this.EditAddressHandler;
            return editAddressItem;
        }

        private DXMenuItem CreateCopyAddressItem()
        {
            var copyAddressItem = new DXMenuItem { Caption = this.GetCaptionFromEditorsResources("CopyAddressCaption") };
            copyAddressItem.Click += this.OnCopyAddressHandler;
            return copyAddressItem;
        }

        /// <summary>
        /// The last item of the data source is the current location. Its ItemPathDisplay is
        /// preferred; when that is blank, ItemNameDisplay is used. With an empty or null source, or
        /// both values empty, nothing is written to the clipboard.
        /// </summary>
        private void OnCopyAddressHandler(Object sender, EventArgs e)
        {
            String processedText = null;
            if (this.dataSource != null && this.dataSource.Count > 0)
            {
                processedText = this.RaiseQueryItemData(this.dataSource[this.dataSource.Count - 1], PredefinedProperties.ItemPathDisplay) as String;
                if (String.IsNullOrWhiteSpace(processedText))
                {
                    processedText = this.RaiseQueryItemData(this.dataSource[this.dataSource.Count - 1], PredefinedProperties.ItemNameDisplay) as String;
                }
            }

            if (!String.IsNullOrEmpty(processedText))
            {
                SafeClipboardWin.Instance.SetText(processedText);
            }
        }

        private void EditAddressHandler(Object sender, EventArgs e)
        {
            this.EnsureControlEditMode();
        }

        /// <summary>
        /// Reaches the control's non-public EnsureEditMode by reflection to switch it into text
        /// editing.
        /// </summary>
        private void EnsureControlEditMode()
        {
            // open edit mode in the native control
            MethodInfo info = this.Control.GetType().GetMethod(ensureEditModeMethodName, BindingFlags.Instance | BindingFlags.NonPublic);
            info.Invoke(this.Control, null);
        }

        /// <summary>
        /// Gets a resource string for a control
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        private String GetCaptionFromEditorsResources(String resourceName)
        {
            // The resources type is looked up in the BreadCrumbEdit assembly; a missing type, a
            // missing static property or a non-string value each yield an empty caption.
            Type resourceType = SafeTypeResolver.GetKnownType(typeof(BreadCrumbEdit).Assembly, editorsResourcesTypeName);
            if (resourceType == null)
                return String.Empty;

            var propertyInfo = resourceType.GetProperty(resourceName, BindingFlags.Static | BindingFlags.NonPublic);
            
            return propertyInfo?.GetValue(null) as String ?? String.Empty;
        }

        /// <summary>
        /// Each time the popup opens, the list is rebuilt from the typed-path MRU store, and a null
        /// list from the store becomes an empty one, so the popup never shows stale entries.
        /// </summary>
        private void Properties_QueryPopUp(Object sender, CancelEventArgs e)
        {
            this.Control.Properties.Items.Clear();
            var mruStore = TypedPathsMruStoreProvider.Instance.Store;
            var mruItemsList = mruStore.GetItems();
            var mruItems = mruItemsList ?? Enumerable.Empty<String>();
            this.Control.Properties.Items.AddRange(mruItems.ToArray<Object>());
        }

        /// <summary>
        /// List entries are either MRU path strings or BreadCrumbNodes; the image is only drawn
        /// over the default rendering when the host returns one, otherwise the control draws the
        /// item itself.
        /// </summary>
        private void Properties_DrawItem(Object sender, ListBoxDrawItemEventArgs e)
        {
            ImageListBoxViewInfo.ImageItemInfo itemInfo = e.GetItemInfo() as ImageListBoxViewInfo.ImageItemInfo;
            if (itemInfo == null)
                return;

            // For an MRU entry the path string itself is passed to the host as the data item; for
            // a node its Tag is passed.
            Object dataItem = (Object)e.Item as String;
            if (dataItem == null)
                dataItem = (e.Item as BreadCrumbNode)?.Tag;

            using (IImageEntry entry = this.QueryImageEntry(dataItem))
            {
                if (entry.Image != null)
                {
                    e.DefaultDraw();
                    e.Cache.DrawImage(entry.Image, itemInfo.ImageRect);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// The caller owns the returned entry and must dispose it, as both callers do with using.
        /// The size sent is the one last given to UpdateIconSize.
        /// </summary>
        private IImageEntry QueryImageEntry(Object data)
        {
            var args = new QueryItemImageEntryEventArgs(data, this.iconSize);
            this.RaiseQueryItemImageEntry(args);

            return args.ImageEntry;
        }

        #endregion

        #region IFlatTreeViewAdapter Implementation


        /// <summary>
        /// Stores the size for later image queries, resizes the placeholder collection and rebuilds
        /// the root glyph for the current item at the new size.
        /// </summary>
        public void UpdateIconSize(CYMENEX.Dialogs.Core.Base.Structures.SIZE imageSize)
        {
            this.iconSize = imageSize;
            this.fakeImageCollection.ImageSize = (Size)imageSize;
            
            // dispose old one before loading a new one
            this.DisposeRootGlyph();

            if (this.dataSource != null && this.dataSource.Count > 0)
            {
                this.UpdateRootGlyph(this.dataSource[this.dataSource.Count - 1]);
            }
        }

        /// <summary>
        /// Before editing starts, the text is replaced with the full display path of the current
        /// item, and that starting text is recorded so EndEdit can tell whether the user changed
        /// it.
        /// </summary>
        private void Properties_BeginEdit(Object sender, BreadCrumbBeginEditEventArgs e)
        {
            if (this.dataSource != null && this.dataSource.Count > 0)
            {
                String displayedText = this.RaiseQueryItemData(this.dataSource[this.dataSource.Count - 1], PredefinedProperties.ItemPathDisplay) as String;
                this.Control.Path = displayedText;
            }

            this.beginEditText = this.Control.Text;
            this.endEditText = null;
        }

        /// <summary>
        /// endEditText is non-null only when the text differs from the one at BeginEdit;
        /// Control_KeyDown acts on Enter only in that case.
        /// </summary>
        private void Properties_EndEdit(Object sender, BreadCrumbEndEditEventArgs e)
        {
            if (this.Control.Text != this.beginEditText)
            {
                this.endEditText = this.Control.Text;
            }
            else
            {
                this.endEditText = null;
            }
        }

        /// <summary>
        /// Validates user input text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Control_KeyDown(Object sender, KeyEventArgs e)
        {
            // On Enter with changed text the item factory from the view model turns the text into
            // a ShellItem. On success a link to it is raised as TryUpdateCurrentPath, then the
            // link and the item are disposed; when the service is missing or no item is made, a
            // wrong-path message box is shown. The key is marked handled in both cases.
            if (e.KeyCode == Keys.Enter && this.endEditText != null)
            {
                IItemFactoryService itemFactoryService = this.extension.ViewModel.GetService<IItemFactoryService>();

                // Environment variable references in the typed text are replaced before the text
                // is turned into an item.
                String preprocessedText = Layer.GetPathHelper().ReplaceEnvironmentVariables(this.endEditText);
                ShellItem newItem = itemFactoryService?.CreateItem(preprocessedText);

                if (newItem != null)
                {
                    using (ShellItemLink newLink = new ShellItemLink(newItem))
                    {
                        this.RaiseSelectedItemChanged(newLink);
                    }
                    newItem.Dispose();
                }
                else
                {
                    MessageBoxHelper.ShowWrongPathMessageBox(this.Control.Handle, this.endEditText);
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// A selected node with a data item is reported as the new selection; otherwise the
        /// control's Path text is treated as a typed path.
        /// </summary>
        private void Control_Closed(Object sender, ClosedEventArgs e)
        {
            Object tag = this.Control.SelectedNode?.Tag;
            if (tag != null)
            {
                this.RaiseSelectedItemChanged(tag);
            }
            else
            {
                this.OnControlTextChanged(this.Control.Path);
            }
        }

        /// <summary>
        /// Updates the selected item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Properties_SelectedNodeChanged(Object sender, BreadCrumbSelectedNodeChangedEventArgs e)
        {
            // While the popup is open, selection changes are only remembered;
            // Properties_HiddenNodeDropDown reports the last one once the dropdown closes. Outside
            // the popup the new node's Tag, which may be null, is reported at once.
            if (this.Control.IsPopupOpen)
            {
                this.postponedPopupNode = e.NewNode;
                return;
            }

            this.RaiseSelectedItemChanged(e.NewNode?.Tag);
        }

        /// <summary>
        /// A cancelled close discards the remembered node, so Properties_HiddenNodeDropDown
        /// restores the selection held when the dropdown opened.
        /// </summary>
        private void Properties_CloseUp(Object sender, CloseUpEventArgs e)
        {
            // in the case if it is a Key event closed the window
            // to process other events
            if (e.CloseMode == PopupCloseMode.Cancel)
            {
                this.postponedPopupNode = null;
            }
        }

        /// <summary>
        /// Remembered so the selection can be put back if the dropdown closes without a pick.
        /// </summary>
        private void Properties_ShownNodeDropdown(Object sender, BreadCrumbShownNodeDropDownEventArgs e)
        {
            this.initialSelectedNode = this.Control.SelectedNode;
        }

        /// <summary>
        /// Either commits the node picked in the dropdown or reverts the selection to the node held
        /// when it opened, undoing any selection changes made while browsing the list.
        /// </summary>
        private void Properties_HiddenNodeDropDown(Object sender, BreadCrumbHiddenNodeDropDownEventArgs e)
        {
            if (this.postponedPopupNode != null)
            {
                this.RaiseSelectedItemChanged(this.postponedPopupNode.Tag);
                this.postponedPopupNode = null;
            }
            else
            {
                this.Control.SelectedNode = this.initialSelectedNode;
            }

            ClearNodePopulatedOnDemandField(e.Node);
        }


        /// <summary>
        /// Asks the host for the children of the node's data item; an untagged node or a null Items
        /// result leaves the children unchanged. Example with source [A, B, C]: expanding A when
        /// the host returns B and X keeps the chain child B and adds X; expanding C clears its
        /// children and adds every returned item.
        /// </summary>
        private void Properties_QueryChildNodes(Object sender, BreadCrumbQueryChildNodesEventArgs e)
        {
            var tag = e.Node.Tag;

            if (tag == null)
                return;

            var args = new QueryNodeItemsEventArgs(tag);
            this.RaiseQueryNodeItems(args);

            if (args.Items == null)
            {// nothing to process
                return;
            }

            // The current folder's node may already hold children, which ProcessLastItem fills.
            // Other nodes may hold children from an earlier query. Clearing here stops a node
            // from listing each subfolder twice, while chain nodes toward the current folder stay.
            if (this.dataSource != null && this.dataSource.Count > 0 && this.dataSource[this.dataSource.Count - 1] == e.Node.Tag)
            {
                // last node was changed
                // all children should be updated
                e.Node.ChildNodes.Clear();
            }
            else
            {
                // Walks backwards so RemoveAt does not shift indices not yet visited; with a null
                // data source every child is removed.
                for (Int32 i = e.Node.ChildNodes.Count - 1; i >= 0; --i)
                {
                    if (this.dataSource == null || !this.dataSource.Contains(e.Node.ChildNodes[i].Tag))
                        e.Node.ChildNodes.RemoveAt(i);
                }
            }

            // Items already on the path are skipped because their chain node was kept above, so no
            // child appears twice.
            foreach (Object item in args.Items)
            {
                // An item on the path to the current folder already has its chain node, kept above.
                if (this.dataSource != null && this.dataSource.Contains(item))
                    continue;
                e.Node.ChildNodes.Add(this.CreateNode(item));
            }

            ClearNodePopulatedOnDemandField(e.Node);
        }

        /// <summary>
        /// Puts the selected node's display path, or its name when the path is blank, into the
        /// editor as text; with no selected node a null item is sent to the host.
        /// </summary>
        private void Properties_SelectorClientEmptySpaceClick(Object sender, MouseEventArgs e)
        {
            Object tag = this.Control.SelectedNode?.Tag;
            String text = this.RaiseQueryItemData(tag, PredefinedProperties.ItemPathDisplay) as String;
            if (String.IsNullOrWhiteSpace(text))
            {
                text = this.RaiseQueryItemData(tag, PredefinedProperties.ItemNameDisplay) as String;
            }
            this.Control.EditValue = text;
        }

        /// <summary>
        /// Handlers set Result; when it is false the control is put back into edit mode with the
        /// same text, so the user can correct it.
        /// </summary>
        private void OnControlTextChanged(String text)
        {
            var args = new TryUpdateCurrentPathEventArgs(text);
            this.RaiseSelectedPathChanged(args);

            if (!args.Result)
            {// some error occurs
             // just set the old value back
                this.EnsureControlEditMode();
                this.Control.Path = text;
            }
        }
        private Boolean IsUpdateLocked => this.lockUpdateCounter > 0;

        /// <summary>
        /// Nests: every call raises the counter and the control's own update lock, and must be
        /// matched by EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            ++this.lockUpdateCounter;
            this.Control.Properties.BeginUpdate();
        }

        /// <summary>
        /// Only the outermost EndUpdate replays deferred work. The counters are zeroed before
        /// UpdateNodes because UpdateNodes brackets itself with BeginUpdate and EndUpdate, reaching
        /// zero again; left unzeroed, that inner EndUpdate would replay once more. A pending
        /// refresh is dropped when the nodes are rebuilt.
        /// </summary>
        public void EndUpdate()
        {
            --this.lockUpdateCounter;
            this.Control.Properties.EndUpdate();

            if (!this.IsUpdateLocked)
            {
                if (this.dataSourceChanged > 0)
                {
                    this.dataSourceChanged = 0;
                    this.dataSourceRefresed = 0;
                    this.UpdateNodes();
                }

                if (this.dataSourceRefresed > 0)
                {
                    this.dataSourceRefresed = 0;
                    this.RefreshDataSource();
                }
            }
        }

        /// <summary>
        /// The list is stored at once even while locked; several calls during a lock count
        /// separately but cause a single rebuild that uses the last list.
        /// </summary>
        public void SetDataSource(IBindingList items)
        {
            this.dataSource = items;

            if (this.IsUpdateLocked)
            {
                ++this.dataSourceChanged;
            }
            else
            {
                this.UpdateNodes();
            }
        }

        /// <summary>
        /// Builds one chain: item 0 is the root and each next item becomes the only child of the
        /// previous one. For [A, B, C] the result is A &gt; B &gt; C with C selected; A shows its
        /// caption only when it is the sole item.
        /// </summary>
        private void UpdateNodes()
        {
            this.BeginUpdate();

            // dispose old one before creating a new one
            this.DisposeRootGlyph();

            this.Control.Properties.Nodes.Clear();

            if (this.dataSource != null && this.dataSource.Count > 0)
            {
                BreadCrumbNode firstNode = this.CreateNode(this.dataSource[0]);
                firstNode.ShowCaption = this.dataSource.Count == 1;
                BreadCrumbNode current = firstNode;

                for (Int32 i = 1; i < this.dataSource.Count; ++i)
                {
                    var node = this.CreateNode(this.dataSource[i]);
                    current.ChildNodes.Add(node);
                    current = node;
                }

                this.ProcessLastItem(current);

                this.Control.Properties.Nodes.Add(firstNode);

                this.Control.SelectedNode = current;
            }

            // Releases the update lock taken above before the hot node is recomputed.
            this.EndUpdate();

            this.RestoreHotNode();
        }

        /// <summary>
        /// The nodes were replaced, so if a node was hot before, the hot node is recomputed at the
        /// same hit point.
        /// </summary>
        private void RestoreHotNode()
        {
            IBreadCrumbHotNodeController hotNode = this.Control;
            if (hotNode.HotNode?.Node != null)
            {
                hotNode.UpdateHotNode(hotNode.HotNode.HitPoint);
            }
        }

        /// <summary>
        /// Only counts the request while updates are locked; with no lock held it returns without
        /// further action.
        /// </summary>
        public void RefreshDataSource()
        {
            if (this.IsUpdateLocked)
            {
                ++this.dataSourceRefresed;
                return;
            }
        }

        /// <summary>
        /// Lists match when both are null, or when they have the same count and each position holds
        /// the same reference; a single null list never matches.
        /// </summary>
        private static Boolean CompareSources(IBindingList ds, IBindingList items)
        {
            if (ds == null && items == null)
                return true;

            if (ds != null && items == null || ds == null && items != null)
                return false;

            if (ds.Count != items.Count)
                return false;

            for (Int32 i = 0; i < ds.Count; ++i)
            {
                if (ds[i] != items[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The root glyph is rebuilt from the last item, and its children come from that item's
        /// public Items property; when no such list exists the node keeps whatever children it has.
        /// </summary>
        private void ProcessLastItem(BreadCrumbNode lastNode)
        {
            // for the current model: the last item must always populate on demand
            // ChildNodes will be filled OnQueryChildNodes

            // it causes creating a lot of objects every update, but it must be created every update because
            // it could be different
            // and if it won't be accurate then data can be lost 
            this.UpdateRootGlyph(lastNode.Tag);

            // they will be filled OnQueryCHildNodes
            IBindingList items = this.QueryCurrentSubItems(lastNode.Tag);
            if (items == null)
                return;

            // CreateNode populates the node on demand
            // but after it can be manualy filled 
            // it must be cleared before the new filling

            // clear all child nodes
            lastNode.ChildNodes.Clear();

            var count = items.Count;
            for (Int32 i = 0; i < count; ++i)
            {
                lastNode.ChildNodes.Add(this.CreateNode(items[i]));
            }
        }

        /// <summary>
        /// The node shows the item's ItemNameDisplay, keeps its ParsingName as Value and the item
        /// itself as Tag; PopulateOnDemand is set on every node created here.
        /// </summary>
        private BreadCrumbNode CreateNode(Object item)
        {
            return new BreadCrumbNode(this.GetItemDisplayText(item), item)
            {
                PopulateOnDemand = true,
                Tag = item,
                Value = this.GetItemValueText(item),
            };
        }

        private String GetItemDisplayText(Object item)
        {
            return this.RaiseQueryItemData(item, PredefinedProperties.ItemNameDisplay) as String;
        }

        private String GetItemValueText(Object item)
        {
            return this.RaiseQueryItemData(item, PredefinedProperties.ParsingName) as String;
        }

        /// <summary>
        /// Looks up a public instance Items property on the item's runtime type; a null item, no
        /// such property or a value that is not an IBindingList all give null.
        /// </summary>
        private IBindingList QueryCurrentSubItems(Object item)
        {
            var subItemsPropertyInfo = item?.GetType().GetProperty("Items", BindingFlags.Public | BindingFlags.Instance);

            return subItemsPropertyInfo?.GetValue(item) as IBindingList;
        }

        #endregion
    }
}
