/*
 * Tree map control core. It keeps the tree map's settings (appearance styles, border visibility,
 * text patterns, layout algorithm, data adapter, colorizer, highlighting). It supplies the tree
 * map view and the data, hit-test, interaction and selection controllers to the shared
 * hierarchical base. Setters report through ProcessChanged which kind of update a change needs:
 * appearance, data or layout. The control owns its layout algorithm, and assignment and
 * deserialization rebuild the algorithm, adapter and colorizer by runtime type before copying
 * their state. GetItemBounds finds an item's rendered rectangle in the view's item tree.
 */
namespace CYMENEX.XtraTreeMap.Native {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using CYMENEX.TreeMap.Native;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Serializing;
    using CYMENEX.Utils.Serializing.Helpers;
    
    [SerializationContextAttribute(typeof(TreeMapSerializationContext))]
    public class InnerTreeMap : InnerHierarchicalControlBase, ITreeMapStyleOwner, ITreeMapAppearanceProvider, IAppearanceProvider, IMaxVisibleLevelProvider, ILayoutAlgorithmProvider {
        const string controlName = "TreeMap";

        public const string DefaultGroupHeaderTextPattern = "{L}";
        public const string DefaultToolTipGroupPattern = "{L}: {V}";
        public const DefaultBoolean DefaultLeafBorderVisible = DefaultBoolean.Default;
        public const DefaultBoolean DefaultGroupBorderVisible = DefaultBoolean.Default;

        private DefaultBoolean leafBorderVisible = DefaultLeafBorderVisible;
        private DefaultBoolean groupBorderVisible = DefaultGroupBorderVisible;
        private string groupHeaderTextPattern = DefaultGroupHeaderTextPattern;
        private ITreeMapLayoutAlgorithm layoutAlgorithm;
        private bool enableHighlighting = true;
        
        private string toolTipGroupPattern = DefaultToolTipGroupPattern;

        /// <summary>
        /// This cast holds because CreateView returns a TreeMapView.
        /// </summary>
        protected internal ITreeMapView View => (ITreeMapView)base.View;
        protected override string ControlName => controlName;
        protected internal override IColorizerController ColorizerControllerCore => ColorizerController;
        public override IGroupIndexProvider GroupIndexProvider => DataAdapter as IGroupIndexProvider;

        public TreeMapDataController DataController => (TreeMapDataController)base.DataController;
        readonly TreeMapColorizerController colorizerController;
        readonly TreeMapAppearance appearance;
        readonly TreeMapItemStyleProvider styleProvider;

        public TreeMapColorizerController ColorizerController => colorizerController;

        [XtraSerializableProperty(XtraSerializationVisibility.Content, true)]
        public ITreeMapColorizer Colorizer {
            get => colorizerController.Colorizer;
            set => colorizerController.Colorizer = value;
        }
        [XtraSerializableProperty]
        public DefaultBoolean LeafBorderVisible {
            get => leafBorderVisible;
            // No equality check here: every assignment, even of the same value, requests an
            // appearance update, and GroupBorderVisible behaves the same way.
            set {
                leafBorderVisible = value;
                ProcessChanged(UpdateType.Appearance);
            }
        }
        [XtraSerializableProperty]
        public DefaultBoolean GroupBorderVisible {
            get => groupBorderVisible;
            set {
                groupBorderVisible = value;
                ProcessChanged(UpdateType.Appearance);
            }
        }
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public TreeMapItemLeafStyle LeafStyle => appearance.LeafStyle;
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public TreeMapItemGroupStyle GroupStyle => appearance.GroupStyle;
        [XtraSerializableProperty]
        public string GroupTextPattern {
            get => groupHeaderTextPattern;
            // Only an actual change requests an update, and that update covers both data and
            // appearance.
            set {
                if (groupHeaderTextPattern != value) {
                    groupHeaderTextPattern = value;
                    ProcessChanged(UpdateType.Data | UpdateType.Appearance);
                }
            }
        }
        InsideRectangularBorder IAppearanceProvider.BorderOptions => BorderOptions;


        [XtraSerializableProperty(XtraSerializationVisibility.Content, true)]
        public ITreeMapLayoutAlgorithm LayoutAlgorithm {
            get => layoutAlgorithm;
            // Equal values return early only when an algorithm is already set. With none set, even
            // null goes on to clear the view's algorithm and request a layout update. The old
            // algorithm loses this control as owner before the new one gains it.
            set {
                if (layoutAlgorithm != null) {
                    if (layoutAlgorithm.Equals(value))
                        return;
                    SetOwner(layoutAlgorithm, null);
                }
                layoutAlgorithm = value;
                SetOwner(layoutAlgorithm, this);
                // The view holds its own reference, so it is updated on every change here.
                View.LayoutAlgorithm = layoutAlgorithm;
                ProcessChanged(UpdateType.Layout);
            }
        }
        [XtraSerializableProperty]
        public bool EnableHighlighting {
            get => enableHighlighting;
            set {
                // The interaction controller is created from enableHighlighting, so it is rebuilt
                // only when the flag actually changes.
                if (enableHighlighting == value)
                    return;
                enableHighlighting = value;
                UpdateInteractionController();
            }
        }
        [XtraSerializableProperty(XtraSerializationVisibility.Content, true)]
        public ITreeMapDataAdapter DataAdapter {
            get => DataController.DataAdapter;
            set => DataController.DataAdapter = value;
        }
        [XtraSerializableProperty]
        public string ToolTipGroupPattern {
            get { return toolTipGroupPattern; }
            // Stored without any change notification or update request.
            set { toolTipGroupPattern = value; }
        }
        [XtraSerializableProperty(XtraSerializationVisibility.Content, true)]
        public TreeMapAppearance Appearance => appearance;
        TreeMapItemLeafStyle ITreeMapAppearanceProvider.LeafStyle => appearance.LeafStyle;
        TreeMapItemGroupStyle ITreeMapAppearanceProvider.GroupStyle => appearance.GroupStyle;
        TreeMapItemLeafStyle ITreeMapAppearanceProvider.HighlightedLeafStyle => appearance.HighlightedLeafStyle;
        TreeMapItemLeafStyle ITreeMapAppearanceProvider.SelectedLeafStyle => appearance.SelectedLeafStyle;
        TreeMapItemStyleProvider ITreeMapAppearanceProvider.DefaultStyleProvider => styleProvider;


        /// <exclude/>
        public InnerTreeMap() : this(new EmptyTreeMapContainer()) { }
        public InnerTreeMap(ITreeMapContainer container, bool isSpreadsheetContainer = false) : base(container, isSpreadsheetContainer) {
            colorizerController = new TreeMapColorizerController(this, CreateColorizerControllerBehavior());
            appearance = new TreeMapAppearance(this);
            styleProvider = new TreeMapItemStyleProvider();
        }



        /// <summary>
        /// Null and algorithms that do not implement IOwnedElement are left alone. Passing null as
        /// the owner detaches the algorithm.
        /// </summary>
        void SetOwner(ITreeMapLayoutAlgorithm algorithm, HierarchicalElement owner) {
            if (algorithm is IOwnedElement)
                ElementHelper.ChangeOwner(owner, (IOwnedElement)algorithm);
        }

        /// <summary>
        /// A source with no algorithm leaves the current one in place. When the runtime types
        /// differ, a fresh instance of the source's type, from its parameterless constructor, goes
        /// through the LayoutAlgorithm setter, so ownership and the view are updated. Its state is
        /// then copied by TreeMapElement.Assign.
        /// </summary>
        void AssignLayoutAlgorithm(InnerTreeMap treeMap) {
            if (treeMap.LayoutAlgorithm != null) {
                Type localType = LayoutAlgorithm == null ? null : LayoutAlgorithm.GetType();
                Type type = treeMap.LayoutAlgorithm.GetType();
                if (localType != type)
                    LayoutAlgorithm = (TreeMapLayoutAlgorithmBase)Activator.CreateInstance(type);
                ((TreeMapElement)LayoutAlgorithm).Assign(treeMap.LayoutAlgorithm as TreeMapElement);
            }
        }
        /// <summary>
        /// Same type-match-then-Assign pattern, applied to the data adapter; AssignColorizer below
        /// repeats it for the colorizer.
        /// </summary>
        void AssignDataAdapter(InnerTreeMap treeMap) {
            if (treeMap.DataAdapter != null) {
                Type localType = DataAdapter == null ? null : DataAdapter.GetType();
                Type type = treeMap.DataAdapter.GetType();
                if (localType != type)
                    DataAdapter = (TreeMapDataAdapterBase) Activator.CreateInstance(type);
                ((TreeMapElement)DataAdapter).Assign(treeMap.DataAdapter as TreeMapElement);
            }
        }
        void AssignColorizer(InnerTreeMap treeMap) {
            if (treeMap.Colorizer != null) {
                Type localType = Colorizer == null ? null : Colorizer.GetType();
                Type type = treeMap.Colorizer.GetType();
                if (localType != type)
                    Colorizer = (ITreeMapColorizer)Activator.CreateInstance(type);
                ((TreeMapElement)Colorizer).Assign(treeMap.Colorizer as TreeMapElement);
            }
        }

        protected override IHierarchicalView CreateView(IRenderer renderer) {
            return new TreeMapView(renderer, this);
        }
        protected override DataController CreateDataController() {
            return new TreeMapDataController(this);
        }
        protected override HitTestController CreateHitTestController() {
            return new TreeMapHitTestController(this);
        }
        protected override InteractionController CreateInteractionController() {
            // The flag is read once, here; the EnableHighlighting setter rebuilds the controller
            // when the flag changes.
            return new InteractionController(this, enableHighlighting);
        }
        protected override InsideRectangularBorder CreateBorderOptions() {
            return new InsideRectangularBorder(true, TreeMapItemStyleProvider.DefaultTreeMapBorderColor, this);
        }
        protected override SelectionController CreateSelectionController() {
            return new SelectionController(this);
        }
        protected override HierarchicalElement CreateObjectForCloneCore() {
            return new InnerTreeMap();
        }

        /// <summary>
        /// Adds the three polymorphic content properties to those for which the base reports that a
        /// value must be created. AfterDeserializeCore then installs each one through its setter.
        /// </summary>
        protected override bool NeedToCreateContentPropertyValue(XtraItemEventArgs e) {
            return
                base.NeedToCreateContentPropertyValue(e) ||
                e.Item.Name == "DataAdapter" ||
                e.Item.Name == "Colorizer" ||
                e.Item.Name == "LayoutAlgorithm";
        }
        /// <summary>
        /// An object of the wrong type becomes null through the as-cast and is assigned as null.
        /// </summary>
        protected override void AfterDeserializeCore(XtraItemEventArgs e) {
            if (e.Item.Name == "DataAdapter")
                DataAdapter = e.Item.Value as TreeMapDataAdapterBase;
            else if (e.Item.Name == "Colorizer")
                Colorizer = e.Item.Value as ITreeMapColorizer;
            else if (e.Item.Name == "LayoutAlgorithm")
                LayoutAlgorithm = e.Item.Value as TreeMapLayoutAlgorithmBase;
        }

        public TreeMapHitInfo CalcHitInfo(Point point) {
            return new TreeMapHitInfo(HitTestController.HitTest(point));
        }
        protected override void AssignCore(HierarchicalElement obj) {
            base.AssignCore(obj);
            InnerTreeMap treeMap = obj as InnerTreeMap;
            if (treeMap != null) {
                // Appearance is copied first, then the layout algorithm, adapter and colorizer
                // through their setters.
                appearance.Assign(treeMap.Appearance);
                AssignLayoutAlgorithm(treeMap);
                AssignDataAdapter(treeMap);
                AssignColorizer(treeMap);
                // These four fields are set directly, so no appearance or data update is requested
                // for them.
                leafBorderVisible = treeMap.LeafBorderVisible;
                groupBorderVisible = treeMap.GroupBorderVisible;
                groupHeaderTextPattern = treeMap.GroupTextPattern;
                toolTipGroupPattern = treeMap.ToolTipGroupPattern;
                // Goes through the setter so the interaction controller is rebuilt when the flag
                // differs.
                EnableHighlighting = treeMap.EnableHighlighting;
                SelectionMode = treeMap.SelectionMode;
            }
        }

        public List<CYMENEX.TreeMap.ITreeMapItem> GetItemPath(CYMENEX.TreeMap.ITreeMapItem item) {
            return TreeMapItemHelper.GetItemPath<CYMENEX.TreeMap.ITreeMapItem>(item, DataAdapter.Items);
        }

        /// <summary>
        /// The ShouldSerialize and Reset pairs follow the System.ComponentModel naming convention.
        /// The layout algorithm is serialized whenever one is set, and Reset removes it through the
        /// setter.
        /// </summary>
        public bool ShouldSerializeLayoutAlgorithm() { 
            return LayoutAlgorithm != null;
        }
        public void ResetLayoutAlgorithm() {
            LayoutAlgorithm = null;
        }
        public bool ShouldSerializeDataAdapter() {
            return DataController.ShouldSerializeDataAdapter();
        }
        public void ResetDataAdapter() {
            DataController.ResetDataAdapter();
        }
        public override bool ShouldSerializeColorizer() {
            return colorizerController.ShouldSerializeColorizer();
        }
        public override void ResetColorizer() {
            colorizerController.ResetColorizer();
        }
        public bool ShouldSerializeAppearance() {
            return Appearance.ShouldSerialize();
        }

        /// <summary>
        /// Searches the view data depth-first and descends only into groups. It returns the
        /// RoundedBounds of the first entry whose Item is the same reference, and Rectangle.Empty
        /// means not found. A match with empty bounds inside a group therefore counts as a miss,
        /// and the search goes on to later siblings.
        /// </summary>
        public Rectangle GetItemBounds(IEnumerable<TreeMapItemViewData> items, CYMENEX.TreeMap.ITreeMapItem item) {
            foreach (TreeMapItemViewData data in items) {
                if (data.Item == item)
                    return data.RoundedBounds;
                if (data.IsGroup) {
                    Rectangle res = GetItemBounds(data.Children, item);
                    if (!res.IsEmpty)
                        return res;
                }
            }
            return Rectangle.Empty;
        }

        public Rectangle GetItemBounds(CYMENEX.TreeMap.ITreeMapItem item) {
            // Starts the search from the view's top-level items.
            return GetItemBounds(View.Items, item);
        }
    }
}
