using System.ComponentModel;
using System.Drawing;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraTreeMap.Native;

namespace CYMENEX.XtraTreeMap {
    /// <summary>
    /// Contains appearance settings that apply to a sunburst item.
    /// </summary>
    public class SunburstItemStyle : HierarchicalItemStyle {
        /// <summary>
        /// Starts at the default leaf glow colour set in the constructor, so
        /// ShouldSerializeTextGlowColor is false until it is changed.
        /// </summary>
        Color textGlowColor;

        /// <summary>
        ///     Gets or sets the glow color of the sunburst item’s text.
        /// </summary>
        /// <value>The color of the text glow (with alpha).</value>
        [Category("Appearance"), Description("Gets or sets the glow color of the sunburst item’s text.")]
        [XtraSerializableProperty()]
        public Color TextGlowColor {
            get { return textGlowColor; }
            set {
                // Setting the same colour again returns early and raises no StyleChanged
                // notification.
                if(textGlowColor == value)
                    return;
                textGlowColor = value;
                StyleChanged();
            }
        }
        bool ShouldSerializeTextGlowColor() {
            return TextGlowColor != TreeMapItemStyleProvider.DefaultLeafTextGlowColor;
        }
        void ResetTextGlowColor() {
            TextGlowColor = TreeMapItemStyleProvider.DefaultLeafTextGlowColor;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SunburstItemStyle"/> class.
        /// </summary>
        public SunburstItemStyle()
            : base(TreeMapItemStyleProvider.DefaultLeafFill, TreeMapItemStyleProvider.DefaultLeafTextColor, TreeMapItemStyleProvider.DefaultLeafFont, TreeMapItemStyleProvider.DefaultItemBorderColor) {
            textGlowColor = TreeMapItemStyleProvider.DefaultLeafTextGlowColor;
        }
        /// <summary>
        /// Merges the provided style with the current style.
        /// </summary>
        /// <param name="style">A <see cref="TreeMapElementStyleBase"/> object to merge with.</param>
        protected override void Merge(TreeMapElementStyleBase style) {
            // Merging with a style of any other type, or with null, leaves this style unchanged.
            SunburstItemStyle elementStyle = style as SunburstItemStyle;
            if(elementStyle == null)
                return;
            // Only values that differ from the leaf defaults are copied, so a default value in the
            // merged style never overwrites a value already set here.
            if(elementStyle.Fill != TreeMapItemStyleProvider.DefaultLeafFill)
                this.Fill = elementStyle.Fill;
            if(elementStyle.TextColor != TreeMapItemStyleProvider.DefaultLeafTextColor)
                this.TextColor = elementStyle.TextColor;
            if(elementStyle.TextGlowColor != TreeMapItemStyleProvider.DefaultLeafTextGlowColor)
                this.TextGlowColor = elementStyle.TextGlowColor;
            if(!elementStyle.fontController.IsDefaultFont)
                this.fontController.Assign(elementStyle.fontController);
            if(elementStyle.BorderColor != TreeMapItemStyleProvider.DefaultItemBorderColor)
                this.BorderColor = elementStyle.BorderColor;
        }
        /// <summary>
        /// True when any own property or any base property differs from its default; the whole
        /// style is written only in that case.
        /// </summary>
        internal override bool ShouldSerialize() {
            return ShouldSerializeFill() || ShouldSerializeDXFont() || ShouldSerializeTextColor() || ShouldSerializeTextGlowColor() || base.ShouldSerialize();
        }
        /// <summary>
        /// The glow colour is copied before the base settings, and only the properties known to the
        /// base class are copied after it.
        /// </summary>
        public void Assign(TreeMapItemLeafStyle style) {
            this.TextGlowColor = style.TextGlowColor;
            base.Assign(style);
        }
    }
}
