/*
 * Computes layout and appearance for one button in a tab-navigation button panel. Navigation
 * buttons (BaseNavigationButton) skip the base layout: Calc sends them to CalcRefactored. That
 * method sizes the button from its content, subtracts the skin background padding from the height
 * and shifts the button down by the top padding. It then deflates the bounds and content by the
 * navigation-button padding and centres the image in the content. CalcMinSize adds the background
 * padding height back for those buttons, so the minimum size and the laid-out size differ by that
 * padding. Appearance per state comes from the owning TabNavigator's page-header appearances; any
 * other owner gets null.
 */
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ButtonsPanelControl;
using CYMENEX.XtraTab;
using CYMENEX.XtraTab.Registrator;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace CYMENEX.XtraEditors.ButtonPanel
{
    public class TabNavigationButtonInfo : BaseButtonControlInfo
    {
        public TabNavigationButtonInfo(IBaseButton button) : base(button)
        {
        }

        public override Size CalcMinSize(GraphicsCache cache, BaseButtonPainter painter)
        {
            TabNavigationButtonSkinPainter painter2 = painter as TabNavigationButtonSkinPainter;
            // Lets the skin painter refresh from this info before measuring. When the painter is
            // another type, nothing is updated and the padding falls back to empty.
            painter2?.UpdateInfo(this);
            Size minSize = base.CalcMinSize(cache, painter);
            if (Button is BaseNavigationButton)
            {
                SkinPaddingEdges backPaddings = painter2?.GetBackgroundPadding(cache) ?? SkinPaddingEdges.Empty;
                return new Size(minSize.Width, minSize.Height + backPaddings.Height);
            }
            else return minSize;
        }

        protected override AppearanceObject GetStateAppearance(ObjectState state)
        {
            TabNavigator? tabNavigator = ButtonPanelOwner as TabNavigator;
            if (tabNavigator == null) return null;

            // Pressed is tested before Hot, so a state with both flags uses the pressed header
            // appearance.
            if ((state & ObjectState.Pressed) != 0) return tabNavigator.DefaultAppearances[TabPageAppearance.PageHeaderPressed] as AppearanceObject;
            if ((state & ObjectState.Hot) != 0) return tabNavigator.DefaultAppearances[TabPageAppearance.PageHeaderHotTracked] as AppearanceObject;

            return tabNavigator.DefaultAppearances[TabPageAppearance.PageHeader] as AppearanceObject;
        }

        public override void Calc(GraphicsCache cache, BaseButtonPainter painter, Point offset, Rectangle maxRect, bool isHorizontal, bool calcIsLeft)
        {
            if (Button is BaseNavigationButton)
            {
                CalcRefactored(cache, painter, offset, maxRect);
                return;
            }

            base.Calc(cache, painter, offset, maxRect, isHorizontal, calcIsLeft);
        }

        private void CalcRefactored(GraphicsCache cache, BaseButtonPainter painter, Point offset, Rectangle maxRect)
        {
            // Resetting first means an invisible button keeps empty rectangles rather than values
            // from an earlier layout pass.
            ImageBounds = Content = TextBounds = Rectangle.Empty;
            if (!Button.Properties.Visible) return;

            UpdatePaintAppearance(painter);
            UpdateActualImage(painter);
            bool hasImage = CheckImage(Button.Properties);

            Size imageSize = GetImageSize(hasImage);
            Size minimumSize = GetMinSize(painter, false, hasImage);

            Size contentSize = GetContentSize(Size.Empty, imageSize, 0, minimumSize);

            // Bounds is set to the whole available rectangle for now, so the painter can report
            // the client area it would give. Only that area's height is used, and it overrides the
            // content height.
            Bounds = maxRect;
            Rectangle clientBounds = painter.GetObjectClientRectangle(this);

            contentSize.Height = clientBounds.Height;

            SkinPaddingEdges? backPaddings = painter is TabNavigationButtonSkinPainter painter3 ? painter3.GetBackgroundPadding(cache) : null;
            backPaddings ??= SkinPaddingEdges.Empty;
        
            Size GenerateSize(Rectangle client, SkinPaddingEdges backPaddings)
            {
                //update size considering padding (cut backgound)
                Size size = CalcBoundByClientRectangle(painter, client);
                // Removes the cut background strip from the height. For example, a computed height
                // of 40 with a padding Height of 6 gives 34.
                size = new Size(size.Width, size.Height - backPaddings.Height);
                return size;
            }

            Size size = GenerateSize(new Rectangle(Point.Empty, contentSize), backPaddings);

            //update location for background
            Point offsetUpdate(Point offset)
            { 
                // Moving down by Top places the shortened button below the cut top strip of the
                // background.
                return new Point(offset.X, offset.Y + backPaddings.Top); 
            }

            offset = offsetUpdate(offset);

            Bounds = new Rectangle(offset, size);
            // Content is recomputed from the final Bounds before the navigation-button padding
            // deflates each of them separately.
            Content = painter.GetObjectClientRectangle(this);

            SkinPaddingEdges? navButtonPadding = painter is TabNavigationButtonSkinPainter painter2 ? painter2.GetNavigationButtonPadding(cache) : null;
            navButtonPadding ??= SkinPaddingEdges.Empty;

            Bounds = navButtonPadding.Deflate(Bounds);
            Content = navButtonPadding.Deflate(Content);

            Rectangle CalcImageBounds(Rectangle content, Size imageSize)
            {
                // Centres the image on both axes. With content width 40 and image width 16, X
                // becomes content.X + 12; an image larger than the content gets a negative offset
                // and overhangs.
                Point center = content.Location;
                return new Rectangle(new Point(
                    content.X + (content.Width - imageSize.Width) / 2, center.Y + (content.Height - imageSize.Height) / 2), imageSize);
            }

            ImageBounds = CalcImageBounds(Content, imageSize);
        }

        protected override Size GetImageSize(bool hasImage)
        {
            // Navigation buttons take their image size from the owner's Images when it is an
            // ImageCollection; otherwise the base size applies.
            if (Button is BaseNavigationButton && ButtonOwner?.Images is ImageCollection ic) return ic.ImageSize;

            return base.GetImageSize(hasImage);
        }
    }
}
