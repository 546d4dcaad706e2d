/*
 * Holds a skin element's colors (two back colors, a fore color, two solid image center colors and
 * an empty space color), font boldness and size, and two gradient modes. Colors are resolved
 * through the owning Skin when read through the Get methods. Each Get method passes the raw value
 * to GetColor, which returns it unchanged when it is empty or there is no owner. Otherwise
 * GetColor maps system colors through the skin's GetSystemColor, and other colors through
 * ConvertColorByBaseColor while AllowColorConversion is true. Assign copies only the value fields;
 * the owner comes from SetOwner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
namespace CYMENEX.Skins {
    public class SkinColor: ICloneable {
        /// <summary>
        /// Evaluates to 45 where IntPtr.Size is 8 and to 41 where it is 4.
        /// </summary>
        internal static readonly int MemSize = 37 + IntPtr.Size;
        Color backColor;
        Color backColor2;
        Color foreColor;
        Color solidImageCenterColor;
        Color solidImageCenterColor2;
        Color emptySpaceColor;
        bool fontBold;
        float fontSize;
        System.Drawing.Drawing2D.LinearGradientMode gradientMode;
        System.Drawing.Drawing2D.LinearGradientMode solidImageCenterGradientMode;
        Skin owner;
        bool allowColorConversion = true;
        public SkinColor() {
            // Both gradient modes start at Horizontal, the value their DefaultValue attributes
            // declare, so a fresh instance doesn't serialize them.
            this.solidImageCenterGradientMode = this.gradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            CYMENEX.Skins.Info.SkinCounters.SkinColorCounter++;
        }
        /// <summary>
        /// Explicit implementation, reachable only through an ICloneable reference; the shallow
        /// copy keeps the same owner and GetCommonSkinFunc delegate.
        /// </summary>
        object ICloneable.Clone() {
            CYMENEX.Skins.Info.SkinCounters.SkinColorCloneCounter++;
            return base.MemberwiseClone();
        }
        [
        EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false)
        ]
        public void Assign(SkinColor source) {
            // Copies only value fields; this instance's owner, AllowColorConversion and
            // GetCommonSkinFunc stay as they were.
            this.backColor = source.backColor;
            this.backColor2 = source.backColor2;
            this.foreColor = source.foreColor;
            this.solidImageCenterColor = source.solidImageCenterColor;
            this.solidImageCenterColor2 = source.solidImageCenterColor2;
            this.emptySpaceColor = source.emptySpaceColor;
            this.fontBold = source.fontBold;
            this.fontSize = source.fontSize;
            this.gradientMode = source.gradientMode;
            this.solidImageCenterGradientMode = source.solidImageCenterGradientMode;
        }
        [Browsable(false)]
        public Skin Owner { get { return owner; } }
        protected internal void SetOwner(Skin owner, string skinElementName) {
            this.owner = owner;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color GetEmptySpaceColor() { return GetColor(EmptySpaceColor); }
        public Color GetBackColor() { return GetColor(BackColor); }
        public Color GetBackColor2() { return GetColor(BackColor2); }
        public Color GetForeColor() { return GetColor(ForeColor); }
        public Color GetSolidImageCenterColor() { return GetColor(SolidImageCenterColor); }
        public Color GetSolidImageCenterColor2() { return GetColor(SolidImageCenterColor2); }
        protected Color GetColor(Color clr) {
            // Empty stays empty and, without an owner, the raw color is returned. System colors go
            // to GetSystemColor regardless of AllowColorConversion, which gates only the
            // base-color conversion of other colors.
            if(clr == Color.Empty) return clr;
            if(Owner != null) {
                // Unlike SkinBorder, the shared skin from GetCommonSkinFunc is used only when the
                // owner has no mask color; an owner with one resolves through itself.
                Skin skin = (GetCommonSkinFunc != null && !Owner.HasMaskColor) ? GetCommonSkinFunc() : Owner;
                if(clr.IsSystemColor)
                    return skin.GetSystemColor(clr);
                else if(AllowColorConversion)
                    return skin.ConvertColorByBaseColor(clr);
            }
            return clr;
        }
        protected internal bool AllowColorConversion {
            get { return allowColorConversion; }
            set { allowColorConversion = value; }
        }
        /// <summary>
        /// These defaults match what the constructor leaves in place (false, 0 and Horizontal), so
        /// the designer omits untouched values.
        /// </summary>
        [ DefaultValue(false)]
        public bool FontBold { get { return fontBold; } set { fontBold = value; } }
        [ DefaultValue(0.0f)]
        public float FontSize { get { return fontSize; } set { fontSize = value; } }
        [ DefaultValue(System.Drawing.Drawing2D.LinearGradientMode.Horizontal)]
        public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get { return gradientMode; } set { gradientMode = value; } }
        [ DefaultValue(System.Drawing.Drawing2D.LinearGradientMode.Horizontal)]
        public System.Drawing.Drawing2D.LinearGradientMode SolidImageCenterGradientMode { get { return solidImageCenterGradientMode; } set { solidImageCenterGradientMode = value; } }
        /// <summary>
        /// Designer serialization hooks: each color property is written only when it holds a
        /// non-empty value.
        /// </summary>
        bool ShouldSerializeBackColor() { return BackColor != Color.Empty; }
        public Color BackColor { get { return backColor; } set { backColor = value; } }
        bool ShouldSerializeBackColor2() { return BackColor2 != Color.Empty; }
        public Color BackColor2 { get { return backColor2; } set { backColor2 = value; } }
        [ Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color EmptySpaceColor {
            get { return emptySpaceColor; }
            set { emptySpaceColor = value; }
        }
        /// <summary>
        /// EmptySpaceColor is never serialized and is hidden from editors, yet Assign still copies
        /// it and IsEmpty still checks it.
        /// </summary>
        bool ShouldSerializeEmptySpaceColor() { return false; }
        bool ShouldSerializeForeColor() { return ForeColor != Color.Empty; }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEmpty {
            // Gradient modes are not checked, so an instance that differs from a new one only in
            // GradientMode still counts as empty.
            get { return BackColor.IsEmpty && ForeColor.IsEmpty && BackColor2.IsEmpty && SolidImageCenterColor.IsEmpty && SolidImageCenterColor2.IsEmpty && EmptySpaceColor.IsEmpty && FontSize == 0.0f && !FontBold; }
        }
        bool ShouldSerializeSolidImageCenterColor() { return SolidImageCenterColor != Color.Empty; }
        public Color SolidImageCenterColor { get { return solidImageCenterColor; } set { solidImageCenterColor = value; } }
        bool ShouldSerializeSolidImageCenterColor2() { return SolidImageCenterColor2 != Color.Empty; }
        public Color SolidImageCenterColor2 { get { return solidImageCenterColor2; } set { solidImageCenterColor2 = value; } }
        /// <summary>
        /// Settable only inside the assembly; when non-null, GetColor may resolve through the skin
        /// it returns instead of Owner.
        /// </summary>
        public Func<Skin> GetCommonSkinFunc { get; internal set; }
    }
}
