/*
 * Colors sunburst items by blending palette colors with a gradient color, with intensity set by
 * Min for the lowest level and Max for the top level. Every setting is stored in a
 * RootGroupGradientColorizerBehavior that CreateColorizerBehavior builds. The properties reach
 * that behavior by casting Behavior. Mode chooses how the gradient is spread. When Mode is
 * ByItemIndex, the legend is built as for a palette that varies colors within a group.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.TreeMap;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraTreeMap.Native;

namespace CYMENEX.XtraTreeMap {
    public class SunburstGradientColorizer : SunburstPaletteColorizerBase {
        /// <summary>
        /// One constant serves as both the Max passed to the behavior and the attribute default, so
        /// the two agree.
        /// </summary>
        const double defaultMax = 1;
        /// <summary>
        /// The cast holds because the override below returns this type.
        /// </summary>
        RootGroupGradientColorizerBehavior GradientColorizerBehavior { get { return (RootGroupGradientColorizerBehavior)Behavior; } }

        [Description("The color intensity of the sunburst lowest level items.")]
        [XtraSerializableProperty]
        [DefaultValue(0.5)]
        public double Min { get { return GradientColorizerBehavior.Min; } set { GradientColorizerBehavior.Min = value; } }
        [Description("Gets or sets the mode that defines how to distribute a gradient across items.")]
        [XtraSerializableProperty]
        [DefaultValue(GradientColorizerMode.ByGroupLevel)]
        public GradientColorizerMode Mode { get { return GradientColorizerBehavior.Mode; } set { GradientColorizerBehavior.Mode = value; } }
        [Description("The color intensity of the sunburst top level items.")]
        [XtraSerializableProperty]
        [DefaultValue(defaultMax)]
        public double Max { get { return GradientColorizerBehavior.Max; } set { GradientColorizerBehavior.Max = value; } }
        [Description("Gets or sets the color that should be blended with the sunburst item color.")]
        [XtraSerializableProperty]
        public Color GradientColor { get { return GradientColorizerBehavior.GradientColor; } set { GradientColorizerBehavior.GradientColor = value; } }
        bool ShouldSerializeGradientColor() {
            return GradientColorizerBehavior.ShouldSerializeGradientColor();
        }
        void ResetGradientColor() {
            GradientColorizerBehavior.ResetGradientColor();
        }
        public SunburstGradientColorizer() {
        }
        protected override ColorizerBehavior CreateColorizerBehavior() {
            return new RootGroupGradientColorizerBehavior(this, defaultMax);
        }
        protected override SunburstElement CreateObjectForClone() {
            return new SunburstGradientColorizer();
        }
        /// <summary>
        /// Replaces the palette base's check, so this colorizer is written out even when all its
        /// settings are at their defaults.
        /// </summary>
        protected internal override bool ShouldSerialize() {
            return true;
        }

        /// <summary>
        /// The legend reuses the treemap palette helper. The vary-color flag is true exactly when
        /// Mode is ByItemIndex, and the gradient color is passed along.
        /// </summary>
        protected override List<ILegendItem> CreateLegendItems(IEnumerable<ILegendSourceItem> sourceItems) {
            return TreeMapPaletteColorizer.CreatePaletteColorizerLegendItems(GradientColorizerBehavior, Mode == GradientColorizerMode.ByItemIndex, sourceItems, GradientColor);
        }
        /// <summary>
        /// The base copies the palette state, and then the gradient settings are copied from a
        /// source of the same type.
        /// </summary>
        public override void Assign(SunburstElement obj) {
            base.Assign(obj);
            SunburstGradientColorizer source = obj as SunburstGradientColorizer;
            if(source != null)
                GradientColorizerBehavior.Assign(source.GradientColorizerBehavior);
        }
    }
}
