/*
 * Holds the appearance of a treemap leaf: padding, horizontal and vertical label alignment, text
 * glow colour, a fill style and border visibility, on top of the fill, text colour, font and
 * border colour kept by the base class. The setters compare with the stored value and call
 * StyleChanged only on a real change; BorderVisible is the exception and never raises it.
 * FillStyle also subscribes to the assigned fill style's PropertyChanged, so edits inside it raise
 * StyleChanged as well. The ShouldSerialize methods compare against TreeMapItemStyleProvider
 * defaults, Merge copies mostly non-default values from another style, and Assign copies
 * everything.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraTreeMap.Native;

namespace CYMENEX.XtraTreeMap {
    /// <summary>
    /// Provides appearance settings that apply to an item or a leaf of the tree map.
    /// </summary>
    public class TreeMapItemLeafStyle : HierarchicalItemStyle {
        #region DefaultValues
        const bool DefaultBorderVisible = true;
        #endregion
        /// <summary>
        /// The field initializer runs before any constructor body, so every instance starts with a
        /// visible border.
        /// </summary>
        private bool borderVisible = DefaultBorderVisible;
        private StringAlignment labelAlignment;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(DefaultBorderVisible)]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [NonTestableProperty()]
        public bool BorderVisible {
            // The setter stores the value without a comparison and without calling StyleChanged,
            // so changing only this property does not notify listeners; Assign still copies it.
            get { return borderVisible; }
            set {
                borderVisible = value;
            }
        }
        /// <summary>
        /// Set by the internal constructor, so a derived style can begin with its own default
        /// padding.
        /// </summary>
        TreeMapPadding padding;
        /// <summary>
        /// Starts as the shared provider default. Because the field initializer bypasses the
        /// FillStyle setter, no PropertyChanged handler is attached to this initial instance.
        /// </summary>
        FillStyleBase fillStyle = TreeMapItemStyleProvider.DefaultFillStyle;
        Color textGlowColor;
        /// <summary>
        /// Neither constructor sets this field or labelAlignment, so both start as
        /// StringAlignment.Near, the enum's zero value, which is what their ShouldSerialize methods
        /// treat as the default.
        /// </summary>
        StringAlignment labelVerticalAlignment;
        /// <summary>
        ///     Gets or sets the treemap leaf padding.
        /// </summary>
        /// <value>A <see cref="TreeMapPadding"/> class instance.</value>
        [Category("Appearance"), Description("Gets or sets the treemap leaf padding.")]
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public TreeMapPadding Padding {
            get { return padding; }
            set {
                // Returning early on an equal value keeps redundant StyleChanged notifications
                // from being raised.
                if(padding == value) return;
                padding = value;
                StyleChanged();
            }
        }
        /// <summary>
        ///     Gets or sets the alignment for treemap item labels.
        /// </summary>
        /// <value>
        ///     <para>A <see cref="StringAlignment"/> enumeration value.</para>
        /// </value>
        [Category("Appearance"), Description("Gets or sets the alignment for treemap item labels.")]
        [XtraSerializableProperty()]
        public StringAlignment LabelAlignment {
            get { return labelAlignment; }
            set {
                if(labelAlignment == value) return;
                labelAlignment = value;
                StyleChanged();
            }
        }
        bool ShouldSerializeLabelAlignment() {
            return labelAlignment != StringAlignment.Near;
        }
        void ResetLabelAlignment() {
            // Writes the field directly rather than through the property, so a reset raises no
            // StyleChanged.
            labelAlignment = StringAlignment.Near;
        }
        /// <summary>
        ///     Gets or sets the glow color of a text for tree map leaf items.
        /// </summary>
        /// <value>The color of the text glow (with alpha).</value>
        [Category("Appearance"), Description("Gets or sets the glow color of a text for tree map leaf items.")]
        [XtraSerializableProperty()]
        public Color TextGlowColor {
            get { return textGlowColor; }
            set {
                if(textGlowColor == value) return;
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
        /// Gets or sets a value which specifies the vertical alignment of a label within a leaf.
        /// </summary>
        /// <value>A <see cref="StringAlignment"/> value.</value>
        [Category("Appearance"), Description("Gets or sets the treemap leaf label’s vertical alignment.")]
        [XtraSerializableProperty()]
        public StringAlignment LabelVerticalAlignment {
            get { return labelVerticalAlignment; }
            set {
                if(labelVerticalAlignment == value) return;
                labelVerticalAlignment = value;
                StyleChanged();
            }
        }
        /// <summary>
        /// Unlike the other ShouldSerialize and Reset helpers here, these two are protected, so
        /// derived styles can call them.
        /// </summary>
        protected bool ShouldSerializeLabelVerticalAlignment() {
            return labelVerticalAlignment != StringAlignment.Near;
        }
        protected void ResetLabelVerticalAlignment() {
            labelVerticalAlignment = StringAlignment.Near;
        }
        /// <summary>
        /// Gets or sets the fill style for treemap leaves.
        /// </summary>
        /// <value>A <see cref="FillStyleBase"/> class or its descendant.</value>
        [Category("Appearance"), Description("Gets or sets the fill style for treemap leaves.")]
        [Editor("CYMENEX.XtraTreeMap.Design.FillStylePickerEditor,CYMENEX.XtraTreeMap.Design, Culture=neutral", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, true)]
        public FillStyleBase FillStyle {
            get { return fillStyle; }
            set {
                // Assigning the same instance again does nothing, so the handler is never attached
                // twice to one fill style.
                if(fillStyle == value) return;
                // The handler is detached from the old fill style before it is replaced, so edits
                // to a style that is no longer in use stop raising StyleChanged on this object;
                // null is allowed on either side.
                if(fillStyle != null)
                    fillStyle.PropertyChanged -= OnFillStylePropertyChanged;
                fillStyle = value;
                if(fillStyle != null)
                    fillStyle.PropertyChanged += OnFillStylePropertyChanged;
                StyleChanged();
            }
        }
        /// <summary>
        /// Forwards any property change inside the current fill style as a change of this whole
        /// style.
        /// </summary>
        void OnFillStylePropertyChanged(object sender, PropertyChangedEventArgs e) {
            StyleChanged();
        }
        private bool ShouldSerializeFillStyle() {
            return fillStyle != TreeMapItemStyleProvider.DefaultFillStyle;
        }
        private void ResetFillStyle() {
            fillStyle = TreeMapItemStyleProvider.DefaultFillStyle;
        }
        /// <summary>
        /// Derived styles pass their own defaults through this constructor; the group style, for
        /// example, passes the root-group fill, the group font and the group padding.
        /// </summary>
        internal TreeMapItemLeafStyle(Color defaultFill, Color defaultTextColor, DXFont defaultFont, Color defaultItemBorderColor,
            TreeMapPadding defaultPadding, Color defaultTextGlowColor)
            : base(defaultFill, defaultTextColor, defaultFont, defaultItemBorderColor) {
            this.padding = defaultPadding;
            this.textGlowColor = defaultTextGlowColor;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TreeMapItemLeafStyle"/> class.
        /// </summary>
        public TreeMapItemLeafStyle()
            : this(TreeMapItemStyleProvider.DefaultLeafFill, TreeMapItemStyleProvider.DefaultLeafTextColor, TreeMapItemStyleProvider.DefaultLeafFont,
            TreeMapItemStyleProvider.DefaultItemBorderColor, TreeMapItemStyleProvider.DefaultLeafPadding, TreeMapItemStyleProvider.DefaultLeafTextGlowColor) {
        }
        /// <summary>
        /// Virtual because the default padding depends on the style kind; the group style compares
        /// against DefaultGroupPadding instead.
        /// </summary>
        protected virtual bool ShouldSerializePadding() {
            return Padding != TreeMapItemStyleProvider.DefaultLeafPadding;
        }
        protected virtual void ResetPadding() {
            Padding = TreeMapItemStyleProvider.DefaultLeafPadding;
        }
        protected override bool ShouldSerializeFill() {
            return Fill != TreeMapItemStyleProvider.DefaultLeafFill;
        }
        protected override bool ShouldSerializeTextColor() {
            return TextColor != TreeMapItemStyleProvider.DefaultLeafTextColor;
        }
        protected override bool ShouldSerializeDXFont() {
            // The font controller decides whether the font differs from the one it was created
            // with.
            return fontController.ShouldSerialize();
        }
        protected override void ResetFill() {
            Fill = TreeMapItemStyleProvider.DefaultLeafFill;
        }
        protected override void ResetTextColor() {
            TextColor = TreeMapItemStyleProvider.DefaultLeafTextColor;
        }
        protected override void ResetDXFont() {
            fontController.Reset();
        }
        /// <summary>
        /// Merges the provided style with the current style.
        /// </summary>
        /// <param name="style">A <see cref="TreeMapElementStyleBase"/> object to merge with.</param>
        protected override void Merge(TreeMapElementStyleBase style) {
            // A style of another kind is ignored; a TreeMapItemGroupStyle still passes this cast
            // because it derives from this class.
            TreeMapItemLeafStyle elementStyle = style as TreeMapItemLeafStyle;
            if(elementStyle == null)
                return;
            // Only non-default source values overwrite this style. For example, if the source Fill
            // equals DefaultLeafFill, this.Fill keeps its current value, so merging can never
            // bring a value back to the default.
            if(elementStyle.Fill != TreeMapItemStyleProvider.DefaultLeafFill)
                this.Fill = elementStyle.Fill;
            if(elementStyle.TextColor != TreeMapItemStyleProvider.DefaultLeafTextColor)
                this.TextColor = elementStyle.TextColor;
            if(elementStyle.TextGlowColor != TreeMapItemStyleProvider.DefaultLeafTextGlowColor)
                this.TextGlowColor = elementStyle.TextGlowColor;
            if(!elementStyle.fontController.IsDefaultFont)
                this.fontController.Assign(elementStyle.fontController);
            if(elementStyle.Padding != TreeMapItemStyleProvider.DefaultLeafPadding)
                this.Padding = elementStyle.Padding;
            if(elementStyle.LabelAlignment != StringAlignment.Near)
                this.LabelAlignment = elementStyle.LabelAlignment;
            if(elementStyle.LabelVerticalAlignment != StringAlignment.Near)
                this.LabelVerticalAlignment = elementStyle.LabelVerticalAlignment;
            if(elementStyle.BorderColor != TreeMapItemStyleProvider.DefaultItemBorderColor)
                this.BorderColor = elementStyle.BorderColor;
            // These three values are copied unconditionally, whatever the source holds.
            this.FillStyle = elementStyle.FillStyle;
            this.ShowLabel = elementStyle.ShowLabel;
            this.BorderBrightnessCoeff = elementStyle.BorderBrightnessCoeff;
        }
        /// <summary>
        /// The short-circuit OR returns true as soon as any single property differs from its
        /// default, so the whole style is written if even one setting is customised.
        /// </summary>
        internal override bool ShouldSerialize() {
            return ShouldSerializeFill() || ShouldSerializeDXFont() || ShouldSerializeTextColor() || ShouldSerializeTextGlowColor() ||
                ShouldSerializePadding() || ShouldSerializeLabelVerticalAlignment() || ShouldSerializeLabelAlignment() || ShouldSerializeFillStyle() || base.ShouldSerialize();
        }
        /// <summary>
        /// Virtual factory, so code that holds only a leaf-style reference can create a matching
        /// instance; the group style overrides it to return a TreeMapItemGroupStyle.
        /// </summary>
        internal virtual TreeMapItemLeafStyle CreateInstance() {
            return new TreeMapItemLeafStyle();
        }
        /// <summary>
        /// Copies properties of the specified treemap leaf style to the current style.
        /// </summary>
        /// <param name="style">The <see cref="TreeMapItemLeafStyle"/> instance to copy settings from.</param>
        public virtual void Assign(TreeMapItemLeafStyle style) {
            // The base properties are copied first, then every leaf-specific property, each
            // through its setter, so any value that differs raises StyleChanged at its own step.
            base.Assign(style);
            this.LabelAlignment = style.LabelAlignment;
            this.Fill = style.Fill;
            this.TextColor = style.TextColor;
            this.Padding = style.Padding;
            this.LabelAlignment = style.LabelAlignment;
            this.BorderColor = style.BorderColor;
            this.TextGlowColor = style.TextGlowColor;
            this.LabelVerticalAlignment = style.LabelVerticalAlignment;
            // The fill style is shared by reference, not copied; after this assignment both styles
            // listen to the same FillStyleBase instance.
            this.FillStyle = style.FillStyle;
            this.BorderVisible = style.BorderVisible;
            // The font goes through the controller's Assign rather than a property setter.
            this.fontController.Assign(style.fontController);
        }
    }
}
