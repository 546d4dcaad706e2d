/*
 * Colors sunburst items from a palette, with VaryColorInGroup deciding whether items within one
 * group get distinct colors. State lives in a SunburstPaletteColorizerBehavior reached by casting
 * Behavior. The serialization checks, legend creation and Assign are all forwarded to that
 * behavior.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.TreeMap;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraTreeMap.Native;

namespace CYMENEX.XtraTreeMap {
    public class SunburstPaletteColorizer : SunburstPaletteColorizerBase {
        /// <summary>
        /// The cast holds because CreateColorizerBehavior below returns a
        /// SunburstPaletteColorizerBehavior, which is used here as a PaletteColorizerBehavior.
        /// </summary>
        PaletteColorizerBehavior PaletteColorizerBehavior { get { return (PaletteColorizerBehavior)Behavior; } }
        [Description("Gets or sets the value that specifies whether to color each item in the same group.")]
        [XtraSerializableProperty]
        public bool VaryColorInGroup { get { return PaletteColorizerBehavior.VaryColorInGroup; } set { PaletteColorizerBehavior.VaryColorInGroup = value; } }

        bool ShouldSerializeVaryColorInGroup() {
            return PaletteColorizerBehavior.ShouldSerializeVaryColorInGroup();
        }
        void ResetVaryColorInGroup() {
            PaletteColorizerBehavior.ResetVaryColorInGroup();
        }
        protected override ColorizerBehavior CreateColorizerBehavior() {
            return new SunburstPaletteColorizerBehavior(this);
        }
        /// <summary>
        /// The behavior decides whether the whole colorizer is written out.
        /// </summary>
        protected internal override bool ShouldSerialize() {
            return PaletteColorizerBehavior.ShouldSerialize();
        }

        protected override SunburstElement CreateObjectForClone() {
            return new SunburstPaletteColorizer();
        }
        /// <summary>
        /// Unlike the gradient colorizer, this passes Color.Empty in place of a gradient color, and
        /// VaryColorInGroup as the vary-color flag.
        /// </summary>
        protected override List<ILegendItem> CreateLegendItems(IEnumerable<ILegendSourceItem> sourceItems) {
            return TreeMapPaletteColorizer.CreatePaletteColorizerLegendItems(PaletteColorizerBehavior, VaryColorInGroup, sourceItems, Color.Empty);
        }
        /// <summary>
        /// The base copies the palette state, and then the vary-color setting is copied from a
        /// source of the same type.
        /// </summary>
        public override void Assign(SunburstElement obj) {
            base.Assign(obj);
            SunburstPaletteColorizer source = obj as SunburstPaletteColorizer;
            if(source != null)
                PaletteColorizerBehavior.Assign(source.PaletteColorizerBehavior);
        }
    }
}
