/*
 * Supplies two border painters whose side or rotation follows the header location read from the
 * view info carried in TabBorderObjectInfoArgs. SideHeaderRowBorderPainter draws one border side
 * facing the header and keeps the client area equal to the bounds. PropertyViewClientBorderPainter
 * turns its border by an angle chosen per location.
 */
namespace CYMENEX.XtraTab.Drawing {
    using System.Drawing;
    using CYMENEX.XtraTab;
    using CYMENEX.XtraTab.ViewInfo;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.XtraEditors.Controls;

    public class SideHeaderRowBorderPainter : BorderSidePainter {
        protected override BorderSide GetBorderSides(ObjectInfoArgs e) {
            TabBorderObjectInfoArgs ee = e as TabBorderObjectInfoArgs;
            BaseTabControlViewInfo vi = ee == null ? null : ee.ViewInfo;
            // Arguments that are not TabBorderObjectInfoArgs, or that carry no view info, fall
            // back to the Top side.
            if (vi == null)
                return BorderSide.Top;
            if (vi.HeaderInfo.IsSideLocation) return vi.HeaderInfo.IsLeftLocation ? BorderSide.Left : BorderSide.Right;
            return vi.HeaderInfo.IsTopLocation ? BorderSide.Top : BorderSide.Bottom;
        }
        public override Rectangle GetObjectClientRectangle(ObjectInfoArgs e) {
            return e.Bounds;
        }
        public override Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e, Rectangle client) {
            return client;
        }
    }

    public class PropertyViewClientBorderPainter : RotatedBorderSidePainter {
        protected override int GetDegree(ObjectInfoArgs e) {
            TabBorderObjectInfoArgs ee = e as TabBorderObjectInfoArgs;
            BaseTabControlViewInfo vi = ee == null ? null : ee.ViewInfo;
            // Top and the missing-view-info case both use 180 degrees and Bottom uses 0, so Top
            // and Bottom headers turn the border opposite ways.
            if (vi == null)
                return 180; 
            switch (vi.HeaderInfo.HeaderLocation) {
                case TabHeaderLocation.Right: return 270;
                case TabHeaderLocation.Bottom: return 0;
                case TabHeaderLocation.Left: return 90;
            }
            return 180;
        }
    }
}
