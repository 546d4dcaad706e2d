/*
 * Holds the appearance settings of a sunburst's center label: text pattern, background and
 * foreground colors, font and visibility. Each setter ignores a value equal to the current one.
 * Otherwise it calls ApplyPropertyChanging before storing the value and ProcessChanged after, so
 * the owner is notified on both sides of the change. Font storage is handed to a controller that
 * exposes one value as both a GDI Font and a DXFont and runs the same two notifications. The
 * ShouldSerialize/Reset pairs let the serializer and designer skip values still at their defaults,
 * and Assign copies all state for cloning.
 */
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraTreeMap.Native;

namespace CYMENEX.XtraTreeMap {
    public class SunburstCenterLabel : SunburstElement, ICenterLabelAppearanceProvider {
        Color backgroundColor = TreeMapItemStyleProvider.DefaultRootGroupFill;
        Color foregroundColor = TreeMapItemStyleProvider.DefaultRootGroupTextColor;
        string textPattern;
        /// <summary>
        /// Owns the single font value behind both TextFont and DXTextFont. It receives the default
        /// font plus the changing and changed callbacks, so font edits notify the owner the same
        /// way the other setters do.
        /// </summary>
        readonly BackCompatibilityFontController fontController;
        bool visible = true;

        /// <summary>
        /// Internal, so labels are created by library code; CreateObjectForClone passes null as the
        /// owner.
        /// </summary>
        internal SunburstCenterLabel(HierarchicalElement owner)
            : base(owner) {
            fontController = new BackCompatibilityFontController(
                TreeMapItemStyleProvider.DefaultSunburstCenterLabelFont,
                ApplyPropertyChanging,
                () => ProcessChanged(UpdateType.Appearance)
            );
        }

        [Description("Gets or sets the pattern that formats the sunburst’s center label text.")]
        [Category(CategoryName.Appearance)]
        [XtraSerializableProperty]
        public string TextPattern {
            get { return textPattern; }
            set {
                if(textPattern == value) return;
                // ApplyPropertyChanging must run while the field still holds the old value, and
                // ProcessChanged only after the new value is stored, so listeners see state before
                // and after.
                ApplyPropertyChanging();
                textPattern = value;
                ProcessChanged(UpdateType.Appearance);
            }
        }
        /// <summary>
        /// A null or empty pattern is not written. Reset stores an empty string rather than null,
        /// and both count as the default here.
        /// </summary>
        bool ShouldSerializeTextPattern() { return !string.IsNullOrEmpty(textPattern); }
        void ResetTextPattern() { textPattern = string.Empty; }
        [Description("Gets or sets the center label’s foreground color.")]
        [Category(CategoryName.Appearance)]
        [XtraSerializableProperty]
        public Color BackgroundColor {
            get { return backgroundColor; }
            set {
                if(backgroundColor == value) return;
                ApplyPropertyChanging();
                backgroundColor = value;
                ProcessChanged(UpdateType.Appearance);
            }
        }
        /// <summary>
        /// Only a color different from the default root group fill is serialized. Reset restores
        /// that same default, which matches the field initializer.
        /// </summary>
        bool ShouldSerializeBackgroundColor() { return backgroundColor != TreeMapItemStyleProvider.DefaultRootGroupFill; }
        void ResetBackgroundColor() { backgroundColor = TreeMapItemStyleProvider.DefaultRootGroupFill; }
        [Description("Gets or sets the center label’s foreground color.")]
        [Category(CategoryName.Appearance)]
        [XtraSerializableProperty]
        public Color ForegroundColor {
            get { return foregroundColor; }
            set {
                if(foregroundColor == value) return;
                ApplyPropertyChanging();
                foregroundColor = value;
                ProcessChanged(UpdateType.Appearance);
            }
        }
        bool ShouldSerializeForegroundColor() { return foregroundColor != TreeMapItemStyleProvider.DefaultRootGroupTextColor; }
        void ResetForegroundColor() { foregroundColor = TreeMapItemStyleProvider.DefaultRootGroupTextColor; }
        [Description("Gets or sets the center label text’s font.")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public Font TextFont {
            get { return fontController.Font; }
            set { fontController.Font = value; }
        }
        /// <summary>
        /// The GDI font is never written. Its value is persisted through DXTextFont, which reads
        /// the same controller.
        /// </summary>
        bool ShouldSerializeTextFont() { return false; }
        void ResetTextFont() { fontController.Reset(); }
        [Description("")]
        [Category(CategoryName.Appearance)]
        [XtraSerializableProperty]
        public DXFont DXTextFont {
            get { return fontController.DXFont; }
            set { fontController.DXFont = value; }
        }
        /// <summary>
        /// The controller decides whether the font differs from its default and must be written.
        /// </summary>
        bool ShouldSerializeDXTextFont() { return fontController.ShouldSerialize(); }
        void ResetDXTextFont() { fontController.Reset(); }
        [Description("Specifies the sunburst center label visibility.")]
        [Category(CategoryName.Appearance)]
        [DefaultValue(true)]
        [XtraSerializableProperty]
        public bool Visible {
            get { return visible; }
            set {
                if(visible == value) return;
                ApplyPropertyChanging();
                visible = value;
                // Visibility reports a Layout update, while every other setter in this class
                // reports Appearance.
                ProcessChanged(UpdateType.Layout);
            }
        }
        /// <summary>
        /// The clone starts with no owner, and Assign then fills in its state.
        /// </summary>
        protected override SunburstElement CreateObjectForClone() {
            return new SunburstCenterLabel(null);
        }
        /// <summary>
        /// Fields are copied directly rather than through the setters, so no change notifications
        /// fire. A source of another type leaves this label with only what base.Assign copied.
        /// </summary>
        public override void Assign(SunburstElement obj) {
            base.Assign(obj);
            SunburstCenterLabel source = obj as SunburstCenterLabel;
            if(source == null) return;
            backgroundColor = source.backgroundColor;
            foregroundColor = source.foregroundColor;
            textPattern = source.textPattern;
            visible = source.visible;
            fontController.Assign(source.fontController);
        }
    }
}
