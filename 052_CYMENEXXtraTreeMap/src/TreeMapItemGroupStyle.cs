using System.ComponentModel;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.XtraTreeMap.Native;

namespace CYMENEX.XtraTreeMap {
    /// <summary>
    /// Provides appearance settings that apply to groups of the tree map.
    /// </summary>
    public class TreeMapItemGroupStyle : TreeMapItemLeafStyle {
        /// <summary>
        /// The header and subgroup defaults are set in the constructor; ShouldSerialize and Merge
        /// compare against these same provider defaults.
        /// </summary>
        TreeMapPadding headerPadding;
        TreeMapPadding subGroupHeaderPadding;
        Color subGroupTextColor;
        Color subGroupFill;
        Color subGroupBorderColor;

        /// <summary>
        ///     Gets or sets the padding of the tree map group’s header
        /// </summary>
        /// <value>A <see cref="TreeMapPadding"/> instance.</value>
        [Category("Appearance"), Description("Gets or sets the padding of the tree map group’s header")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public TreeMapPadding HeaderPadding {
            get { return headerPadding; }
            set {
                if(headerPadding == value) return;
                headerPadding = value;
                StyleChanged();
            }
        }
        bool ShouldSerializeHeaderPadding() {
            return headerPadding != TreeMapItemStyleProvider.DefaultHeaderPadding;
        }
        void ResetHeaderPadding() {
            HeaderPadding = TreeMapItemStyleProvider.DefaultHeaderPadding;
        }
        /// <summary>
        ///     Gets or sets the header padding of sub groups of the styled group.
        /// </summary>
        /// <value>A <see cref="TreeMapPadding"/> object that speicifies the padding of sub-group labels within the tree map.</value>
        [Category("Appearance"), Description("Gets or sets the header padding of sub groups of the styled group.")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public TreeMapPadding SubGroupHeaderPadding {
            get { return subGroupHeaderPadding; }
            set {
                if(subGroupHeaderPadding == value) return;
                subGroupHeaderPadding = value;
                StyleChanged();
            }
        }
        bool ShouldSerializeSubGroupHeaderPadding() {
            return subGroupHeaderPadding != TreeMapItemStyleProvider.DefaultHeaderPadding;
        }
        void ResetSubGroupHeaderPadding() {
            SubGroupHeaderPadding = TreeMapItemStyleProvider.DefaultHeaderPadding;
        }
        /// <summary>
        ///     Gets or sets the subgroup fill color.
        /// </summary>
        /// <value>A <see cref="Color"/> value that sets the fill of the nested group elements within the styled tree map.</value>
        [Category("Appearance"), Description("Gets or sets the subgroup fill color.")]
        [XtraSerializableProperty()]
        public Color SubGroupFill {
            get { return subGroupFill; }
            set {
                if(subGroupFill == value) return;
                subGroupFill = value;
                StyleChanged();
            }
        }
        bool ShouldSerializeSubGroupFill() {
            return SubGroupFill != TreeMapItemStyleProvider.DefaultSubGroupFill;
        }
        void ResetSubGroupFill() {
            SubGroupFill = TreeMapItemStyleProvider.DefaultSubGroupFill;
        }
        /// <summary>
        ///     Gets or sets the subgroup text color.
        /// </summary>
        /// <value>A <see cref="Color"/> value that sets the text color for the nested group elements within the styled tree map.</value>
        [Category("Appearance"), Description("Gets or sets the subgroup text color.")]
        [XtraSerializableProperty]
        public Color SubGroupTextColor {
            get { return subGroupTextColor; }
            set {
                if(subGroupTextColor == value) return;
                subGroupTextColor = value;
                StyleChanged();
            }
        }
        bool ShouldSerializeSubGroupTextColor() {
            return SubGroupTextColor != TreeMapItemStyleProvider.DefaultSubGroupTextColor;
        }
        void ResetSubGroupTextColor() {
            SubGroupTextColor = TreeMapItemStyleProvider.DefaultSubGroupTextColor;
        }
        readonly BackCompatibilityFontController subGroupFontController;
        /// <summary>
        ///     Gets or sets the header font of sub groups of the styled group.
        /// </summary>
        /// <value>A <see cref="Font"/> object that specifies the font of the nested group labels in the treemap.</value>
        [Description("Gets or sets the header font of sub groups of the styled group.")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public Font SubGroupFont {
            get { return subGroupFontController.Font; }
            set {
                subGroupFontController.Font = value;
            }
        }
        /// <summary>
        /// The legacy Font property is never saved; the same font is saved through DXSubGroupFont.
        /// </summary>
        private bool ShouldSerializeSubGroupFont() {
            return false;
        }
        private void ResetSubGroupFont() {
            subGroupFontController.Reset();
        }
        /// <summary>
        ///     <para>Gets or sets the header font of sub groups of the styled group.
        ///         </para>
        /// </summary>
        /// <value>A <see cref="DXFont"/> object that declares the font of subgroups within the styled treemap.</value>
        [Category("Appearance"), Description("")]
        [XtraSerializableProperty]
        public DXFont DXSubGroupFont {
            get { return subGroupFontController.DXFont; }
            set {
                subGroupFontController.DXFont = value;
            }
        }
        private bool ShouldSerializeDXSubGroupFont() {
            return subGroupFontController.ShouldSerialize();
        }
        private void ResetDXSubGroupFont() {
            subGroupFontController.Reset();
        }
        /// <summary>
        /// Gets or sets the border color of sub groups of the styled group.
        /// </summary>
        /// <value>A <see cref="Color"/> value.</value>
        [Category("Appearance"), Description("Gets or sets the border color of sub groups of the styled group.")]
        [XtraSerializableProperty()]
        public Color SubGroupBorderColor {
            get { return subGroupBorderColor; }
            set {
                if(subGroupBorderColor == value)
                    return;
                subGroupBorderColor = value;
                StyleChanged();
            }
        }
        bool ShouldSerializeSubGroupBorderColor() {
            return subGroupBorderColor != TreeMapItemStyleProvider.DefaultItemBorderColor;
        }
        void ResetSubGroupBorderColor() {
            SubGroupBorderColor = TreeMapItemStyleProvider.DefaultItemBorderColor;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TreeMapItemGroupStyle"/> class.
        /// </summary>
        public TreeMapItemGroupStyle()
            : base(TreeMapItemStyleProvider.DefaultRootGroupFill, TreeMapItemStyleProvider.DefaultRootGroupTextColor, TreeMapItemStyleProvider.DefaultGroupFont,
            TreeMapItemStyleProvider.DefaultItemBorderColor, TreeMapItemStyleProvider.DefaultGroupPadding, TreeMapItemStyleProvider.DefaultGroupTextGlowColor) {
            this.subGroupFill = TreeMapItemStyleProvider.DefaultSubGroupFill;
            this.subGroupTextColor = TreeMapItemStyleProvider.DefaultSubGroupTextColor;
            this.headerPadding = TreeMapItemStyleProvider.DefaultHeaderPadding;
            this.subGroupHeaderPadding = TreeMapItemStyleProvider.DefaultHeaderPadding;
            this.subGroupBorderColor = TreeMapItemStyleProvider.DefaultItemBorderColor;
            // The controller calls StyleChanged when the subgroup font changes, which is why the
            // font setters above have no change check of their own.
            this.subGroupFontController = new BackCompatibilityFontController(TreeMapItemStyleProvider.DefaultGroupFont, null, StyleChanged);
        }
        /// <summary>
        /// The overrides compare against and reset to the group defaults, to match what the
        /// constructor set.
        /// </summary>
        protected override bool ShouldSerializeFill() {
            return Fill != TreeMapItemStyleProvider.DefaultRootGroupFill;
        }
        protected override bool ShouldSerializeTextColor() {
            return TextColor != TreeMapItemStyleProvider.DefaultRootGroupTextColor;
        }
        protected override bool ShouldSerializeDXFont() {
            return fontController.ShouldSerialize();
        }
        protected override bool ShouldSerializePadding() {
            return Padding != TreeMapItemStyleProvider.DefaultGroupPadding;
        }
        protected override void ResetFill() {
            Fill = TreeMapItemStyleProvider.DefaultRootGroupFill;
        }
        protected override void ResetTextColor() {
            TextColor = TreeMapItemStyleProvider.DefaultRootGroupTextColor;
        }
        protected override void ResetDXFont() {
            fontController.Reset();
        }
        protected override void ResetPadding() {
            Padding = TreeMapItemStyleProvider.DefaultGroupPadding;
        }
        internal override bool ShouldSerialize() {
            return ShouldSerializeHeaderPadding() || ShouldSerializeSubGroupHeaderPadding() || ShouldSerializeFill() || ShouldSerializeDXFont() || ShouldSerializeTextColor() || ShouldSerializeSubGroupFill() || ShouldSerializeSubGroupTextColor() || ShouldSerializeDXSubGroupFont() || ShouldSerializePadding() || ShouldSerializeSubGroupBorderColor() || base.ShouldSerialize();
        }
        /// <summary>
        /// Merges the specified style with the current style.
        /// </summary>
        /// <param name="style">A <see cref="TreeMapElementStyleBase"/> instance  to merge with.</param>
        protected override void Merge(TreeMapElementStyleBase style) {
            // Only another group style is merged; a leaf style or null has no effect.
            TreeMapItemGroupStyle elementStyle = style as TreeMapItemGroupStyle;
            if(elementStyle == null) return;
            // As in the leaf style, a value equal to its group default counts as unset and is not
            // copied.
            if(elementStyle.HeaderPadding != TreeMapItemStyleProvider.DefaultHeaderPadding)
                this.HeaderPadding = elementStyle.HeaderPadding;
            if(elementStyle.SubGroupHeaderPadding != TreeMapItemStyleProvider.DefaultHeaderPadding)
                this.SubGroupHeaderPadding = elementStyle.SubGroupHeaderPadding;
            if(elementStyle.Fill != TreeMapItemStyleProvider.DefaultRootGroupFill)
                this.Fill = elementStyle.Fill;
            if(elementStyle.SubGroupFill != TreeMapItemStyleProvider.DefaultSubGroupFill)
                this.SubGroupFill = elementStyle.SubGroupFill;
            if(elementStyle.TextColor != TreeMapItemStyleProvider.DefaultRootGroupTextColor)
                this.TextColor = elementStyle.TextColor;
            if(elementStyle.SubGroupTextColor != TreeMapItemStyleProvider.DefaultSubGroupTextColor)
                this.SubGroupTextColor = elementStyle.SubGroupTextColor;
            if(!elementStyle.fontController.IsDefaultFont)
                this.fontController.Assign(elementStyle.fontController);
            if(!elementStyle.subGroupFontController.IsDefaultFont)
                this.subGroupFontController.Assign(elementStyle.subGroupFontController);
            if(elementStyle.Padding != TreeMapItemStyleProvider.DefaultGroupPadding)
                this.Padding = elementStyle.Padding;
            if(elementStyle.LabelAlignment != StringAlignment.Near)
                this.LabelAlignment = elementStyle.LabelAlignment;
            if(elementStyle.BorderColor != TreeMapItemStyleProvider.DefaultItemBorderColor)
                this.BorderColor = elementStyle.BorderColor;
            if(elementStyle.SubGroupBorderColor != TreeMapItemStyleProvider.DefaultItemBorderColor)
                this.SubGroupBorderColor = elementStyle.SubGroupBorderColor;
            // ShowLabel is always copied, even when it holds its default value.
            this.ShowLabel = elementStyle.ShowLabel;
        }
        internal override TreeMapItemLeafStyle CreateInstance() {
            return new TreeMapItemGroupStyle();
        }
        /// <summary>
        /// Copies properties of the specified style to the current style.
        /// </summary>
        /// <param name="style">The <see cref="TreeMapItemLeafStyle"/> instance to copy settings from.</param>
        public override void Assign(TreeMapItemLeafStyle style) {
            // The base copy runs first, so a leaf style passed here updates only the inherited
            // settings and leaves the subgroup settings unchanged.
            base.Assign(style);
            TreeMapItemGroupStyle groupStyle = style as TreeMapItemGroupStyle;
            if(groupStyle == null) return;
            this.SubGroupFill = groupStyle.SubGroupFill;
            this.SubGroupTextColor = groupStyle.SubGroupTextColor;
            this.HeaderPadding = groupStyle.HeaderPadding;
            this.SubGroupHeaderPadding = groupStyle.SubGroupHeaderPadding;
            // Sets the property, so a different subgroup border colour
            // raises StyleChanged at this step.
            this.SubGroupBorderColor = groupStyle.SubGroupBorderColor;
            this.subGroupFontController.Assign(groupStyle.subGroupFontController);
        }
        /// <summary>
        /// After the base class reads the stored values, any saved SubGroupFont entry is converted
        /// to the DXFont form.
        /// </summary>
        protected override void PartlyDeserialize(object rootObject, IXtraPropertyCollection properties) {
            base.PartlyDeserialize(rootObject, properties);
            SerializationUtils.ConvertFontToDXFont(properties, "SubGroupFont");
        }
    }
}
