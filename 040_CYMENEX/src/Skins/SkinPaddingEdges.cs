/*
 * Stores four integer edge widths for a skin element, flips them for right-to-left layout, and
 * uses them to shrink a rectangle to its client area or to grow a client area back to full bounds.
 * An all flag marks the case where the four sides share one non-zero value. Each setter that
 * changes a value recomputes the flag through OnChanged, while the constructors, Init and Scale
 * set it directly. While the flag is set, Left, Right and Bottom read top; while it is clear, All
 * reads 0. Designer support comes from the ExpandableObjectConverter, the ShouldSerialize and
 * Reset pairs, and the virtual DefaultPaddingValue.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
namespace CYMENEX.Skins {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SkinPaddingEdges: ICloneable {
        /// <summary>
        /// Evaluates to 17: four ints plus one bool.
        /// </summary>
        internal static readonly int MemSize = 4 * 4 + sizeof(bool);
        /// <summary>
        /// Subclasses can override the default side value; ToString, the ShouldSerialize methods
        /// and the Reset methods all compare against or write this value.
        /// </summary>
        protected virtual int DefaultPaddingValue { get { return 0; } }
		/// <summary>
		/// Lazily created and shared by every caller, and mutable, so a change made through it is
		/// seen wherever Empty is used.
		/// </summary>
		public static SkinPaddingEdges Empty { get { if(empty == null) empty = new SkinPaddingEdges(); return empty; } }
		static SkinPaddingEdges empty;
		int top;
		int right;
		int left;
		int bottom;
        /// <summary>
        /// True when the sides share one value: Left, Right and Bottom then read top, and Width and
        /// Height double it. A new default instance starts with the flag set and all sides zero.
        /// </summary>
        bool all = true;
		/// <summary>
		/// Leaves the flag clear even when the four sides are equal, so new SkinPaddingEdges(new
		/// Padding(3)) reads All as 0 and compares unequal to new SkinPaddingEdges(3) until a
		/// setter recomputes the flag.
		/// </summary>
		public SkinPaddingEdges(Padding padding) {
            top = padding.Top;
            left = padding.Left;
            bottom = padding.Bottom;
            right = padding.Right;
            all = false;
		}
		public SkinPaddingEdges() {
            CYMENEX.Skins.Info.SkinCounters.SkinPaddingEdgesCounter++;
            CYMENEX.Skins.Info.SkinCounters.SkinPaddingEdgesEmpty++;
        }
		public SkinPaddingEdges(int all) {
            CYMENEX.Skins.Info.SkinCounters.SkinPaddingEdgesEmpty++;
            // Init recomputes the flag, so new SkinPaddingEdges(4) has it set while new
            // SkinPaddingEdges(0) has it clear.
            Init(all, all, all, all);
            CYMENEX.Skins.Info.SkinCounters.SkinPaddingEdgesCounter++;
        }
		public SkinPaddingEdges(int left, int top, int right, int bottom) {
            CYMENEX.Skins.Info.SkinCounters.SkinPaddingEdgesEmpty++;
            Init(left, top, right, bottom);
            CYMENEX.Skins.Info.SkinCounters.SkinPaddingEdgesCounter++;
        }
		public SkinPaddingEdges GetRightToLeft(bool rightToLeft) {
            return GetRightToLeft(rightToLeft, FlipType.Default);
		}
        /// <summary>
        /// Without right-to-left the same instance comes back. RightToLeft may also return this
        /// when the swapped sides are equal, so changes to the result can reach the original.
        /// </summary>
        public SkinPaddingEdges GetRightToLeft(bool rightToLeft, FlipType rtlFlipType) {
            if(!rightToLeft)
                return this;
            return RightToLeft(rtlFlipType);
        }
        public SkinPaddingEdges RightToLeft() {
            return RightToLeft(FlipType.Default);
        }
		/// <summary>
		/// VerticalFlip swaps Top and Bottom; any other flip type swaps Left and Right. For
		/// example, Left=2, Top=1, Right=5, Bottom=0 becomes Left=5, Top=1, Right=2, Bottom=0,
		/// while equal sides need no new instance.
		/// </summary>
		public SkinPaddingEdges RightToLeft(FlipType rtlFlipType) {
		    if(rtlFlipType == FlipType.VerticalFlip) {
                if(Top != Bottom) {
						return new SkinPaddingEdges(Left, Bottom, Right, Top);
				}
		    } else {
					if(Left != Right) {
						return new SkinPaddingEdges(Right, Top, Left, Bottom);
					}
				}
						return this;
				}
			
		protected virtual void OnChanged() {
            // The flag is set only for four equal non-zero sides, so four zeros leave it clear and
            // All reads 0.
            all = top == left && top == right && top == bottom && top != 0;
            CYMENEX.Skins.Info.SkinCounters.SkinPaddingEdgesChangedCounter++;
		}
		public void Assign(Padding padding) {
			Left = padding.Left;
			Right = padding.Right;
			Top = padding.Top;
			Bottom = padding.Bottom;
		}
		public void Assign(SkinPaddingEdges padding) {
            Left = padding.Left;
            Right = padding.Right;
            Top = padding.Top;
            Bottom = padding.Bottom;
        }
		public Padding ToPadding() {
		    if(IsEmpty)
		        return Padding.Empty;
		    return new Padding(Left, Top, Right, Bottom);
		}
		public Padding ToPaddingVertical() {
		    if(IsEmpty)
		        return Padding.Empty;
		    return new Padding(0, Top, 0, Bottom);
		}
		public Padding ToPaddingHorizontal() {
		    if(IsEmpty)
		        return Padding.Empty;
		    return new Padding(Left, 0, Right, 0);
		}
        [Browsable(false)]
        public bool IsEmpty {
            get {
                return left == 0 && top == 0 && right == 0 && bottom == 0;
            }
        }
        [ DefaultValue(0), RefreshProperties(RefreshProperties.All)]
        public virtual int All {
            get {
                // A clear flag yields 0 even when the sides happen to be equal; ToString relies on
                // this to choose between the (All=n) form and the per-side list.
                if(!all) return 0;
                return top;
            }
            set {
                // Returns early only when the flag is set and the value is unchanged. Otherwise
                // all four fields take the value: All=5 on a new instance sets every side to 5,
                // and OnChanged keeps the flag.
                if(all && this.top == value) return;
                all = true;
                top = left = right = bottom = value;
                OnChanged();
            }
        }
        [ DefaultValue(0), RefreshProperties(RefreshProperties.All)]
        public virtual int Bottom {
            get {
                if(!all) return bottom;
                return top;
            }
            set {
                // While the flag is set, a side setter always proceeds and clears it first. After
                // All=5, setting Bottom=5 rewrites bottom, then OnChanged finds four equal
                // non-zero sides and sets the flag again; Bottom=6 leaves it clear.
                if(!all && this.bottom == value) return;
                all = false;
                bottom = value;
                OnChanged();
            }
        }
        [ DefaultValue(0), RefreshProperties(RefreshProperties.All)]
        public virtual int Top {
            // No flag check is needed here, since top holds the shared value whenever the flag is
            // set.
            get {
                return top;
            }
            set {
                if(!all && this.top == value) return;
                all = false;
                top = value;
                OnChanged();
            }
        }
        [ DefaultValue(0), RefreshProperties(RefreshProperties.All)]
        public virtual int Left {
            get {
                if(!all) return left;
                return top;
            }
            set {
                if(!all && this.left == value) return;
                all = false;
                left = value;
                OnChanged();
            }
        }
        [ DefaultValue(0), RefreshProperties(RefreshProperties.All)]
        public virtual int Right {
            get {
                if(!all) return right;
                return top;
            }
            set {
                if(!all && this.right == value) return;
                all = false;
                right = value;
                OnChanged();
            }
        }
		/// <summary>
		/// With the flag set the sides are all top, so Width and Height both equal twice top.
		/// </summary>
		public int Width {get {
			if(!all) return left + right;
			return top * 2;
		}}
		public int Height {get {
			if(!all) return top + bottom;
			return top * 2;
		}}
        public Rectangle GetClient(bool rightToleft, Rectangle bounds) {
            return GetRightToLeft(rightToleft).Deflate(bounds);
        }
        /// <summary>
        /// With AllowedParts equal to All, the clamping Deflate is used. Otherwise only the edges
        /// ee reports are removed, with no clamping, so a 10-wide bounds with Left and Right of 6
        /// on both flagged edges ends up with Width -2.
        /// </summary>
        public Rectangle GetClient(SkinElementInfo ee, Rectangle bounds) {
            SkinPaddingEdges edges = ee.RightToLeft ? GetRightToLeft(ee.RightToLeft) : this;
            if(ee.AllowedParts == SkinImagePart.All) {
                return edges.Deflate(bounds);
            }
            if(ee.HasLeftEdge) {
                bounds.Width -= edges.Left;
                bounds.X += edges.Left;
            }
            if(ee.HasRightEdge) {
                bounds.Width -= edges.Right;
            }
            if(ee.HasTopEdge) {
                bounds.Y += edges.Top;
                bounds.Height -= edges.Top;
            }
            if(ee.HasBottomEdge) {
                bounds.Height -= edges.Bottom;
            }
            return bounds;
        }
        public static SkinPaddingEdges operator +(SkinPaddingEdges edgs1, SkinPaddingEdges edgs2) {
            return edgs1.Add(edgs2);
        }
        public static SkinPaddingEdges operator -(SkinPaddingEdges edgs1, SkinPaddingEdges edgs2) {
            return edgs1.Sub(edgs2);
        }
        /// <summary>
        /// The initializer runs the setters on a fresh instance, and the last OnChanged recomputes
        /// the flag, so (1,1,1,1) plus (2,2,2,2) gives four sides of 3 with the flag set.
        /// </summary>
        public SkinPaddingEdges Add(SkinPaddingEdges edgs) {
            return new SkinPaddingEdges() { Left = Left + edgs.Left, Right = Right + edgs.Right, Top = Top + edgs.Top, Bottom = Bottom + edgs.Bottom };
        }
        public SkinPaddingEdges Sub(SkinPaddingEdges edgs) {
            return new SkinPaddingEdges() { Left = Left - edgs.Left, Right = Right - edgs.Right, Top = Top - edgs.Top, Bottom = Bottom - edgs.Bottom };
        }
        /// <summary>
        /// Inverse of GetClient(SkinElementInfo, Rectangle): it adds the flipped edges back, either
        /// all of them through Inflate or only the flagged ones, and neither path clamps.
        /// </summary>
        public Rectangle GetBounds(SkinElementInfo ee, Rectangle client) {
            SkinPaddingEdges edges = GetRightToLeft(ee.RightToLeft);
            if(ee.AllowedParts == SkinImagePart.All) {
                client = edges.Inflate(client);
                return client;
            }
            if(ee.HasLeftEdge) {
                client.Width += edges.Left;
                client.X -= edges.Left;
            }
            if(ee.HasRightEdge) {
                client.Width += edges.Right;
            }
            if(ee.HasTopEdge) {
                client.Y -= edges.Top;
                client.Height += edges.Top;
            }
            if(ee.HasBottomEdge) {
                client.Height += edges.Bottom;
            }
            return client;
        }
        public override string ToString() {
            if(IsEmpty) return string.Empty;
            // An empty instance gives an empty string and a shared value gives, for example,
            // (All=3). Otherwise only sides that differ from DefaultPaddingValue are listed:
            // Left=2, Right=5 with zero top and bottom gives (Left=2, Right=5).
            if(All != 0) return string.Format("(All={0})", All);
            string res = GetText(string.Empty, "Left", Left);
            res = GetText(res, "Top", Top);
            res = GetText(res, "Right", Right);
            res = GetText(res, "Bottom", Bottom);
            return string.Format("({0})", res);
        }
        string GetText(string currentText, string name, int val) {
            if(val == DefaultPaddingValue) return currentText;
            if(currentText.Length > 0) currentText += ", ";
            return string.Format("{0}{1}={2}", currentText, name, val.ToString());
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        public override bool Equals(object obj) {
            SkinPaddingEdges edges = obj as SkinPaddingEdges;
            if(edges == null)
                return false;
            // Compares the raw fields and the flag, not the values the getters report.
            return edges.all == all && edges.top == top && edges.left == left && edges.bottom == bottom && edges.right == right;
        }
        /// <summary>
        /// Changes the instance in place and truncates toward zero, e.g. 5 * 1.5 gives 7; the 'all'
        /// flag is recomputed from the scaled sides.
        /// </summary>
        public void Scale(float dx, float dy) {
            // Writes the fields directly, so OnChanged and its counter are skipped.
            top = (int)(top * dy);
            left = (int)(left * dx);
            right = (int)(right * dx);
            bottom = (int)(bottom * dy);
            all = top == left && top == right && top == bottom && top != 0;
        }
        public SkinPaddingEdges Scale(float scale) {
            // Builds a new instance from the scaled, rounded sides, then overwrites the flag
            // computed by Init with this instance's flag; this instance is unchanged.
            return new SkinPaddingEdges(CYMENEX.Utils.ScaleUtils.Round(Left * scale), CYMENEX.Utils.ScaleUtils.Round(Top * scale), CYMENEX.Utils.ScaleUtils.Round(Right * scale), CYMENEX.Utils.ScaleUtils.Round(Bottom * scale)) { all = this.all };
        }
        /// <summary>
        /// The shared value is written through All only while the flag is set, and each side only
        /// while it is clear, so the designer never writes both forms.
        /// </summary>
        bool ShouldSerializeAll() { 
            return all && top != DefaultPaddingValue; 
        }
        bool ShouldSerializeBottom() {
            return !all && bottom != DefaultPaddingValue; 
        }
        bool ShouldSerializeLeft() {
            return !all && left != DefaultPaddingValue; 
        }
        bool ShouldSerializeRight() { 
            return !all && right != DefaultPaddingValue; 
        }
        bool ShouldSerializeTop() { 
            return !all && top != DefaultPaddingValue; 
        }
        /// <summary>
        /// Writes DefaultPaddingValue to all four sides; with the default of 0, OnChanged then
        /// clears the flag.
        /// </summary>
        void ResetAll() { 
            All = DefaultPaddingValue; 
        }
        void ResetBottom() {
            Bottom = DefaultPaddingValue; 
        }
        void ResetLeft() {
            Left = DefaultPaddingValue; 
        }
        void ResetRight() { 
            Right = DefaultPaddingValue; 
        }
        void ResetTop() { 
            Top = DefaultPaddingValue; 
        }
        public object Clone() {
            // CreateInstance lets a subclass clone into its own type; the raw fields and the flag
            // are copied directly, bypassing the setters.
            SkinPaddingEdges res = CreateInstance();
            res.all = all;
            res.top = top;
            res.right = right;
            res.bottom = bottom;
            res.left = left;
            CYMENEX.Skins.Info.SkinCounters.SkinPaddingEdgesCloneCounter++;
            // The fresh instance counted itself as empty, so a clone with any non-zero side takes
            // that count back.
            if(left != 0 || top != 0 || right != 0 || bottom != 0)
                CYMENEX.Skins.Info.SkinCounters.SkinPaddingEdgesEmpty--;
            return res;
        }
        protected virtual SkinPaddingEdges CreateInstance() {
            return new SkinPaddingEdges();
        }
        /// <summary>
        /// Reads the raw fields, not the getters. When a dimension is too small it becomes 0, and
        /// the origin moves by the whole dimension only if it is also smaller than the leading
        /// edge: X=0, Width=10 with Left=4, Right=8 gives X=0, Width=0, while Left=12 gives X=10,
        /// Width=0.
        /// </summary>
        public Rectangle Deflate(Rectangle bounds) {
            if(IsEmpty) return bounds;
            Rectangle res = bounds;
            int left, top, right, bottom;
            if(all) {
                top = this.top;
                bottom = this.top;
                right = this.top;
                left = this.top;
            } else {
                left = this.left;
                top = this.top;
                right = this.right;
                bottom = this.bottom;
            }
            if(res.Width < left + right) {
                if(res.Width < left) res.X += res.Width;
                res.Width = 0;
            } else {
                res.X += left;
                res.Width -= left + right;
            }
            if(res.Height < top + bottom) {
                if(res.Height < top) res.Y += res.Height;
                res.Height = 0;
            } else {
                res.Y += top;
                res.Height -= top + bottom;
            }
            return res;
        }
        /// <summary>
        /// Per-edge variant that goes through the getters and clamps a negative width or height to
        /// 0 after all subtractions; the position shift is not clamped.
        /// </summary>
        public Rectangle Deflate(Rectangle bounds, bool useLeft, bool useTop, bool useRight, bool useBottom) {
            if(useLeft) {
                bounds.X += Left;
                bounds.Width -= Left;
            }
            if(useTop) {
                bounds.Y += Top;
                bounds.Height -= Top;
            }
            if(useRight) {
                bounds.Width -= Right;
            }
            if(useBottom) {
                bounds.Height -= Bottom;
            }
            if(bounds.Width < 0) bounds.Width = 0;
            if(bounds.Height < 0) bounds.Height = 0;
            return bounds;
        }
        public Rectangle Inflate(Rectangle bounds, bool useLeft, bool useTop, bool useRight, bool useBottom) {
            if(useLeft) {
                bounds.X -= Left;
                bounds.Width += Left;
            }
            if(useTop) {
                bounds.Y -= Top;
                bounds.Height += Top;
            }
            if(useRight) {
                bounds.Width += Right;
            }
            if(useBottom) {
                bounds.Height += Bottom;
            }
            return bounds;
        }
        /// <summary>
        /// Grows the rectangle by every side with no flag check; Inflate(Deflate(r)) restores r
        /// only when Deflate didn't clamp.
        /// </summary>
        public Rectangle Inflate(Rectangle bounds) {
            bounds.X -= Left;
            bounds.Width += Left + Right;
            bounds.Y -= Top;
            bounds.Height += Top + Bottom;
            return bounds;
        }
        /// <summary>
        /// Maps side names to raw field writers for Init(string[]); the field initializer creates
        /// the dictionary before the static constructor fills it.
        /// </summary>
        static Dictionary<string, Action<SkinPaddingEdges, int>> setters = new Dictionary<string, Action<SkinPaddingEdges, int>>();
        static SkinPaddingEdges() {
            setters["Left"] = (spe, value) => spe.left = value;
            setters["Top"] = (spe, value) => spe.top = value;
            setters["Right"] = (spe, value) => spe.right = value;
            setters["Bottom"] = (spe, value) => spe.bottom = value;
        }
        internal void Init(int left, int top, int right, int bottom) {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
            this.all = top == left && top == right && top == bottom && top != 0;
            if(left != 0 || top != 0 || right != 0 || bottom != 0)
                CYMENEX.Skins.Info.SkinCounters.SkinPaddingEdgesEmpty--;
        }
        /// <summary>
        /// Each entry is a Name=Value pair such as " Top = 3". Names and values are trimmed and the
        /// value is parsed with the invariant culture; a non-numeric value throws from Int32.Parse.
        /// Unknown names are ignored, and sides not named keep their current values.
        /// </summary>
        internal void Init(string[] values) {
            for(int i = 0; i < values.Length; i++) {
                string[] valParts = values[i].Split('=');
                Action<SkinPaddingEdges, int> setter;
                if(setters.TryGetValue(valParts[0].Trim(), out setter))  {
                    setter(this, Int32.Parse(valParts[1].Trim(), CultureInfo.InvariantCulture));
                }
            }
            // The flag and the empty counter are updated once for the whole set of entries, as in
            // Init(int, int, int, int).
            this.all = top == left && top == right && top == bottom && top != 0;
            if(left != 0 || top != 0 || right != 0 || bottom != 0)
                CYMENEX.Skins.Info.SkinCounters.SkinPaddingEdgesEmpty--;
        }
    }
}
