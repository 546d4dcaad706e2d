/*
 * Sunburst control core. It holds the sunburst's settings (data adapter, colorizer, labels, item
 * style, start angle, sweep direction, hole radius, highlight mode). Through its Create overrides
 * it supplies the sunburst view and the data, hit-test, interaction and selection controllers to
 * the shared hierarchical base. The geometry setters do nothing for an unchanged value. Otherwise
 * they call ApplyPropertyChanging before storing the value and request a layout update after it.
 * Assignment and deserialization copy the data adapter and colorizer by creating an instance of
 * the source's runtime type and copying its state into it.
 */
namespace CYMENEX.XtraTreeMap.Native {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using CYMENEX.TreeMap.Native;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Serializing;
    using CYMENEX.Utils.Serializing.Helpers;
    
    [SerializationContextAttribute(typeof(TreeMapSerializationContext))]
    public class InnerSunburst : InnerHierarchicalControlBase, ISunburstAppearanceProvider, IAppearanceProvider, IMaxVisibleLevelProvider {
        const string controlName = "Sunburst";
        const int DefaultHoleRadiusPercent = 20;
        const string HoleRadiusPercentErrMsg = "The hole percentage should be greater than or equal to 0 and less than or equal to 100.";


        
        readonly SunburstColorizerController colorizerController;
        readonly SunburstCenterLabel centerLabel;
        readonly SunburstLabel label;
        readonly SunburstDefaultStyleProvider styleProvider;

        private readonly SunburstItemStyle style;
        private TreeMapPadding defaultPadding = new TreeMapPadding(2);
        /// <summary>
        /// Starting highlight mode; it is read when the interaction controller is created.
        /// </summary>
        private SunburstHighlightMode highlightMode = SunburstHighlightMode.PathFromRoot;
        private SunburstSweepDirection sweepDirection;
        private double startAngle;
        /// <summary>
        /// Kept within 0 to 100 by the HoleRadiusPercent setter.
        /// </summary>
        private int holeRadiusPercent = DefaultHoleRadiusPercent;

        protected override string ControlName => controlName;
        protected internal override IColorizerController ColorizerControllerCore => ColorizerController;
        /// <summary>
        /// This cast holds because CreateView returns a SunburstView.
        /// </summary>
        protected internal ISunBurstView View => (ISunBurstView)base.View;

        /// <summary>
        /// Null when the data adapter does not implement IGroupIndexProvider.
        /// </summary>
        public override IGroupIndexProvider GroupIndexProvider => DataAdapter as IGroupIndexProvider;
        public SunburstColorizerController ColorizerController => colorizerController;

      
        public SunburstDataController DataController => (SunburstDataController)base.DataController;
        [XtraSerializableProperty(XtraSerializationVisibility.Content, true)]
        public ISunburstDataAdapter DataAdapter {
            get => DataController.DataAdapter;
            set => DataController.DataAdapter = value;
        }

        /// <exclude/>
        [XtraSerializableProperty]
        public bool ShowCenterLabel {
            get => centerLabel.Visible;
            set => centerLabel.Visible = value;
        }
        [XtraSerializableProperty]
        public SunburstHighlightMode HighlightMode {
            get => highlightMode;
            // A change rebuilds the interaction controller, which reads highlightMode when it is
            // created; no layout update is requested.
            set {
                if (highlightMode == value) return;
                ApplyPropertyChanging();
                highlightMode = value;
                UpdateInteractionController();
            }
        }
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public ISunburstColorizer Colorizer {
            get => colorizerController.Colorizer;
            set => colorizerController.Colorizer = value;
        }
        [XtraSerializableProperty]
        public SunburstSweepDirection SweepDirection {
            get => sweepDirection;
            set {
                if (sweepDirection == value) return;
                ApplyPropertyChanging();
                sweepDirection = value;
                ProcessChanged(UpdateType.Layout);
            }
        }
        [XtraSerializableProperty]
        public double StartAngle {
            get => startAngle;
            set { 
                if (startAngle == value) return;
                ApplyPropertyChanging();
                startAngle = value;
                ProcessChanged(UpdateType.Layout);
            }
        }
        [XtraSerializableProperty]
        public int HoleRadiusPercent {
            get => holeRadiusPercent;
            set {
                // The unchanged check comes first, so assigning the current value never throws.
                // Valid values are 0 to 100 inclusive: 100 is accepted, while 101 throws
                // ArgumentException before any change notification.
                if (holeRadiusPercent == value) return;
                if (value < 0 || value > 100) throw new ArgumentException(HoleRadiusPercentErrMsg);
                ApplyPropertyChanging();
                holeRadiusPercent = value;
                ProcessChanged(UpdateType.Layout);
            }
        }
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public SunburstCenterLabel CenterLabel => centerLabel;
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public SunburstItemStyle ItemStyle => style;
        [XtraSerializableProperty]
        public override string LeafTextPattern {
            get => Label.TextPattern;
            set => Label.TextPattern = value;
        }
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public SunburstLabel Label => label;


        /// <exclude/>
        public InnerSunburst() : this(new EmptyTreeMapContainer()) { }
        public InnerSunburst(ITreeMapContainer container, bool isSpreadsheetContainer = false) : base(container, isSpreadsheetContainer) {
            centerLabel = new SunburstCenterLabel(this);
            label = new SunburstLabel(this);
            style = ElementHelper.CreateTreeMapElement<SunburstItemStyle>(this);
            colorizerController = new SunburstColorizerController(this, CreateColorizerControllerBehavior());
            styleProvider = new SunburstDefaultStyleProvider();
            // Sets the starting padding to TreeMapPadding(2) through the Padding property.
            Padding = defaultPadding;
        }


        ICenterLabelAppearanceProvider ISunburstAppearanceProvider.CenterLabel => centerLabel;
        ILabelAppearanceProvider ISunburstAppearanceProvider.Label => label;
        SunburstDefaultStyleProvider ISunburstAppearanceProvider.DefaultStyleProvider => styleProvider;
        
        /// <summary>
        /// A source with no adapter leaves the current one untouched. When the runtime types
        /// differ, a new instance of the source's type is created through its parameterless
        /// constructor and installed via the DataAdapter setter. Either way its state is then
        /// copied with Assign, which needs both adapters to derive from SunburstElement.
        /// </summary>
        void AssignDataAdapter(InnerSunburst sunburst) {
            if (sunburst.DataAdapter != null) {
                Type localType = DataAdapter == null ? null : DataAdapter.GetType();
                Type type = sunburst.DataAdapter.GetType();
                if (localType != type)
                    DataAdapter =(SunburstDataAdapterBase) Activator.CreateInstance(type);
                ((SunburstElement)DataAdapter).Assign(sunburst.DataAdapter as SunburstElement);
            }
        }
        /// <summary>
        /// Same type-match-then-Assign pattern as AssignDataAdapter, applied to the colorizer.
        /// </summary>
        void AssignColorizer(InnerSunburst sunburst) {
            if (sunburst.Colorizer != null) {
                Type localType = Colorizer == null ? null : Colorizer.GetType();
                Type type = sunburst.Colorizer.GetType();
                if (localType != type)
                    Colorizer = (ISunburstColorizer)Activator.CreateInstance(type);
                ((SunburstElement)Colorizer).Assign(sunburst.Colorizer as SunburstElement);
            }
        }

        /// <summary>
        /// Adds DataAdapter and Colorizer to the properties for which the base reports that a
        /// content value must be created. AfterDeserializeCore then passes the deserialized objects
        /// to their setters.
        /// </summary>
        protected override bool NeedToCreateContentPropertyValue(XtraItemEventArgs e) {
            return base.NeedToCreateContentPropertyValue(e) ||
              e.Item.Name == "DataAdapter" || e.Item.Name == "Colorizer";
        }

        protected override IHierarchicalView CreateView(IRenderer renderer) {
            return new SunburstView(renderer, this);
        }
        protected override DataController CreateDataController() {
            return new SunburstDataController(this);
        }
        protected override HitTestController CreateHitTestController() {
            return new SunburstHitTestController(this);

        }
        protected override InteractionController CreateInteractionController() {
            return new InteractionController(this, highlightMode);
        }
        protected override InsideRectangularBorder CreateBorderOptions() {
            return new InsideRectangularBorder(false, TreeMapItemStyleProvider.DefaultTreeMapBorderColor, this);
        }
        protected override SelectionController CreateSelectionController() {
            return new SunburstSelectionController(this);
        }
        protected override HierarchicalElement CreateObjectForCloneCore() {
            return new InnerSunburst();
        }
        public override bool ShouldSerializeColorizer() {
            return colorizerController.ShouldSerializeColorizer();
        }
        public override void ResetColorizer() {
            colorizerController.ResetColorizer();
        }
        protected override void AfterDeserializeCore(XtraItemEventArgs e) {
            // The as-casts give null for a value of another type, and that null then replaces the
            // current adapter or colorizer.
            if (e.Item.Name == "DataAdapter")
                DataAdapter = e.Item.Value as ISunburstDataAdapter;
            else if (e.Item.Name == "Colorizer")
                Colorizer = e.Item.Value as ISunburstColorizer;
        }
        protected override void AssignCore(HierarchicalElement obj) {
            base.AssignCore(obj);
            InnerSunburst sunburst = obj as InnerSunburst;
            if (sunburst != null) {
                // The adapter and colorizer go through their property setters. The angle,
                // direction, mode and hole fields below are written directly, so they skip
                // ApplyPropertyChanging and the layout updates their setters would request.
                AssignDataAdapter(sunburst);
                AssignColorizer(sunburst);
                // The interaction controller is rebuilt after highlightMode is set below, as in
                // the HighlightMode setter.
                this.startAngle = sunburst.startAngle;
                this.sweepDirection = sunburst.sweepDirection;
                this.highlightMode = sunburst.highlightMode;
                UpdateInteractionController();
                this.holeRadiusPercent = sunburst.holeRadiusPercent;
                // Selection mode goes through its property, and both labels copy themselves with
                // Assign.
                SelectionMode = sunburst.SelectionMode;
                label.Assign(sunburst.label);
                centerLabel.Assign(sunburst.centerLabel);
            }
        }
        public List<CYMENEX.TreeMap.ISunburstItem> GetItemPath(CYMENEX.TreeMap.ISunburstItem item) {
            // Builds the item's path from the adapter's top-level Items through TreeMapItemHelper.
            return TreeMapItemHelper.GetItemPath<CYMENEX.TreeMap.ISunburstItem>(item, DataAdapter.Items);
        }
        public SunburstHitInfo CalcHitInfo(Point hitPoint) {
            // Wraps the array from the sunburst hit-test controller. The array is empty, a single
            // element, or the chain from a top-level element down to the hit one.
            return new SunburstHitInfo(HitTestController.HitTest(hitPoint));
        }
        /// <summary>
        /// Follows the ShouldSerialize naming convention of System.ComponentModel and leaves the
        /// decision to the style itself.
        /// </summary>
        public bool ShouldSerializeItemStyle() {
            return ItemStyle.ShouldSerialize();
        }
    }
}
