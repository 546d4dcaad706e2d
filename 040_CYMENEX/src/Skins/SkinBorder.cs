/*
 * Keeps four raw side colors and optional thin edges for a skin border, and resolves each color
 * through the owning Skin when read with GetLeft, GetRight, GetTop or GetBottom. GetColor sends
 * system colors to the skin's GetSystemColor, and sends other non-empty colors to
 * ConvertColorByBaseColor while AllowColorConversion is true. GetCommonSkinFunc, when set,
 * supplies that skin in place of Owner, which is attached afterwards with SetOwner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
namespace CYMENEX.Skins {
    public class SkinBorder: ICloneable {
        /// <summary>
        /// Evaluates to 32 where IntPtr.Size is 8 and to 24 where it is 4.
        /// </summary>
        internal static readonly int MemSize = 4 * 4 + 2 * IntPtr.Size;
        Color left;
        Color right;
        Color top;
        Color bottom;
        SkinPaddingEdges thin;
        Skin owner;
        bool allowColorConversion = true;
        public SkinBorder() {
            this.left = this.right = this.top = this.bottom = Color.Empty;
            CYMENEX.Skins.Info.SkinCounters.SkinBorderCounter++;
        }
        public virtual object Clone() {
            CYMENEX.Skins.Info.SkinCounters.SkinBorderCloneCounter++;
            // Shallow copy: the clone shares the same thin SkinPaddingEdges instance, owner and
            // GetCommonSkinFunc delegate, so changing the clone's Thin sides changes the
            // original's too.
            return this.MemberwiseClone();
        }
        public void Assign(SkinBorder source) {
            this.left = source.left;
            this.right = source.right;
            this.top = source.top;
            this.bottom = source.bottom;
            // Thin edges are copied into this border's own instance, created on demand by the Thin
            // getter, instead of sharing the source's. Owner, the conversion flag and
            // GetCommonSkinFunc are left unchanged.
            if(source.HasThin)
                this.Thin.Assign(source.Thin);
            else
                this.thin = null;
        }
        [Browsable(false)]
        public Skin Owner { get { return owner; } }
        protected internal void SetOwner(Skin owner) {
            this.owner = owner;
        }
        [Browsable(false)]
        public bool IsEmpty {
            get {
                // All.IsEmpty holds whenever the sides differ, so the per-side checks decide. Thin
                // is read only when it is present, so this check never creates one through the
                // Thin getter.
                return All.IsEmpty && Top.IsEmpty && Bottom.IsEmpty && Left.IsEmpty && Right.IsEmpty && (thin == null || (Thin.Left == 0 && Thin.Top == 0 && Thin.Right == 0 && Thin.Bottom == 0));
            }
        }
        public void SetBorderColor(Color color) {
            left = right = top = bottom = color;
        }
        public Color All {
            get {
                // Compares the raw colors but returns the resolved one: Left=Red with Top=Blue
                // gives Color.Empty, while four equal sides give GetLeft(), which the owner may
                // convert.
                if(Left != Right || Left != Top || Left != Bottom)
                    return Color.Empty;
                return GetLeft();
            }
            set {
                Left = Right = Top = Bottom = value;
            }
        }
        [Browsable(false)]
        public bool HasThin { get { return thin != null; } }
        public SkinPaddingEdges Thin {
            get {
                // Reading Thin creates an empty instance, so HasThin is true from then on; HasThin
                // tests for thin edges without allocating.
                if(thin == null) thin = new SkinPaddingEdges();
                return thin;
            }
            set {
                thin = value;
            }
        }
        public Color Left { get { return left; } set { left = value; } }
        public Color Right { get { return right; } set { right = value; } }
        public Color Top { get { return top; } set { top = value; } }
        public Color Bottom { get { return bottom; } set { bottom = value; } }
        public Color GetLeft() { return GetColor(Left); }
        public Color GetRight() { return GetColor(Right); }
        public Color GetTop() { return GetColor(Top); }
        public Color GetBottom() { return GetColor(Bottom); }
        protected Color GetColor(Color clr) {
            // Without an owner the raw color comes back unchanged, whatever AllowColorConversion
            // says. A system color is mapped by GetSystemColor even when conversion is off.
            if(clr == Color.Empty) return clr;
            if(Owner != null) {
                Skin skin = (GetCommonSkinFunc != null) ? GetCommonSkinFunc() : Owner;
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
        /// Designer serialization hooks: a side is written only when it holds a non-empty color.
        /// </summary>
        bool ShouldSerializeLeft() { return Left != Color.Empty; }
        bool ShouldSerializeRight() { return Right != Color.Empty; }
        bool ShouldSerializeTop() { return Top != Color.Empty; }
        bool ShouldSerializeBottom() { return Bottom != Color.Empty; }
        public bool SingleColor {
            get { return Top == Left && Top == Bottom && Left == Right; }
        }
        public Func<Skin> GetCommonSkinFunc { get; internal set; }
    }
}
