/*
 * Defines colorizer behaviours that pick a Color for each hierarchical item from its group's
 * statistics, a palette, a two-colour gradient or numeric range stops. Settings change in a fixed
 * order: nothing happens if the value is unchanged; otherwise Colorizer.PropertyChanging is called
 * on the owning colorizer, the value is stored, and ColorizerChanged is raised so listeners can
 * redraw. Callers check CanColorizeItems and then call GetItemColor, which forwards to each
 * subclass's GetItemColorCore. Where a ValueProvider is set, most behaviours use its result in
 * place of item.Value. Palette-based behaviours fall back to the owning colorizer's DefaultPalette
 * when no palette is assigned.
 */
namespace CYMENEX.XtraTreeMap.Native {
    using System;
    using System.Xml.Serialization;
    using System.Drawing;
    using System.Collections.Generic;
    using System.Linq;
    using CYMENEX.TreeMap;
    using CYMENEX.TreeMap.Native;
    using CYMENEX.Utils;

    /// <summary>
    /// Base for the behaviours here; it holds the owning colorizer, which gets PropertyChanging
    /// before a setting changes, and an optional value provider that replaces item values.
    /// </summary>
    public abstract class ColorizerBehavior : LegendSupportColorizerBehavior {
        IColorizerValueProvider valueProvider;

        public abstract bool CanColorizeItems { get; }
        protected abstract Color GetItemColorCore(IHierarchicalItem item, IItemGroupInfo group);

        public event ColorizerChangedEventHandler ColorizerChanged;
        protected ISupportingPropertyChangedColorizer Colorizer { get; private set; }
        public IColorizerValueProvider ValueProvider {
            get { return valueProvider; }
            set {
                // Equality uses object.Equals, so assigning an equal provider neither notifies the
                // colorizer nor raises ColorizerChanged.
                if(object.Equals(valueProvider, value))
                    return;
                Colorizer.PropertyChanging();
                valueProvider = value;
                RaiseColorizerChanged();
            }
        }
        /// <summary>
        /// Reports the runtime type name of the owning colorizer, not of this behaviour.
        /// </summary>
        public string TypeNameSerializable { get { return Colorizer.GetType().Name; } }

        public ColorizerBehavior(ISupportingPropertyChangedColorizer colorizer)
            : base(WinLegendItemCreator.Instance) {
            Colorizer = colorizer;
        }
        protected void RaiseColorizerChanged() {
            if(ColorizerChanged != null)
                ColorizerChanged(this, new ColorizerChangedEventArgs());
        }
        /// <summary>
        /// Public entry point; each subclass supplies the colour through GetItemColorCore.
        /// </summary>
        public Color GetItemColor(IHierarchicalItem item, IItemGroupInfo group) {
            return GetItemColorCore(item, group);
        }
        /// <summary>
        /// Hook for applying a skin palette; it does nothing at this level.
        /// </summary>
        public virtual void UpdateDefaults(Palette paletteFromSkin) {
        }
    }

    /// <summary>
    /// Adds a palette and a legend text pattern to the base behaviour; ActualPalette is the
    /// assigned palette or, when that is null, the colorizer's DefaultPalette.
    /// </summary>
    public abstract class PaletteColorizerBehaviorBase : ColorizerBehavior {
        Palette palette;
        string legendItemPattern;

        public Palette ActualPalette { get { return palette ?? Colorizer.DefaultPalette; } }
        public override bool CanColorizeItems { get { return !ActualPalette.IsEmpty; } }
        public Palette Palette {
            get { return palette; }
            set {
                // The handler is moved from the old palette to the new one, so later edits inside
                // the assigned palette also raise ColorizerChanged; a null palette on either side
                // is skipped.
                if(palette != value) {
                    UnregisterPalette(palette);
                    Colorizer.PropertyChanging();
                    palette = value;
                    RegisterPalette(palette);
                    RaiseColorizerChanged();
                }
            }
        }
        public string LegendItemPattern {
            get { return legendItemPattern; }
            set {
                if(legendItemPattern != value) {
                    Colorizer.PropertyChanging();
                    legendItemPattern = value;
                    RaiseColorizerChanged();
                    // Runs after ColorizerChanged and passes the new pattern on to the legend
                    // support base.
                    UpdateLegendItemPattern(legendItemPattern);
                }
            }
        }
        
        public PaletteColorizerBehaviorBase(ISupportingPropertyChangedColorizer colorizer)
            : base(colorizer) {
        }

        void RegisterPalette(Palette palette) {
            if(palette != null)
                palette.CollectionChanged += OnPaletteChanged;
        }
        void UnregisterPalette(Palette palette) {
            if(palette != null)
                palette.CollectionChanged -= OnPaletteChanged;
        }
        void OnPaletteChanged(object sender, CollectionChangedEventArgs<Color> e) {
            RaiseColorizerChanged();
        }

        /// <summary>
        /// Copies only the Palette, through its setter, so handler registration and change
        /// notification happen as they would for a direct assignment.
        /// </summary>
        public virtual void Assign(PaletteColorizerBehaviorBase behavior) {
            this.Palette = behavior.Palette;
        }

        public bool ShouldSerializePalette() {
            // A null palette is never serialized; an assigned one defers to its own
            // ShouldSerialize.
            return palette != null && palette.ShouldSerialize();
        }
        public bool ShouldSerializeLegendItemPattern() {
            return !string.IsNullOrEmpty(legendItemPattern);
        }
        public virtual bool ShouldSerialize() {
            return ShouldSerializePalette() || ShouldSerializeLegendItemPattern();
        }
        public bool XtraShouldSerialize() {
            return ShouldSerialize();
        }
        public void ResetPalette() {
            this.Palette = null;
        }
        public void ResetLegendItemPattern() {
            // Writes the field directly, so unlike the setter it raises no notifications and does
            // not call UpdateLegendItemPattern.
            legendItemPattern = null;
        }
    }
    /// <summary>
    /// Behaviour built with a null colorizer; it always reports that it can colorize and always
    /// returns Color.Empty, and Instance is one shared object.
    /// </summary>
    public class DefaultColorizerBehavior : ColorizerBehavior {
        static readonly DefaultColorizerBehavior instance = new DefaultColorizerBehavior();

        public static DefaultColorizerBehavior Instance { get { return instance; } }

        public override bool CanColorizeItems { get { return true; } }

        public DefaultColorizerBehavior()
            : base(null) {
        }

        protected override Color GetItemColorCore(IHierarchicalItem item, IItemGroupInfo group) {
            return Color.Empty;
        }
    }

    /// <summary>
    /// Blends StartColor and EndColor by where an item's value lies inside its group's range;
    /// CanColorizeItems becomes true once either colour is set.
    /// </summary>
    public class GradientColorizerBehavior : ColorizerBehavior {
        Color startColor;
        Color endColor;

        public override bool CanColorizeItems { get { return !startColor.IsEmpty || !endColor.IsEmpty; } }
        public Color StartColor {
            get { return startColor; }
            set {
                if(startColor != value) {
                    Colorizer.PropertyChanging();
                    startColor = value;
                    RaiseColorizerChanged();
                }
            }
        }
        public Color EndColor {
            get { return endColor; }
            set {
                if(endColor != value) {
                    Colorizer.PropertyChanging();
                    endColor = value;
                    RaiseColorizerChanged();
                }
            }
        }

        protected override Color GetItemColorCore(IHierarchicalItem item, IItemGroupInfo group) {
            double maxGroupValue = group.MaxValue - group.MinValue;
            double value = ValueProvider != null ? ValueProvider.GetValue(item, group.ItemIndex) : item.Value;
            // Example: a group from 10 to 20 and a value of 12.5 give a ratio of (20 - 12.5) / 10
            // = 0.75; a value of 20 gives 0 and a value of 10 gives 1. Out-of-range values, NaN
            // values and negative spans skip this branch.
            if(maxGroupValue > 0 && value >= group.MinValue && value <= group.MaxValue) {
                double ratio = (group.MaxValue - value) / maxGroupValue;
                return ColorizerCalculator.MixColors(StartColor, EndColor, ratio);
            }
            // A zero span (MinValue equal to MaxValue) yields StartColor whatever the value; any
            // other miss yields Color.Empty.
            if(maxGroupValue == 0)
                return StartColor;
            return Color.Empty;
        }
        public GradientColorizerBehavior(ISupportingPropertyChangedColorizer colorizer) : base(colorizer) {
        }

        /// <summary>
        /// Copies the fields directly, so neither PropertyChanging nor ColorizerChanged is raised.
        /// </summary>
        public void Assign(GradientColorizerBehavior behavior) {
            this.startColor = behavior.startColor;
            this.endColor = behavior.endColor;
        }
        public bool ShouldSerializeStartColor() {
            return startColor != Color.Empty;
        }
        public bool ShouldSerializeEndColor() {
            return endColor != Color.Empty;
        }
        public void ResetStartColor() {
            StartColor = Color.Empty;
        }
        public void ResetEndColor() {
            EndColor = Color.Empty;
        }
    }

    /// <summary>
    /// Mixes GradientColor with the palette colour of the item's group; the mix ratio moves
    /// linearly from Max at the group's largest value down to Min at its smallest.
    /// </summary>
    public class GroupGradientColorizerBehavior : PaletteColorizerBehavior {
        /// <summary>
        /// Min starts at 0.5; Max comes from the constructor and is stored without clamping.
        /// </summary>
        double min = 0.5;
        double max;
        Color gradientColor = Color.Transparent;

        public double Min {
            get { return min; }
            set {
                if(min != value) {
                    Colorizer.PropertyChanging();
                    // The comparison above uses the raw value, but the stored value is clamped to
                    // the range 0 to 1.
                    min = CoerceMinMax(value);
                    RaiseColorizerChanged();
                }
            }
        }
        public double Max {
            get { return max; }
            set {
                if(max != value) {
                    Colorizer.PropertyChanging();
                    max = CoerceMinMax(value);
                    RaiseColorizerChanged();
                }
            }
        }
        public Color GradientColor {
            get { return gradientColor; }
            set {
                if(gradientColor != value) {
                    Colorizer.PropertyChanging();
                    gradientColor = value;
                    RaiseColorizerChanged();
                }
            }
        }
       
        public GroupGradientColorizerBehavior(ISupportingPropertyChangedColorizer colorizer, double max) : base(colorizer, false) {
            this.max = max;
        }
                
        /// <summary>
        /// Clamps to the range 0 to 1: 1.4 becomes 1.0, -0.2 becomes 0.0 and 0.3 stays as it is.
        /// </summary>
        double CoerceMinMax(double value) {
            double minInternalValue = 0.0;
            double maxInternalValue = 1.0;
            double doubleValue = value;
            if(doubleValue > maxInternalValue)
                return maxInternalValue;
            else if(doubleValue < minInternalValue)
                return minInternalValue;
            return value;
        }


        protected override Color GetItemColorCore(IHierarchicalItem item, IItemGroupInfo group) {
            // The palette colour always comes from GroupIndex, so the inherited VaryColorInGroup
            // setting is not consulted here.
            return CalcGradientColor(ValueProvider != null ? ValueProvider.GetValue(item, group.ItemIndex) : item.Value,
                group.MaxValue, group.MinValue, group.GroupIndex, Max, -1);
        }
        protected Color CalcGradientColor(double currentValue, double maxVal, double minVal, int index, double startRatio, int sign) {
            // GetItemColorCore passes startRatio = Max and sign = -1. With Min 0.5, Max 0.9, a
            // group from 10 to 20 and a value of 15, the ratio is 0.9 - 5 * (0.4 / 10) = 0.7; a
            // value of 20 gives 0.9 and 10 gives 0.5. When maxVal does not exceed minVal, the
            // ratio is Max.
            double ratio = maxVal > minVal ? startRatio + sign * (maxVal - currentValue) * ((Max - Min) / (maxVal - minVal)) : Max;
            return ColorizerCalculator.MixColors(GradientColor, ActualPalette.GetColor(index), ratio);
        }
        /// <summary>
        /// Copies the palette through the base first; min, max and the gradient colour are copied
        /// only when the source is of this type, and they are written to the fields without
        /// notifications.
        /// </summary>
        public override void Assign(PaletteColorizerBehaviorBase behaviorBase) {
            base.Assign(behaviorBase);
            GroupGradientColorizerBehavior behavior = behaviorBase as GroupGradientColorizerBehavior;
            if(behavior != null) {
                this.min = behavior.min;
                this.max = behavior.max;
                this.gradientColor = behavior.gradientColor;
            }
        }
        public bool ShouldSerializeGradientColor() {
            return gradientColor != Color.Transparent;
        }
        public void ResetGradientColor() {
            GradientColor = Color.Transparent;
        }
    }

    /// <summary>
    /// Picks a palette colour per item, either by its group or by its position within the group.
    /// defaultVaryColorInGroup is fixed at construction and is both the starting value and the
    /// reset value.
    /// </summary>
    public class PaletteColorizerBehavior : PaletteColorizerBehaviorBase {
        readonly bool defaultVaryColorInGroup;
        bool varyColorInGroup;

        public bool VaryColorInGroup {
            get { return varyColorInGroup; }
            set {
                if(varyColorInGroup != value) {
                    Colorizer.PropertyChanging();
                    varyColorInGroup = value;
                    RaiseColorizerChanged();
                }
            }
        }

        public PaletteColorizerBehavior(ISupportingPropertyChangedColorizer colorizer, bool defaultVaryColorInGroup) : base(colorizer) {
            this.defaultVaryColorInGroup = defaultVaryColorInGroup;
            this.varyColorInGroup = defaultVaryColorInGroup;
        }

        protected override Color GetItemColorCore(IHierarchicalItem item, IItemGroupInfo group) {
            // When VaryColorInGroup is true the palette index comes from the item's position;
            // otherwise it comes from the group.
            int index = VaryColorInGroup ? group.ItemIndex : group.GroupIndex;
            // With a ValueProvider, the index is handed to the provider and its result is cast to
            // int for the palette lookup, so 2.7 selects colour 2.
            return ValueProvider == null ? ActualPalette.GetColor(index) : ActualPalette.GetColor((int)ValueProvider.GetValue(item, index));
        }
        public bool ShouldSerializeVaryColorInGroup() {
            // Serialized only when the current setting differs from the constructor default.
            return varyColorInGroup != defaultVaryColorInGroup;
        }
        public void ResetVaryColorInGroup() {
            VaryColorInGroup = defaultVaryColorInGroup;
        }

        public override bool ShouldSerialize() {
            return ShouldSerializeVaryColorInGroup() || base.ShouldSerialize();
        }

        /// <summary>
        /// VaryColorInGroup is copied straight into the field, so the setter and its notifications
        /// are not used.
        /// </summary>
        public override void Assign(PaletteColorizerBehaviorBase behaviorBase) {
            base.Assign(behaviorBase);
            PaletteColorizerBehavior behavior = behaviorBase as PaletteColorizerBehavior;
            if(behavior != null) {
                varyColorInGroup = behavior.varyColorInGroup;
            }
        }
    }

    /// <summary>
    /// Colours items by the interval between sorted range stops that their value falls in, and
    /// builds one legend item per interval; the default pattern is "{V1} - {V2}".
    /// </summary>
    public class RangeColorizerBehavior : PaletteColorizerBehaviorBase {
        const string defaultLegendPattern = "{V1} - {V2}";
        /// <summary>
        /// Cached sorted copy of rangeStops, rebuilt lazily while shouldSortRangeStops is set.
        /// </summary>
        readonly List<double> sortedRangeStops = new List<double>();
        readonly DoubleCollection rangeStops;

        /// <summary>
        /// Set by stop-collection changes and by the serializable setter; cleared once the cache
        /// has been rebuilt.
        /// </summary>
        bool shouldSortRangeStops = true;
        Color groupColor;

        
        protected override string DefaultLegendPattern { get { return defaultLegendPattern; } }
        internal List<double> SortedRangeStops {
            get {
                CheckAndSortRangeStopsIfNessesary();
                return sortedRangeStops;
            }
        }
        public Color GroupColor {
            get { return groupColor; }
            set {
                if(groupColor != value) {
                    Colorizer.PropertyChanging();
                    groupColor = value;
                    RaiseColorizerChanged();
                }
            }
        }
        public DoubleCollection RangeStops { get { return rangeStops; } }
        public string RangeStopsSerializable {
            get { return rangeStops.ToString(); }
            set {
                // Parses the string into a temporary collection and replaces the stops with it;
                // the flag is set here as well, so the cache is rebuilt on the next read.
                var col = new DoubleCollection(value);
                rangeStops.Clear();
                rangeStops.AddRange(col);
                shouldSortRangeStops = true;
            }
        }



        public RangeColorizerBehavior(ISupportingPropertyChangedColorizer colorizer) : base(colorizer) {
            this.rangeStops = new DoubleCollection();
            // PropertyChanging is forwarded before each stop edit and ColorizerChanged after it,
            // as with the other settings.
            this.rangeStops.CollectionChanging += OnRangeStopChanging;
            this.rangeStops.CollectionChanged += OnRangeStopsChanged;
        }
        void OnRangeStopChanging(object sender, CollectionChangingEventArgs<double> e) {
            Colorizer.PropertyChanging();
        }
        void OnRangeStopsChanged(object sender, CollectionChangedEventArgs<double> e) {
            shouldSortRangeStops = true;
            RaiseColorizerChanged();
        }
        void CheckAndSortRangeStopsIfNessesary() {
            if(shouldSortRangeStops) {
                sortedRangeStops.Clear();
                // Distinct runs first so that at most one NaN is left, because double equality
                // treats NaN as equal to itself; the single Remove then drops it. For example, the
                // stops 10, 0, NaN, 10, 5 become 0, 5, 10.
                sortedRangeStops.AddRange(rangeStops.Distinct());
                sortedRangeStops.Remove(double.NaN);
                sortedRangeStops.Sort();
                shouldSortRangeStops = false;
            }
        }

        protected override Color GetItemColorCore(IHierarchicalItem item, IItemGroupInfo group) {
            // Colour lookup uses the same sorted stops as the legend.
            DoubleCollection stops = new DoubleCollection();
            // Copies the cached list into a new collection on each call, so the cache itself is
            // never handed out.
            stops.AddRange(SortedRangeStops);
            return ColorizerCalculator.GetItemColor(ValueProvider != null ? ValueProvider.GetValue(item, group.ItemIndex) : item.Value, stops, ActualPalette);
        }
        protected override PatternDataProvider CreateDataProvider(PatternConstants patternConstant) {
            return new ValueRangeLegendItemDataProvider(patternConstant);
        }
        /// <summary>
        /// Overload for range behaviours: the palette is copied through base.Assign, the group
        /// colour is written to its field, and the stops are replaced.
        /// </summary>
        public void Assign(RangeColorizerBehavior behavior) {
            base.Assign(behavior);
            this.groupColor = behavior.groupColor;
            this.rangeStops.Clear();
            this.rangeStops.AddRange(behavior.rangeStops);
        }
        public List<ILegendItem> CreateLegendItems() {
            Palette palette = ActualPalette;
            List<ILegendItem> legends = new List<ILegendItem>();
            List<double> sortedRangeStores = this.SortedRangeStops;
            int count = sortedRangeStores.Count;
            // N distinct stops make N - 1 intervals: the stops 0, 5, 10 give two items, whose text
            // comes from GetText with (0, 5) and (5, 10). With one stop legendCount is 0 and an
            // empty list is returned; with no stops it is -1 and the loop does not run.
            int legendCount = count - 1;
            if(palette.Count == 0 || legendCount == 0)
                return legends;
            for(int index = 0; index < legendCount; index++) {
                double v1 = sortedRangeStores[index];
                double v2 = sortedRangeStores[index + 1];
                string text = GetText(new double[] { v1, v2 });
                // The colour is chosen by the interval's position out of legendCount, not by its
                // values.
                Color color = ColorizerCalculator.GetColorByIndex(index, legendCount, ActualPalette);
                legends.Add(new LegendItem() { Text = text, Colors = new Color[] { color } });
            }
            return legends;
        }
        public bool ShouldSerializeGroupColor() {
            return groupColor != Color.Transparent;
        }
        public void ResetGroupColor() {
            GroupColor = Color.Transparent;
        }
        public bool ShouldSerializeRangeStops() {
            // Serialized only when at least one stop exists.
            return rangeStops.Count > 0;
        }
        public void ResetRangeStops() {
            rangeStops.Clear();
        }
    }
}
