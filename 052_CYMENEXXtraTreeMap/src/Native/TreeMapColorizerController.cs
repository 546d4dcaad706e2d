/*
 * Holds the tree map's current colorizer, which starts as the controller's own palette colorizer,
 * and turns its changes into appearance updates. Replacing the colorizer moves the
 * ColorizerChanged handler and takes ownership of TreeMapColorizerBase instances. ColorizeItems
 * sends the tree through the shared behaviour together with the colorizer's ValueProvider, and
 * that behaviour calls back through IColorizerController.GetItemColor. When colouring is not
 * possible, the items' colours are reset instead.
 */
namespace CYMENEX.XtraTreeMap.Native {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using CYMENEX.TreeMap;

    public class TreeMapColorizerController : TreeMapElement, IColorizerController {
        readonly ColorizerControllerBehavior behavior;
        readonly TreeMapPaletteColorizer defaultColorizer;
        ITreeMapColorizer colorizer;
        TreeMapColorizerBase colorizerBase;

        ILegendItemProvider IColorizerController.LegendItemsProvider { get {  return Colorizer as ILegendItemProvider; } }

        public ITreeMapColorizer Colorizer {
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
        public TreeMapColorizerController(HierarchicalElement innerControl, ColorizerControllerBehavior behavior)
            : base(innerControl) {
            defaultColorizer = new TreeMapPaletteColorizer();
            this.behavior = behavior;
            SetColorizer(defaultColorizer);
        }

        Color IColorizerController.GetItemColor(IColorizerElement item, int groupLevel, int maxGroupLevel, int groupIndex, int index, int itemCount, double minValue, double maxValue) {
            // Group elements get Color.Empty when the colorizer is a TreeMapColorizerBase.
            if(CanColorizeItem(item))
                return colorizer.GetItemColor((ITreeMapItem)item.Item, new TreeMapItemGroupInfo(groupLevel, groupIndex, index, minValue, maxValue));
            return Color.Empty;
        }

        bool CanColorizeItem(IColorizerElement item) {
            // Groups are coloured only when the colorizer is not a TreeMapColorizerBase.
            return !item.IsGroup || colorizerBase == null;
        }
        /// <summary>
        /// Does not detach the previous colorizer, because the Colorizer setter does that first;
        /// colorizerBase is updated only when the new value is not null.
        /// </summary>
        void SetColorizer(ITreeMapColorizer value) {
            colorizer = value;
            if(colorizer != null) {
                colorizerBase = colorizer as TreeMapColorizerBase;
                if(colorizerBase != null)
                    ElementHelper.ChangeOwner(this, colorizerBase);
                colorizer.ColorizerChanged += OnColorizerChanged;
            }
        }
        void OnColorizerChanged(object sender, ColorizerChangedEventArgs e) {
            ProcessChanged(UpdateType.Appearance);
        }
        protected override TreeMapElement CreateObjectForClone() {
            throw new NotSupportedException();
        }
        public void UpdateColorizer(Palette paletteFromSkin) {
            if(colorizerBase != null)
                colorizerBase.UpdateDefaults(paletteFromSkin);
        }

        public void ColorizeItems(IEnumerable<IColorizerElement> items, int maxGroupLevel) {
            if(items != null && colorizer != null && (colorizerBase == null || colorizerBase.CanColorizeItems))
                behavior.ColorizeItems(this, items, maxGroupLevel, 0, 0, colorizerBase?.ValueProvider);
            else
                behavior.ResetItemsColorizerColor(items);
        }
        public bool ShouldSerializeColorizer() {
            // True when a colorizer other than the default is set, or when the default colorizer
            // has been given a palette.
            return colorizer != defaultColorizer || defaultColorizer.Palette != null;
        }
        public void ResetColorizer() {
            // Assigned through the property, so the ColorizerChanged handler is moved and an
            // appearance update is raised.
            Colorizer = defaultColorizer;
        }


    }
}
