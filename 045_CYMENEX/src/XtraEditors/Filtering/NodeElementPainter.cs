/*
 * Skin-based painter for filter elements. DrawObject applies the skin element's default fore color
 * and font, computes content bounds from the skin's margins, and draws the skin background, then
 * the text if the type allows it. The skin element is looked up by a name chosen from the element
 * type. Subclasses change that name, the image index, the padding used when there are no margins,
 * or whether text is drawn. The same margin logic serves measuring, where it grows a client
 * rectangle to the full element size.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Text;
using CYMENEX.Utils.Frames;

namespace CYMENEX.XtraEditors.Filtering {
    public class NodeElementPainter : StyleObjectPainter {
        private readonly ISkinProvider skinProvider;

        public NodeElementPainter(ISkinProvider skinProvider) {
            this.skinProvider = skinProvider;
        }

        public ISkinProvider SkinProvider {
            get { return skinProvider; }
        }

        public override void DrawObject(ObjectInfoArgs e) {
            base.DrawObject(e);
            NodeElementInfoArgs nodeElementInfoArgs = e as NodeElementInfoArgs;
            // Appearance and content bounds are set before the background and text because
            // DrawText reads both.
            UpdateElementInfoAppearance(nodeElementInfoArgs);
            UpdateElementInfoBounds(nodeElementInfoArgs);
            DrawBackground(nodeElementInfoArgs);
            if(CanDrawText(nodeElementInfoArgs.Type))
                DrawText(nodeElementInfoArgs);
        }
        protected virtual void UpdateElementInfoBounds(NodeElementInfoArgs e) {
            e.ContentBounds = CalcContentBounds(e);
        }
        protected virtual void UpdateElementInfoAppearance(NodeElementInfoArgs e) {
            SkinElement element = GetBackgroundSkinElement(e.Type);
            if(element != null) {
                AppearanceDefault skinDefaultAppearance = new AppearanceDefault();
                element.ApplyForeColorAndFont(skinDefaultAppearance);
                e.ApplyForeColorAndFont(skinDefaultAppearance);
                // Empty text gets the skin's empty-text color for this type, falling back to the
                // fore color just applied.
                if(e.IsEmptyText)
                    e.Appearance.ForeColor = element.Properties.GetColor(LabelInfoHelper.GetEmptyTextColorProperty(e.Type), e.Appearance.ForeColor);
            }
        }
        public virtual bool CanDrawText(NodeElementType type) {
            return true;
        }
        protected virtual void DrawBackground(NodeElementInfoArgs e) {
            SkinElementInfo skinInfo = GetSkinElementInfo(e, CalcSkinImageAllowedParts(e.RightToLeft));
            // Without a skin element, or with a negative image index from an override, no
            // background is drawn.
            if(skinInfo != null && skinInfo.ImageIndex >= 0)
                ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, skinInfo);
        }
        protected SkinElementInfo GetSkinElementInfo(NodeElementInfoArgs e, SkinImagePart imageParts = SkinImagePart.All) {
            SkinElement element = GetBackgroundSkinElement(e.Type);
            if(element != null) {
                int imageIndex = CalcSkinImageIndex(e);
                // An index past the skin's image count becomes 1: Selected asks for 3, but a skin
                // with three images draws image 1.
                if(element.HasImage && imageIndex >= element.Image.ImageCount) {
                    imageIndex = 1;
                }
                return new SkinElementInfo(element) { Cache = e.Cache, Bounds = e.Bounds, ImageIndex = imageIndex, AllowedParts = imageParts };
            }
            return null;
        }
        protected virtual int CalcSkinImageIndex(NodeElementInfoArgs e) {
            // Flags are tested in order, so a state that combines Hot and Pressed uses the Hot
            // image, 1.
            if((e.State & ObjectState.Hot) == ObjectState.Hot) return 1;
            if((e.State & ObjectState.Pressed) == ObjectState.Pressed) return 2;
            if((e.State & ObjectState.Selected) == ObjectState.Selected) return 3;
            return 0;
        }
        protected virtual SkinImagePart CalcSkinImageAllowedParts(bool rightToLeft) {
            return SkinImagePart.All;
        }
        void DrawText(NodeElementInfoArgs e) {
            // HTML text goes through the string painter without the string format; plain text uses
            // the format.
            if(e.AllowHtmlDraw) {
                StringPainter.Default.DrawString(e.Cache, e.Appearance, e.Text, e.ContentBounds);
                return;
            }
            e.Appearance.DrawString(e.Cache, e.Text, e.ContentBounds, e.Format);
        }
        public override Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e, Rectangle client) {
            NodeElementInfoArgs args = e as NodeElementInfoArgs;
            SkinElementInfo info = GetSkinElementInfo(args);
            if(info != null) {
                // The client size is first raised to the skin's minimum, so a 10 by 8 client with
                // a 16 by 20 minimum becomes 16 by 20 before the skin painter grows it.
                Rectangle minSize = SkinElementPainter.Default.CalcObjectMinBounds(info);
                client.Width = Math.Max(client.Width, minSize.Width);
                client.Height = Math.Max(client.Height, minSize.Height);
                return SkinElementPainter.Default.CalcBoundsByClientRectangle(info, client);
            }
            // Without a skin element, the padding is added around the client.
            return CalcBounds(args, client);
        }
        public Rectangle CalcBounds(NodeElementInfoArgs args, Rectangle client) {
            // Grows the client by the padding on every side: padding 2,3,2,3 turns a 50 by 10
            // client at 0,0 into 54 by 16 at -2,-3.
            Padding margin = GetPadding(args);
            Rectangle result = client;
            result.X -= margin.Left;
            result.Y -= margin.Top;
            result.Height += margin.Vertical;
            result.Width += margin.Horizontal;
            return result;
        }
        public virtual Rectangle CalcContentBounds(NodeElementInfoArgs e) {
            // The inverse of CalcBounds, shrinking the element bounds by the padding to get the
            // text area.
            Padding margin = GetPadding(e);
            Rectangle result = e.Bounds;
            result.X += margin.Left; result.Y += margin.Top;
            result.Height -= margin.Vertical; result.Width -= margin.Horizontal;
            return result;
        }
        protected virtual Padding GetPadding(NodeElementInfoArgs e) {
            SkinElement element = GetBackgroundSkinElement(e.Type);
            if(element != null && element.ContentMargins != null) {
                // Margins are read with the skin element scaled to the cache's scale factor, and
                // mirrored for right-to-left.
                using (SafeForcedSkinElementDpiChange.Create(element, e.Cache.ScaleFactor, false))
                return element.ContentMargins.GetRightToLeft(e.RightToLeft).ToPadding();
            }
            return GetDefaultPadding(e);
        }
        protected virtual Padding GetDefaultPadding(NodeElementInfoArgs e) {
            return Padding.Empty;
        }
        protected SkinElement GetBackgroundSkinElement(NodeElementType elementType) {
            return CommonSkins.GetSkin(skinProvider)[GetBackgroundSkinElementName(elementType)];
        }
        protected virtual string GetBackgroundSkinElementName(NodeElementType elementType) {
            // Types not listed return null; subclasses return one fixed name instead.
            switch(elementType) {
                case NodeElementType.Property:
                    return CommonSkins.SkinFilterPanelProperty;
                case NodeElementType.Operation:
                case NodeElementType.AggregateOperation:
                    return CommonSkins.SkinFilterPanelName;
                case NodeElementType.Group:
                    return CommonSkins.SkinFilterPanelGroupNode;
                case NodeElementType.Expression:
                    return CommonSkins.SkinFilterPanelProperty;
            }
            return null;
        }
    }
}
