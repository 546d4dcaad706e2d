/*
 * Adds a palette and a legend text pattern to sunburst colorizers, both stored in a
 * PaletteColorizerBehaviorBase that the derived class's behavior must extend. Serialization
 * questions go to the behavior. The Palette property uses the behavior's XtraShouldSerialize,
 * while other property names fall back to the base rules. The colorizer as a whole is written when
 * the behavior's ShouldSerialize says so.
 */
using System.ComponentModel;
using CYMENEX.TreeMap;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.XtraTreeMap.Native;

namespace CYMENEX.XtraTreeMap {
    public abstract class SunburstPaletteColorizerBase : SunburstColorizerBase {
        /// <summary>
        /// The cast throws if a derived class creates a behavior that does not derive from
        /// PaletteColorizerBehaviorBase.
        /// </summary>
        protected PaletteColorizerBehaviorBase PaletteColorizerBehaviorBase { get { return (PaletteColorizerBehaviorBase)Behavior; } }
        [Description("Gets or sets the palette the colorizer uses to paint items.")]
        [Editor("CYMENEX.XtraTreeMap.Design.ColorizerPaletteTypeEditor,CYMENEX.XtraTreeMap.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [XtraSerializableProperty]
        public Palette Palette { 
            get { return PaletteColorizerBehaviorBase.Palette; }
            set { PaletteColorizerBehaviorBase.Palette = value; }
        }
        [Description("Gets or sets the format pattern that is applied to a sunburst legend item’s text.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [XtraSerializableProperty]
        public string LegendItemPattern {
            get { return PaletteColorizerBehaviorBase.LegendItemPattern; }
            set { PaletteColorizerBehaviorBase.LegendItemPattern = value; }
        }
        void ResetPalette() { PaletteColorizerBehaviorBase.ResetPalette(); }
        bool ShouldSerializePalette() { return PaletteColorizerBehaviorBase.ShouldSerializePalette(); }
        void ResetLegendItemPattern() { PaletteColorizerBehaviorBase.ResetPalette(); }
        bool ShouldSerializeLegendItemPattern() { return PaletteColorizerBehaviorBase.ShouldSerializePalette(); }
        /// <summary>
        /// The serializer calls this per property name. Only an exact match on "Palette" is
        /// special-cased, and every other name uses the base rule.
        /// </summary>
        protected override bool XtraShouldSerialize(string propertyName) {
            if(propertyName == "Palette") return PaletteColorizerBehaviorBase.XtraShouldSerialize();
            return base.XtraShouldSerialize(propertyName);
        }
        protected internal override bool ShouldSerialize() {
            return PaletteColorizerBehaviorBase.ShouldSerialize();
        }
        /// <summary>
        /// The element base copies first, and then palette settings are copied from any palette
        /// colorizer. Derived Assign overrides that call base therefore get palette state before
        /// copying their own.
        /// </summary>
        public override void Assign(SunburstElement obj) {
            base.Assign(obj);
            SunburstPaletteColorizerBase source = obj as SunburstPaletteColorizerBase;
            if(source != null)
                PaletteColorizerBehaviorBase.Assign(source.PaletteColorizerBehaviorBase);
        }
    }
}
