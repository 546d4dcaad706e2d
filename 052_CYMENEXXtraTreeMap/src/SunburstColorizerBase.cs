/*
 * Base for sunburst colorizers that forwards color computation, change events, default-palette
 * updates and the serialized type name to a behavior object. Each subclass creates that behavior.
 * The constructor calls the abstract CreateColorizerBehavior, so a subclass override runs before
 * the subclass constructor body. Property changes raised by the behavior through
 * ISupportPropertyChanged are routed back into this element's changing and changed handling.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.TreeMap;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraTreeMap.Native;

namespace CYMENEX.XtraTreeMap {
    public abstract class SunburstColorizerBase : SunburstElement, ISunburstColorizer, ISupportingPropertyChangedColorizer, ISupportPropertyChanged, ILegendItemProvider {
        protected abstract ColorizerBehavior CreateColorizerBehavior();
        /// <summary>
        /// Handlers are stored on the behavior itself, not on this element.
        /// </summary>
        public event ColorizerChangedEventHandler ColorizerChanged { add { Behavior.ColorizerChanged += value; } remove { Behavior.ColorizerChanged -= value; } }
        protected ColorizerBehavior Behavior { get; }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NonTestableProperty, XtraSerializableProperty]
        public string TypeNameSerializable { get { return Behavior.TypeNameSerializable; } }
        public SunburstColorizerBase() {
            Behavior = CreateColorizerBehavior();
        }
        void ISupportPropertyChanged.PropertyChanged(UpdateType updateType) {
            ApplyPropertyChanged();
        }
        void ISupportPropertyChanged.PropertyChanging() {
            ApplyPropertyChanging();
        }
        /// <summary>
        /// Requires the colorizer to be attached, with an owner whose own owner is an
        /// InnerHierarchicalControlBase. The cast throws otherwise.
        /// </summary>
        Palette ISupportingPropertyChangedColorizer.DefaultPalette { get { return ((InnerHierarchicalControlBase)Owner.Owner).DefaultPalette; } }

        List<ILegendItem> ILegendItemProvider.CreateLegendItems(IEnumerable<ILegendSourceItem> sourceItems) {
            return CreateLegendItems(sourceItems);
        }
        Color ISunburstColorizer.GetItemColor(ISunburstItem item, SunburstItemGroupInfo group) {
            return GetItemColor(item, group);
        }
        protected virtual Color GetItemColor(ISunburstItem item, SunburstItemGroupInfo group) {
            return Behavior.GetItemColor(item, group);
        }
        protected internal bool CanColorizeItems { get { return Behavior.CanColorizeItems; } }
        protected internal void UpdateDefaults(Palette paletteFromSkin) {
            Behavior.UpdateDefaults(paletteFromSkin);
        }
        /// <summary>
        /// Returns null by default, meaning no legend items; the palette colorizers override it.
        /// </summary>
        protected virtual List<ILegendItem> CreateLegendItems(IEnumerable<ILegendSourceItem> sourceItems) {
            return null;
        }
    }
}
