/*
 * Provides the host-independent core of a hierarchical tree map control. Derived classes supply
 * the view, data, selection, hit-test, interaction and border objects through abstract factories
 * that the constructor calls in a fixed order. Property setters report changes through
 * ProcessChanged with an UpdateType, and a ViewController renders through one DXRenderer that it
 * shares with the view. Mouse input goes to the current InteractionController, and selection
 * changes are redrawn and then reported to the container's events listener. Title or legend
 * collection changes reach an IControlEventHandler, which by default invalidates the layout;
 * layouts are saved and loaded through Xtra serialization, and printing is delegated to an
 * InnerHierarchicalControlPrinter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Drawing.Imaging;
using CYMENEX.TreeMap;
using CYMENEX.TreeMap.Native;
using CYMENEX.Utils;
using CYMENEX.Portable.Input;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraTreeMap.Native.Layout.LayoutHelpers;
using CYMENEX.XtraTreeMap.Printing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.Internal;
using System.Xml;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing;
using CYMENEX.Data;
using CYMENEX.Printing;
using CYMENEX.XtraPrinting;
namespace CYMENEX.XtraTreeMap.Native {
    [SerializationContext(typeof(TreeMapSerializationContext))]
    public abstract class InnerHierarchicalControlBase : HierarchicalElement, ITreeMapStyleOwner, ISupportInitialize, IHitTestableElementsContainer, ISupportSelectionContainer, IAppearanceProvider, IMaxVisibleLevelProvider, IPatternHolder, IXtraSupportCreateContentPropertyValue, IXtraSupportAfterDeserialize, IBasePrintable, IViewDataProvider {
        public const bool DefaultShowToolTips = true;
        public const string DefaultToolTipLeafPattern = "{L}: {V}";
        public const string DefaultLeafTextPattern = "{L}";
        /// <summary>
        /// Used as the layout name in both SaveLayout and LoadLayout, so a stream is written and
        /// read back under the same name.
        /// </summary>
        protected abstract string ControlName { get; }
        /// <summary>
        /// This is the size that EmptyTreeMapContainer reports, so it becomes the client size of a
        /// control built with the parameterless constructor.
        /// </summary>
        public readonly static Size DefaultMapControlSize = new Size(400, 200);
        readonly ITreeMapContainer container;
        readonly SelectionController selectionController;
        readonly HitTestController hitTestController;
        readonly GroupInfoManager groupInfoManager;
        readonly ViewController viewController;
        readonly InsideRectangularBorder borderOptions;
        /// <summary>
        /// Not readonly because UpdateInteractionController replaces this instance.
        /// </summary>
        InteractionController interactionController;
        Size clientSize;
        bool showToolTips = DefaultShowToolTips;
        string toolTipLeafPattern = DefaultToolTipLeafPattern;
        string leafTextPattern = DefaultLeafTextPattern;
        /// <summary>
        /// Color.Empty means "not set", and in that case the IAppearanceProvider BackColor falls
        /// back to SkinBackColor.
        /// </summary>
        Color backColor = Color.Empty;
        HierarchicalChartHatchBrush selectedItemHatch = HierarchicalChartHatchBrush.DefaultSelectedBrush;
        HierarchicalChartHatchBrush highlightedItemHatch = HierarchicalChartHatchBrush.DefaultHighlightedBrush;
        /// <summary>
        /// Never null, because UpdateDpiProvider replaces a null provider with the empty one.
        /// </summary>
        ITreeMapDpiProvider dpiProvider = EmptyTreeMapDpiProvider.Instance;
        int maxVisibleLevel;
        TreeMapPadding padding;
        IControlEventHandler eventHandler;
        protected internal IHierarchicalView View { get; }
        protected internal HitTestController HitTestController { get { return hitTestController; } }
        protected internal InteractionController InteractionController { get { return interactionController; } }
        protected internal SelectionController SelectionController { get { return selectionController; } }
        protected internal Size ClientSize { get { return clientSize; } }
        IEnumerable<IInteractiveElement> ActualItems { get { return View.InteractiveItems; } }
        IEnumerable<IHitTestableElement> HitTestableElements { get { return View.HitTestableItems; } }
        protected internal DataController DataController { get; }
        [XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
        public TitleCollection Titles { get; }
        [XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
        public LegendCollection Legends { get; }
        public ILabelFormatter LabelFormatter { get; set; }
        public Palette PaletteFromSkin { get; set; }
        /// <summary>
        /// A skin palette, when assigned, takes precedence over the style provider's default
        /// palette.
        /// </summary>
        public Palette DefaultPalette { get { return PaletteFromSkin ?? TreeMapItemStyleProvider.DefaultPalette; } }
        public bool IsSpreadsheetContainer { get; }
        public PrintOptions PrintOptions { get; } = new PrintOptions();
        [NonTestableProperty]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public InnerHierarchicalControlPrinter Printer { get; set; }
        public ITreeMapContainer Container { get { return container; } }
        public Color TextColor { get; set; } = Color.Empty;
        public Color OverlayFillColor { get; set; } = Color.Empty;
        public Color OverlayBorderColor { get; set; } = Color.Empty;
        public Color SkinBackColor { get; set; } = Color.Transparent;
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public TreeMapPadding Padding {
            get { return padding; }
            set {
                // Only a changed padding triggers an appearance update.
                if(padding != value) {
                    padding = value;
                    UpdateAppearance();
                }
            }
        }
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public InsideRectangularBorder BorderOptions { get { return borderOptions; } }
        [XtraSerializableProperty]
        public bool ShowToolTips {
            get { return showToolTips; }
            set {
                showToolTips = value;
            }
        }
        [XtraSerializableProperty]
        public string ToolTipLeafPattern {
            get { return toolTipLeafPattern; }
            set {
                toolTipLeafPattern = value;
            }
        }
        public IList SelectedItems { get { return selectionController.SelectedItems; } }
        [XtraSerializableProperty]
        public ElementSelectionMode SelectionMode {
            get { return selectionController.SelectionMode; }
            set {
                // The selection mode is kept by the selection controller. This property only
                // forwards it and repaints when it changes.
                if(selectionController.SelectionMode != value) {
                    selectionController.SelectionMode = value;
                    UpdateAppearance();
                }
            }
        }
        public SelectedGroupCollection SelectedGroups { get { return selectionController.SelectedGroups; } }
        public IEnumerable<GroupInfo> Groups { get { return groupInfoManager.Groups; } }
        internal ViewController ViewController { get { return viewController; } }
        [XtraSerializableProperty]
        public virtual string LeafTextPattern {
            get { return leafTextPattern; }
            set {
                if(leafTextPattern != value) {
                    leafTextPattern = value;
                    // Leaf text affects both content and look, so the Data and Appearance flags
                    // are raised together.
                    ProcessChanged(UpdateType.Data | UpdateType.Appearance);
                }
            }
        }
        [XtraSerializableProperty]
        public Color BackColor {
            get { return backColor; }
            set {
                if(backColor != value) {
                    backColor = value;
                    UpdateAppearance();
                }
            }
        }
        [XtraSerializableProperty]
        public int MaxVisibleLevel {
            get { return maxVisibleLevel; }
            set {
                if(maxVisibleLevel != value) {
                    maxVisibleLevel = value;
                    // Changing the depth limit changes which items are shown, so a Data update is
                    // raised.
                    ProcessChanged(UpdateType.Data);
                }
            }
        }
        internal IControlEventHandler EventHandler { get { return eventHandler; } }
        public abstract IGroupIndexProvider GroupIndexProvider { get; }
        protected internal abstract IColorizerController ColorizerControllerCore { get; }
        /// <summary>
        /// Hosts the control in an EmptyTreeMapContainer, which gives a 400×200 client size, no
        /// events listener and no service provider.
        /// </summary>
        public InnerHierarchicalControlBase() : this(new EmptyTreeMapContainer()) { }
        public InnerHierarchicalControlBase(ITreeMapContainer container, bool isSpreadsheetContainer = false) {
            this.container = container;
            this.IsSpreadsheetContainer = isSpreadsheetContainer;
            // The abstract factories run inside this base constructor, so their overrides execute
            // before any derived constructor body. They can rely only on derived state that field
            // initializers have already set up.
            interactionController = CreateInteractionController();
            groupInfoManager = new GroupInfoManager(this);
            selectionController = CreateSelectionController();
            hitTestController = CreateHitTestController();
            borderOptions = CreateBorderOptions();
            Printer = new InnerHierarchicalControlPrinter(this);
            // One renderer instance is shared by the ViewController and by the view created next.
            IRenderer renderer = new DXRenderer();
            viewController = new ViewController(renderer, this);
            View = CreateView(renderer);
            DataController = CreateDataController();
            // The initial size comes from the host, and later resizes must go through
            // SetClientSize.
            SetClientSize(container.ClientSize);
            Titles = new TitleCollection();
            Legends = new LegendCollection();
            // Titles and Legends must exist before subscribing, which is why they are created just
            // above.
            SubscribeEvents();
            // Passing null installs the default ControlEventHandler, so EventHandler is never null
            // after construction.
            SetEventHandlerInternal(null);
        }
        protected abstract HitTestController CreateHitTestController();
        protected abstract InteractionController CreateInteractionController();
        protected abstract InsideRectangularBorder CreateBorderOptions();
        protected abstract SelectionController CreateSelectionController();
        protected abstract IHierarchicalView CreateView(IRenderer renderer);
        protected abstract DataController CreateDataController();
        public abstract bool ShouldSerializeColorizer();
        public abstract void ResetColorizer();
        public void BeginInit() {
            // BeginInit and EndInit must be paired, because updates on the view controller stay
            // locked between the two calls.
            viewController.LockUpdate();
        }
        public void EndInit() {
            viewController.UnLockUpdate();
        }
        IEnumerable<IHitTestableElement> IHitTestableElementsContainer.HitTestableElements {
            get { return HitTestableElements; }
        }
        IEnumerable<IInteractiveElement> ISupportSelectionContainer.ActualItems {
            get { return ActualItems; }
        }
        GroupInfoManager ISupportSelectionContainer.GroupInfoManager { get { return groupInfoManager; } }
        void ISupportSelectionContainer.RaiseSelectionChanged() {
            // The view is refreshed first. Then the host listener, if there is one, receives the
            // current selected items and groups.
            ProcessChanged(UpdateType.NonSpecific);
            if(Container.EventsListener != null)
                Container.EventsListener.OnSelectionChanged(new SelectionChangedEventArgs(SelectedItems, SelectedGroups));
        }
        PatternDataProvider IPatternHolder.GetDataProvider(PatternConstants patternConstant) {
            // Each call creates a new provider for the requested pattern constant.
            return new ToolTipPatternProvider(patternConstant);
        }
        IEnumerable<IHierarchicalItem> IViewDataProvider.HierarchicalItems { get { return DataController.Items; } }
        TitleCollection IViewDataProvider.Titles { get { return Titles; } }
        LegendCollection IViewDataProvider.Legends { get { return Legends; } }
        HierarchicalChartHatchBrush IAppearanceProvider.HighlightedItemHatch { get { return highlightedItemHatch; } }
        HierarchicalChartHatchBrush IAppearanceProvider.SelectedItemHatch { get { return selectedItemHatch; } }
        Color IAppearanceProvider.TextColor {
            get
            {
                // Each appearance color below uses the user's value when it is not Color.Empty and
                // a default otherwise. Text and overlay border both fall back to
                // DefaultTextForeColor.
                if(!TextColor.IsEmpty)
                    return TextColor;
                return TreeMapItemStyleProvider.DefaultTextForeColor;
            }
        }
        Color IAppearanceProvider.OverlayFillColor {
            get
            {
                if(!OverlayFillColor.IsEmpty)
                    return OverlayFillColor;
                return TreeMapItemStyleProvider.DefaultSubGroupFill;
            }
        }
        Color IAppearanceProvider.OverlayBorderColor {
            get
            {
                if(!OverlayBorderColor.IsEmpty)
                    return OverlayBorderColor;
                return TreeMapItemStyleProvider.DefaultTextForeColor;
            }
        }
        Color IAppearanceProvider.BackColor {
            get
            {
                // BackColor falls back to SkinBackColor, which is Transparent unless a skin sets
                // it.
                if(!BackColor.IsEmpty)
                    return BackColor;
                return SkinBackColor;
            }
        }
        SizeF IAppearanceProvider.DpiScaleFactor { get { return dpiProvider.DpiScaleFactor; } }
        object IXtraSupportCreateContentPropertyValue.Create(XtraItemEventArgs e) {
            // NeedToCreateContentPropertyValue returns false in this class, so no content object
            // is created unless a derived class opts in.
            if(!NeedToCreateContentPropertyValue(e))
                return null;
            return XtraSerializingUtils.GetKnownContentPropertyInstance(e, SerializationUtils.TreeMapAssembly, SerializationUtils.PublicNamespace);
        }
        void IXtraSupportAfterDeserialize.AfterDeserialize(XtraItemEventArgs e) {
            AfterDeserializeCore(e);
        }
        /// <summary>
        /// Derived classes override this to let the serializer create content objects of known
        /// public types from the tree map assembly.
        /// </summary>
        protected virtual bool NeedToCreateContentPropertyValue(XtraItemEventArgs e) {
            return false;
        }
        protected virtual void AfterDeserializeCore(XtraItemEventArgs e) {
        }
        void DrawContentCore(IDXGraphics graphics, Rectangle bounds, bool drawToMetaFile) {
            viewController.Render(bounds, graphics, drawToMetaFile);
        }
        /// <summary>
        /// Paired with UnsubscribeEvents in DisposeOverride, so the collections drop their
        /// references to this control.
        /// </summary>
        void SubscribeEvents() {
            Titles.CollectionChanged += OnTitleCollectionChanged;
            Legends.CollectionChanged += OnLegendCollectionChanged;
        }
        void UnsubscribeEvents() {
            Titles.CollectionChanged -= OnTitleCollectionChanged;
            Legends.CollectionChanged -= OnLegendCollectionChanged;
        }
        void OnTitleCollectionChanged(object sender, CollectionChangedEventArgs<Title> e) {
            // Routed through EventHandler, so a handler set with SetEventHandlerInternal can
            // replace the default layout invalidation.
            EventHandler.OnTitlesChanged(e);
        }
        void OnLegendCollectionChanged(object sender, CollectionChangedEventArgs<LegendBase> e) {
            EventHandler.OnLegendsChanged(e);
        }
        ILegendItemProvider GetActualLegendItemsProvider() {
            return ColorizerControllerCore.LegendItemsProvider;
        }
        IList<ILegendItem> ObtainLegendItems() {
            ILegendItemProvider provider = GetActualLegendItemsProvider();
            // A missing provider and a null item list both yield an empty list rather than null.
            IList<ILegendItem> items = provider?.CreateLegendItems(View.LegendItemsSourceHolder);
            return items ?? EmptyArray<ILegendItem>.Instance;
        }
        IList<ILegendItem> IViewDataProvider.ObtainLegendItems(LegendBase legend) {
            // The legend argument is not used, so every legend receives the same items from the
            // active colorizer.
            return ObtainLegendItems();
        }
        protected ColorizerControllerBehavior CreateColorizerControllerBehavior() {
            // Spreadsheet-hosted controls get a behavior that receives this control, and all
            // others get the plain behavior.
            if(!IsSpreadsheetContainer)
                return new ColorizerControllerBehavior();
            return new SpreadsheetColorizerControllerBehavior(this);
        }
        protected void UpdateInteractionController() {
            // The highlight is cleared on the outgoing controller first, so no element stays
            // highlighted by an instance that no longer receives mouse input.
            interactionController.UpdateHighlightedElement(null);
            interactionController = CreateInteractionController();
        }
        protected override bool XtraShouldSerialize(string propertyName) {
            // Padding is written only when it reports that it should be, and every other property
            // follows the base rule.
            if(propertyName == nameof(Padding))
                return Padding.ShouldSerialize();
            return base.XtraShouldSerialize(propertyName);
        }
        protected override void DisposeOverride() {
            // Events are detached and the handler is dropped before the view controller is
            // disposed, and base cleanup runs last.
            UnsubscribeEvents();
            eventHandler = null;
            viewController.Dispose();
            base.DisposeOverride();
        }
        void IBasePrintable.Initialize(PrintingSystemBase ps, LinkBase link) {
            Printer.Initialize(ps, link);
        }
        void IBasePrintable.Finalize(PrintingSystemBase ps, LinkBase link) {
            // Finalize disposes Printer and sets it to null, so a new printer has to be assigned
            // before Initialize or CreateArea runs again.
            Printer.Finalize(ps, link);
            Printer.Dispose();
            Printer = null;
        }
        void IBasePrintable.CreateArea(string areaName, BrickGraphics graph) {
            Printer.CreateArea(areaName, graph);
        }
        bool IBasePrintable.CreatesIntersectedBricks { get { return Printer.CreatesIntersectedBricks; } }
        internal void ClearGroups() {
            groupInfoManager.ClearGroups();
        }
        internal void SetEventHandlerInternal(IControlEventHandler handler) {
            eventHandler = handler ?? new ControlEventHandler(this);
        }
        public void SetHatch(HierarchicalChartHatchBrush selectedItemHatch, HierarchicalChartHatchBrush highlightedItemHatch) {
            // Stores both brushes without calling ProcessChanged. IAppearanceProvider returns them
            // to whoever reads them next.
            this.selectedItemHatch = selectedItemHatch;
            this.highlightedItemHatch = highlightedItemHatch;
        }
        public string CalculateToolTipText<T>(T item, string pattern) where T : IHierarchicalItem {
            // A new parser is built for each call with this control as the pattern holder, so
            // placeholders in the pattern resolve against the single item passed as context.
            PatternParser patternParser = new PatternParser(pattern, this);
            patternParser.SetContext(new object[] { item });
            return patternParser.GetText();
        }
        public void UpdateAppearance() {
            ProcessChanged(UpdateType.Appearance);
        }
        public void UpdateHighlighting() {
            // Highlighting uses NonSpecific rather than Appearance, which is the same flag that
            // selection changes use.
            ProcessChanged(UpdateType.NonSpecific);
        }
        public void OnMouseMove(PortableMouseEventArgs e) {
            // Forwarded to whichever InteractionController is current, and
            // UpdateInteractionController can replace that controller.
            interactionController.OnMouseMove(e);
        }
        public void OnMouseClick(PortableMouseEventArgs e, PortableKeys modifierKeys) {
            interactionController.OnMouseClick(e, modifierKeys);
        }
        public void OnMouseLeave(EventArgs e) {
            interactionController.OnMouseLeave(e);
        }
        public void DrawContent(Graphics graphics, Rectangle bounds, bool drawToMetaFile) {
            // GDI+ graphics are wrapped so that both overloads render through the same IDXGraphics
            // path.
            DrawContent(new GdiPlusGraphics(graphics), bounds, drawToMetaFile);
        }
        public void DrawContent(IDXGraphics graphics, Rectangle bounds, bool drawToMetaFile) {
            DrawContentCore(graphics, bounds, drawToMetaFile);
        }
        public void OnStyleChanged() {
            UpdateAppearance();
        }
        public void SaveLayout(Stream stream) {
            XtraSerializingHelper.SaveLayoutToStream(this, stream, ControlName);
        }
        public void LoadLayout(Stream stream) {
            // The layout is read into a fresh object rather than into this one, so an exception
            // during loading leaves this control's settings untouched.
            HierarchicalElement deserializedObj = CreateObjectForCloneCore();
            try {
                XtraSerializingHelper.LoadLayoutFromStream((InnerHierarchicalControlBase)deserializedObj, stream, ControlName);
            } catch(XmlException) {
                // Malformed XML is reported as a general Exception with a readable message, and
                // other exceptions propagate unchanged.
                throw new Exception($"The specified XML file can't be opened,\nbecause it is either not a supported file type,\nor because the file has been damaged.");
            }
            // Changing and Changed bracket the copy, so the host is told about the whole
            // assignment as one change.
            container.Changing();
            AssignCore(deserializedObj);
            container.Changed();
        }
        public void SetClientSize(Size size) {
            // Only stores the size, and nothing is redrawn or laid out again here.
            clientSize = size;
        }
        /// <summary>
        /// Only these settings are copied from the source; titles and legends are copied as
        /// well.
        /// </summary>
        protected override void AssignCore(HierarchicalElement obj) {
            // Base settings are copied first.
            base.AssignCore(obj);
            InnerHierarchicalControlBase source = obj as InnerHierarchicalControlBase;
            if(source != null) {
                // Border options are assigned into the existing readonly instance rather than
                // replaced.
                this.borderOptions.Assign(source.borderOptions);
                showToolTips = source.ShowToolTips;
                toolTipLeafPattern = source.ToolTipLeafPattern;
                // LeafTextPattern goes through its setter, so a different pattern raises a Data
                // and Appearance update. The other values are written straight to fields without
                // notification.
                LeafTextPattern = source.LeafTextPattern;
                this.backColor = source.backColor;
                this.padding = source.padding;
                this.Titles.Assign(source.Titles);
                this.Legends.Assign(source.Legends);
            }
        }
        public void UpdateDpiProvider(ITreeMapDpiProvider dpiProvider) {
            this.dpiProvider = dpiProvider ?? EmptyTreeMapDpiProvider.Instance;
            // Replaces the default text measurer with one scaled by the new provider. That
            // measurer is per-thread, so only the calling thread's default changes.
            Native.TextMeasurer.RecreateDefault(this.dpiProvider);
        }
    }
    /// <summary>
    /// A host that does nothing: change notifications and Invalidate are no-ops, and there is no
    /// events listener, exporter or service provider. Each GetStyleProvider call returns a new
    /// TreeMapItemStyleProvider.
    /// </summary>
    public class EmptyTreeMapContainer : ITreeMapContainer {
        public void Changed() {
        }
        public void Changing() {
        }
        public void Invalidate() {
        }
        public bool IsSkinActive {
            get { return false; }
        }
        public ITreeMapEventsListener EventsListener {
            get { return null; }
        }
        public bool DesignMode {
            get { return false; }
        }
        public Size ClientSize {
            get { return InnerHierarchicalControlBase.DefaultMapControlSize; }
        }
        public ComponentExporter CreateComponentExporter() {
            return null;
        }
        public IDefaultStyleProvider GetStyleProvider() {
            return new TreeMapItemStyleProvider();
        }
        public IServiceProvider ServiceProvider {
            get { return null; }
        }
    }
    public class ControlEventHandler : IControlEventHandler {
        InnerHierarchicalControlBase HierarchicalControl { get; }
        public ControlEventHandler(InnerHierarchicalControlBase control) {
            // A null control is rejected here, which prevents a later failure when the layout is
            // invalidated.
            Guard.ArgumentNotNull(control, "control");
            this.HierarchicalControl = control;
        }
        void IControlEventHandler.OnTitlesChanged(CollectionChangedEventArgs<Title> args) {
            // Any title change, whatever its arguments, invalidates the whole layout, and legend
            // changes below do the same.
            InvalidateLayout();
        }
        void IControlEventHandler.OnLegendsChanged(CollectionChangedEventArgs<LegendBase> e) {
            InvalidateLayout();
        }
        void InvalidateLayout() {
            HierarchicalControl.ViewController.InvalidateLayout();
        }
    }
}
