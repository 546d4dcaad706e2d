/*
 * Extends the skin tab painter for the tab pane style by drawing extra skin elements after each
 * base step. The header background gets a buttons-background element, each header page gets an
 * arrow image, and the tab page gets a separator strip along the bottom of the page bounds.
 * Elements come from the navigation pane skin of the control's active look and feel or from
 * TabPaneSkinTabControlViewInfo.
 */
namespace CYMENEX.XtraTab.Drawing {
    using CYMENEX.XtraTab.Drawing;
    using CYMENEX.Skins;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.XtraTab;
    using CYMENEX.XtraTab.ViewInfo;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public class TabPaneSkinTabPainter : SkinTabPainter {
        public TabPaneSkinTabPainter(IXtraTab tabControl) : base(tabControl) { }
        protected override void DrawHeaderPage(TabDrawArgs e, BaseTabRowViewInfo row, BaseTabPageViewInfo pInfo) {
            base.DrawHeaderPage(e, row, pInfo);
            DrawArrow(e, pInfo);
        }
        protected override void DrawTabPage(TabDrawArgs e) {
            base.DrawTabPage(e);
            DrawSeparator(e);
        }
        protected override void DrawHeaderBackground(TabDrawArgs e) {
            base.DrawHeaderBackground(e);
            if (TabControl == null || TabControl.LookAndFeel == null)
                return;
            // View info of any other type skips the overlay and keeps only the base background.
            var vi = e.ViewInfo as TabPaneSkinTabControlViewInfo;
            if (vi != null) {
                var headerSkinEl = vi.GetTabPaneScaledSkinElement(vi.NavigationSkin, NavigationPaneSkins.SkinTabPaneButtonsBackground);
                if (headerSkinEl != null) {
                    ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, new SkinElementInfo(headerSkinEl, e.ViewInfo.HeaderInfo.Bounds));
                }
            }
        }
        protected virtual void DrawArrow(TabDrawArgs e, BaseTabPageViewInfo pInfo) {
            if (TabControl == null || TabControl.LookAndFeel == null)
                return;
            SkinElement headerSkinEl = NavigationPaneSkins.GetSkin(TabControl.LookAndFeel.ActiveLookAndFeel)[NavigationPaneSkins.SkinTabPaneButtonArrow];
            if (headerSkinEl == null || headerSkinEl.Image == null)
                return;
            // The forced DPI change on the skin element lasts only for this using block, while the
            // arrow is measured and drawn.
            using (SafeForcedSkinElementDpiChange result = SafeForcedSkinElementDpiChange.Create(headerSkinEl, e.Cache?.ScaleFactor, false)) {
                Size imgSize = headerSkinEl.Image.GetImageBounds(0).Size;
                // Width and height are swapped because the image is drawn turned by 90 degrees;
                // the turned size is placed at the bottom center of the page header.
                Rectangle rect = PlacementHelper.Arrange(new Size(imgSize.Height, imgSize.Width), pInfo.Bounds, ContentAlignment.BottomCenter);
                SkinElementInfo si = new SkinElementInfo(headerSkinEl, rect);
                // Selected pages draw image index 2; other pages leave ImageIndex as the new
                // SkinElementInfo sets it.
                if ((pInfo.PageState & ObjectState.Selected) != 0) si.ImageIndex = 2;
                RotateObjectPaintHelper rotateDrawer = new RotateObjectPaintHelper();
                rotateDrawer.DrawRotated(e.Cache, si, SkinElementPainter.Default, RotateFlipType.Rotate90FlipNone);
            }
        }
        protected virtual void DrawSeparator(TabDrawArgs e) {
            // The direct cast requires the view info to be a TabPaneSkinTabControlViewInfo; if no
            // separator element exists, nothing is drawn.
            SkinElement separator = ((TabPaneSkinTabControlViewInfo)e.ViewInfo).GetSeparatorSkinElement();
            if (separator == null) { return; }
            int height = separator.Size.MinSize.Height;
            // The strip spans the full page width and uses the element's minimum height, ending at
            // the page's bottom edge.
            Rectangle rect = new Rectangle(e.ViewInfo.PageBounds.X, e.ViewInfo.PageBounds.Bottom - height, e.ViewInfo.PageBounds.Width, height);
            ObjectInfoArgs drawInfo = new SkinElementInfo(separator, rect);
            ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, drawInfo);
        }
    }
}
