/*
 * Holds the sunburst's current colorizer, which starts as the controller's own palette colorizer,
 * and turns colorizer changes into appearance updates. Replacing the colorizer moves the
 * ColorizerChanged handler and, for SunburstColorizerBase instances, takes ownership of the new
 * colorizer. ColorizeItems hands the tree to the shared behaviour, which calls back through
 * IColorizerController.GetItemColor for each element. When colouring is not possible, it resets
 * the items' colours instead.
 */
namespace CYMENEX.XtraTreeMap.Native {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using CYMENEX.TreeMap;

    public class SunburstColorizerController : SunburstElement, IColorizerController {
        readonly ColorizerControllerBehavior behavior;
        readonly SunburstPaletteColorizer defaultColorizer;
        ISunburstColorizer colorizer;
        SunburstColorizerBase colorizerBase;

        /// <summary>
        /// Null when the current colorizer does not provide legend items.
        /// </summary>
        ILegendItemProvider IColorizerController.LegendItemsProvider { get { return Colorizer as ILegendItemProvider; } }
        public ISunburstColorizer Colorizer {
            get { return colorizer; }
            set {
                if(colorizer != value) {
                    if(colorizer != null)
                        colorizer.ColorizerChanged -= OnColorizerChanged;
                    SetColorizer(value);
                    ProcessChanged(UpdateType.Appearance);
                }
            }
        }
        public SunburstColorizerController(HierarchicalElement innerControl, ColorizerControllerBehavior behavior)
            : base(innerControl) {
            defaultColorizer = new SunburstPaletteColorizer();
            this.behavior = behavior;
            SetColorizer(defaultColorizer);
        }

        Color IColorizerController.GetItemColor(IColorizerElement item, int groupLevel, int maxGroupLevel, int groupIndex, int index, int itemCount, double minValue, double maxValue) {
            // Every element, group or not, is sent to the colorizer with its level, index, item
            // count and value range; the element's Item is cast to ISunburstItem.
            return colorizer.GetItemColor((ISunburstItem)item.Item, new SunburstItemGroupInfo(groupLevel, maxGroupLevel, groupIndex, index, itemCount, minValue, maxValue));
        }
        /// <summary>
        /// Does not detach the previous colorizer, because the Colorizer setter does that first;
        /// colorizerBase is updated only when the new value is not null.
        /// </summary>
        void SetColorizer(ISunburstColorizer value) {
            colorizer = value;
            if(colorizer != null) {
                colorizerBase = colorizer as SunburstColorizerBase;
                if(colorizerBase != null)
                    ElementHelper.ChangeOwner(this, colorizerBase);
                colorizer.ColorizerChanged += OnColorizerChanged;
            }
        }
        void OnColorizerChanged(object sender, ColorizerChangedEventArgs e) {
            ProcessChanged(UpdateType.Appearance);
        }
        protected override SunburstElement CreateObjectForClone() {
            // Cloning this controller is not supported.
            throw new NotSupportedException();
        }
        public void UpdateColorizer(Palette paletteFromSkin) {
            if(colorizerBase != null)
                colorizerBase.UpdateDefaults(paletteFromSkin);
        }

        public void ColorizeItems(IEnumerable<IColorizerElement> items, int maxGroupLevel) {
            // Colouring starts at level 0 with group index 0, and no value provider is passed.
            if(items != null && colorizer != null && (colorizerBase == null || colorizerBase.CanColorizeItems))
                behavior.ColorizeItems(this, items, maxGroupLevel, 0, 0, null);
            else
                behavior.ResetItemsColorizerColor(items);
        }
        public bool ShouldSerializeColorizer() {
            // A colorizer that is not a HierarchicalElement, null included, is always serialized.
            return colorizer is HierarchicalElement ? ((HierarchicalElement)colorizer).ShouldSerialize() : true;
        }
        public void ResetColorizer() {
            // The property is used, so the handler is moved and an update is raised.
            Colorizer = defaultColorizer;
        }
    }
}
