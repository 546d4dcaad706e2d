/*
 * Describes a font by name, size, style, unit and a collection of additional properties, and
 * computes its metrics lazily from a platform font. The first read of Height, Ascent, Descent,
 * LineSpacing or ActualName runs CreateMetrics. CreateMetrics asks DXDrawingEngine for a platform
 * font, snapshots its values into DXPlatformFontInfo, and disposes it. Implicit operators convert
 * to and from System.Drawing.Font through SystemDrawingConverter. Equality and hashing combine
 * name, size, style and unit with the GDI character set and vertical-font flag read from the
 * additional properties. The private constructors copy a prototype with a new size or style; only
 * the clone path reuses the prototype's metrics.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using CYMENEX.Drawing.Design;
using CYMENEX.Drawing.Internal;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Serializing;

namespace CYMENEX.Drawing {
    [Serializable]
    [TypeConverter(typeof(DXFontTypeConverter))]
    [Editor("CYMENEX.Drawing.Design.DXFontEditor,CYMENEX.Utils.UI, Culture=neutral", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral")]
    public class DXFont : IEquatable<DXFont> {
        /// <summary>
        /// Not serialized, so it is null after deserialization or construction, and
        /// PlatformFontInfo creates it on first access.
        /// </summary>
        [NonSerialized]
        Lazy<DXPlatformFontInfo> platformFontInfo;

        public static implicit operator System.Drawing.Font(DXFont font) {
            return SystemDrawingConverter.CreateFont(font, null);
        }
        public static implicit operator DXFont(System.Drawing.Font font) {
            return SystemDrawingConverter.CreateDXFont(font);
        }

        [DXLocalizedDescription(typeof(ResFinder), "CYMENEX.Drawing.DXFont.Name")]
        [DXDisplayName(typeof(ResFinder), "CYMENEX.Drawing.DXFont.Name")]
        [XtraSerializableProperty]
        [TypeConverter(typeof(DXFontTypeConverter.DXFontNameConverter))]
        public string Name { get; }

        [DXLocalizedDescription(typeof(ResFinder), "CYMENEX.Drawing.DXFont.Size")]
        [DXDisplayName(typeof(ResFinder), "CYMENEX.Drawing.DXFont.Size")]
        [XtraSerializableProperty]
        public float Size { get; }

        [DXLocalizedDescription(typeof(ResFinder), "CYMENEX.Drawing.DXFont.Unit")]
        [DXDisplayName(typeof(ResFinder), "CYMENEX.Drawing.DXFont.Unit")]
        [TypeConverter(typeof(DXFontTypeConverter.DXFontDXUnitConverter))]
        public DXGraphicsUnit Unit { get; }

        [Browsable(false)]
        public float SizeInPoints {
            // Sizes already in points pass through unchanged; any other unit is converted to
            // points.
            get { return Unit == DXGraphicsUnit.Point ? Size : DXGraphicsUnitConverter.Convert(Size, Unit, DXGraphicsUnit.Point); }
        }

        [DXLocalizedDescription(typeof(ResFinder), "CYMENEX.Drawing.DXFont.Bold")]
        [DXDisplayName(typeof(ResFinder), "CYMENEX.Drawing.DXFont.Bold")]
        [TypeConverter(typeof(BooleanTypeConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Bold { get { return (Style & DXFontStyle.Bold) != 0; } }

        [DXLocalizedDescription(typeof(ResFinder), "CYMENEX.Drawing.DXFont.Italic")]
        [DXDisplayName(typeof(ResFinder), "CYMENEX.Drawing.DXFont.Italic")]
        [TypeConverter(typeof(BooleanTypeConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Italic { get { return (Style & DXFontStyle.Italic) != 0; } }

        [DXLocalizedDescription(typeof(ResFinder), "CYMENEX.Drawing.DXFont.Strikeout")]
        [DXDisplayName(typeof(ResFinder), "CYMENEX.Drawing.DXFont.Strikeout")]
        [TypeConverter(typeof(BooleanTypeConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Strikeout { get { return (Style & DXFontStyle.Strikeout) != 0; } }

        [DXLocalizedDescription(typeof(ResFinder), "CYMENEX.Drawing.DXFont.Underline")]
        [DXDisplayName(typeof(ResFinder), "CYMENEX.Drawing.DXFont.Underline")]
        [TypeConverter(typeof(BooleanTypeConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Underline { get { return (Style & DXFontStyle.Underline) != 0; } }

        [Description("Returns style information applied to the font.")]
        [Browsable(false)]
        public DXFontStyle Style { get; }

        /// <summary>
        /// Field initializers do not run when binary deserialization restores the object, which is
        /// why AdditionalProperties recreates the collection when it finds null.
        /// </summary>
        [NonSerialized]
        DXFontAdditionalPropertyCollection additionalProperties = new DXFontAdditionalPropertyCollection();
        [DXHelpExclude(true)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public DXFontAdditionalPropertyCollection AdditionalProperties { get { return additionalProperties ?? (additionalProperties = new DXFontAdditionalPropertyCollection()); } }

        /// <summary>
        /// Creates only the Lazy wrapper here; the platform font is built when Value is first read.
        /// </summary>
        internal Lazy<DXPlatformFontInfo> PlatformFontInfo {
            get {
                return platformFontInfo ?? (platformFontInfo = new Lazy<DXPlatformFontInfo>(CreateMetrics));
            }
        }
        /// <summary>
        /// The designer serialization convention reads this method, and returning false keeps
        /// AdditionalProperties out of generated code.
        /// </summary>
        bool ShouldSerializeAdditionalProperties() {
            return false;
        }

        /// <summary>
        /// Rounds the fractional height up, so 13.2 becomes 14 and integer layouts never reserve
        /// less than the font needs.
        /// </summary>
        [Description("Obtains the font height.")]
        [Browsable(false)]
        public int Height { get { return (int)Math.Ceiling(HeightF); } }

        /// <summary>
        /// GetHeight treats this value as pixels, while CalculateHeight treats Ascent, Descent and
        /// LineSpacing as being in the font's Unit.
        /// </summary>
        float HeightF {
            get { return PlatformFontInfo.Value.Height; }
        }
        internal float Ascent {
            get { return PlatformFontInfo.Value.Ascent; }
        }
        internal float Descent {
            get { return PlatformFontInfo.Value.Descent; }
        }
        internal float LineSpacing {
            get { return PlatformFontInfo.Value.LineSpacing; }
        }
        internal string ActualName {
            get { return PlatformFontInfo.Value.Name; }
        }

        public DXFont(string name, float size)
            : this(name, size, DXFontStyle.Regular) {
        }
        public DXFont(string name, float size, DXFontStyle style)
            : this(name, size, style, DXGraphicsUnit.Point) {
        }
        public DXFont(string name, float size, DXFontStyle style, DXGraphicsUnit unit)
            : this(name, size, style, unit, null) {
        }
        /// <summary>
        /// A null array leaves the collection empty; otherwise its entries are added in order.
        /// </summary>
        public DXFont(string name, float size, DXFontStyle style, DXGraphicsUnit unit, DXFontAdditionalProperty[] additionalProperties) {
            this.Name = name;
            this.Size = size;
            this.Style = style;
            this.Unit = unit;
            if(additionalProperties != null)
                this.AdditionalProperties.AddRange(additionalProperties);
        }
        public DXFont(DXFont prototype, DXFontStyle newStyle)
            : this(prototype, prototype.Size, newStyle) {
        }
        internal DXFont(DXFont prototype, float newSize)
            : this(prototype, newSize, prototype.Style) {
        }
        /// <summary>
        /// Adds the prototype's additional properties into this font's own new collection.
        /// platformFontInfo is left null, so metrics are rebuilt for the new size or style.
        /// </summary>
        DXFont(DXFont prototype, float newSize, DXFontStyle newStyle) {
            Name = prototype.Name;
            Size = newSize;
            Style = newStyle;
            Unit = prototype.Unit;
            AdditionalProperties.AddRange(prototype.AdditionalProperties);
        }
        /// <summary>
        /// Used by Clone. It shares the prototype's Lazy object, so metrics are computed at most
        /// once for both fonts, by whichever reads them first.
        /// </summary>
        DXFont(DXFont other) {
            Name = other.Name;
            Size = other.Size;
            Style = other.Style;
            Unit = other.Unit;
            AdditionalProperties.AddRange(other.AdditionalProperties);
            platformFontInfo = other.platformFontInfo;
        }
        /// <summary>
        /// The using block disposes the platform font once its values are copied, so only the
        /// DXPlatformFontInfo snapshot outlives the call.
        /// </summary>
        DXPlatformFontInfo CreateMetrics() {
            using(IDXPlatformFont font = DXDrawingEngine.CreatePlatformFont(this))
                return new DXPlatformFontInfo(font);
        }
        /// <summary>
        /// Maps the unit to its DPI and delegates to the dpi overload.
        /// </summary>
        public float GetHeight(DXGraphicsUnit graphicsUnit) {
            return GetHeight(DXGraphicsDpi.UnitToDpi(graphicsUnit));
        }
        /// <summary>
        /// Rescales the pixel height from the pixel unit's DPI to the requested dpi.
        /// </summary>
        public float GetHeight(float dpi) {
            return DXGraphicsUnitConverter.Convert(HeightF, DXGraphicsDpi.UnitToDpi(DXGraphicsUnit.Pixel), dpi);
        }
        /// <summary>
        /// Computes lineCount lines as the line spacing between them plus one ascent and descent,
        /// then converts from the font unit's DPI to dpi. With LineSpacing 12, Ascent 9, Descent 3
        /// and lineCount 3: 12*2+9+3 = 36. A lineCount of 1 gives Ascent+Descent, and 0 subtracts
        /// one LineSpacing.
        /// </summary>
        internal float CalculateHeight(int lineCount, float dpi) {
            float fromDpi = DXGraphicsDpi.UnitToDpi(Unit);
            float heightInUnit = LineSpacing * (lineCount - 1) + Ascent + Descent;
            return DXGraphicsUnitConverter.Convert(heightInUnit, fromDpi, dpi);
        }
        public override string ToString() {
            return string.Format(CultureInfo.CurrentCulture, "[{0}: Name={1}, Size={2}, Units={3}]", GetType().Name, Name, Size, Unit);
        }
        /// <summary>
        /// From the additional properties, only the charset and vertical flag go into the hash, the
        /// same two values AdditionalPropertiesEquals compares, so equal fonts hash alike.
        /// </summary>
        public override int GetHashCode() {
            byte charSet = AdditionalProperties.GetGdiCharSet();
            bool verticalFont = AdditionalProperties.GetGdiVerticalFont();
            return HashCodeHelper.CalculateGeneric(Name, Size, (int)Style, (int)Unit, (int)charSet, verticalFont);
        }
        public override bool Equals(object obj) {
            return Equals(obj as DXFont);
        }
        /// <summary>
        /// Size is compared as an exact float and Unit directly, so 12 points and the same height
        /// in pixels are not equal.
        /// </summary>
        public bool Equals(DXFont other) {
            if(other == null)
                return false;
            return Name == other.Name && Size == other.Size && Style == other.Style && Unit == other.Unit && AdditionalPropertiesEquals(other);
        }
        /// <summary>
        /// Two empty collections match at once. Otherwise the counts must match, and then only the
        /// GDI charset and vertical-font values decide. Collections of equal count that agree on
        /// these two values compare equal regardless of their other entries.
        /// </summary>
        bool AdditionalPropertiesEquals(DXFont other) {
            if(AdditionalProperties.Count == 0 && other.AdditionalProperties.Count == 0)
                return true;
            if(AdditionalProperties.Count != other.AdditionalProperties.Count)
                return false;
            return AdditionalProperties.GetGdiCharSet() == other.AdditionalProperties.GetGdiCharSet() &&
                AdditionalProperties.GetGdiVerticalFont() == other.AdditionalProperties.GetGdiVerticalFont();
        }
        public DXFont Clone() {
            return new DXFont(this);
        }
    }
}
