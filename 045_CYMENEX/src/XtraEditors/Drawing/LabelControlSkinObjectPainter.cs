/*
 * Skin-based label painter. It takes the default appearance from the skin's label element, falls
 * back to ControlDark when no line color is set, and draws label lines as skin elements unless an
 * explicit LineColor is given.
 */
#pragma warning disable 1591

namespace CYMENEX.XtraEditors.Drawing {
    using System.Drawing;
    using CYMENEX.Skins;
    using CYMENEX.LookAndFeel;
    using System.Windows.Forms;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.XtraEditors.ViewInfo;
    using CYMENEX.Data.Utils;
    public class LabelControlSkinObjectPainter : LabelControlObjectPainter {
        ISkinProvider skinProvider;
        public LabelControlSkinObjectPainter(ISkinProvider skinProvider) {
            this.skinProvider = skinProvider;
        }
        public ISkinProvider Provider { get { return skinProvider; } }
        public override Color GetLineColor(ObjectInfoArgs e) {
            LabelInfoArgs ee = e as LabelInfoArgs;
            return GetLineColor(e, ee.ViewInfo.GetSystemColor(SystemColors.ControlDark));
        }
        public virtual Color GetLineColor(ObjectInfoArgs e, Color controlDark) {
            LabelInfoArgs ee = e as LabelInfoArgs;
            // An empty LineColor means the control-dark color passed in is used.
            if(ee.LineColor == Color.Empty)
                return controlDark;
            return ee.LineColor;
        }
        public override Color GetLineColor2(ObjectInfoArgs e) {
            // No second line color is used with skins.
            return Color.Empty;
        }
        protected internal override AppearanceDefault GetDefaultAppearance(Control ownerControl) {
            SkinElement element = CommonSkins.GetSkin(Provider)[CommonSkins.SkinLabel];
            // If the skin has no label element, the base appearance is used.
            if(element == null) return base.GetDefaultAppearance(ownerControl);
            AppearanceDefault ap = element.GetAppearanceDefault();
            if(ap.ForeColor == Color.Transparent)
                ap.ForeColor = LookAndFeelHelper.GetTransparentForeColor(Provider, ownerControl);
            // This runs after the transparency check, so a disabled owner always gets GrayText.
            if(!ownerControl.Enabled)
                ap.ForeColor = LookAndFeelHelper.GetSystemColorEx(Provider, SystemColors.GrayText);
            return ap;
        }
        public override void DrawLabelLines(ObjectInfoArgs e) {
            LabelInfoArgs ee = e as LabelInfoArgs;
            // An explicit LineColor switches to the base line drawing instead of skin elements.
            if(ee.LineColor != Color.Empty) {
                base.DrawLabelLines(e);
                return;
            }
            bool isVert = ee.LineOrientation == LabelLineOrientation.Vertical;
            SkinElementInfo info = new SkinElementInfo(CommonSkins.GetSkin(Provider)[isVert ? CommonSkins.SkinLabelLineVert : CommonSkins.SkinLabelLine], Rectangle.Empty);
            // The skin element's minimum size gives the line thickness: its width for vertical
            // lines and its height for horizontal ones.
            Size sz = ObjectPainter.CalcObjectMinBounds(e.Cache, SkinElementPainter.Default, info).Size;
            // Both line segments reuse one element info; only its Bounds change between the two
            // calls.
            DrawLineHelper(e, info, ee.Line1[0], ee.Line1[1], isVert ? sz.Width : sz.Height);
            DrawLineHelper(e, info, ee.Line2[0], ee.Line2[1], isVert ? sz.Width : sz.Height);
        }
        void DrawLineHelper(ObjectInfoArgs e, SkinElementInfo info, Point p1, Point p2, int height) {
            LabelInfoArgs ee = e as LabelInfoArgs;
            // The thickness replaces the cross dimension. For example, a horizontal segment from
            // (0,10) to (50,10) has height 0, and with a thickness of 2 it becomes a 50x2
            // rectangle.
            Rectangle r = Rectangle.FromLTRB(p1.X, p1.Y, p2.X, p2.Y);
            if(ee.LineOrientation == LabelLineOrientation.Vertical)
                r.Width = height;
            else r.Height = height;
            // Segments with no length, or with a thickness below 1, are skipped.
            if(r.Width < 1 || r.Height < 1) return;
            info.Bounds = r;
            ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, info);
        }
    }
}

#pragma warning restore 1591
