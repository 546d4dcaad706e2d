/*
 * Paints one context button by choosing an appearance from its disabled and hovered state, filling
 * the background, and then drawing the glyph, the caption or both according to the button's mode.
 * DrawItemCore is the entry point: it draws nothing at zero opacity, and it fills the background
 * before the glyph and text so they land on top of it. During an animation that is not resolved as
 * Visible, the background is faded by alpha or filled only over the animated rectangle. Captions
 * are hidden for Hidden items, and during opacity or out animations they appear only after the
 * opacity passes half the hover opacity.
 */
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Popup.Drawing;
using CYMENEX.Utils.Text;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils
{
    public class ContextButtonPainter : ContextButtonPainterBase
    {
        public ContextButtonPainter(ContextButtonViewInfo viewInfo) : base(viewInfo) { }
        public ContextButtonViewInfo ButtonInfo { get { return ItemInfo as ContextButtonViewInfo; } }
        public ContextButton Button { get { return ButtonInfo.Button; } }

        /// <summary>
        /// A disabled button always gets the disabled appearance, even while it is hovered.
        /// </summary>
        protected AppearanceObject GetCurrentAppearance()
        {
            if (ButtonInfo.IsDisabled) return ButtonInfo.PaintAppearanceDisabled;
            if (!ItemInfo.IsHovered) return ButtonInfo.PaintAppearanceNormal;
            return ButtonInfo.PaintAppearanceHover;
        }
        /// <summary>
        /// Only the alpha is replaced, so opacity 128 on opaque red gives ARGB(128,255,0,0). Empty
        /// colors are skipped because FromArgb on Color.Empty would produce a translucent black
        /// fill. Opacity outside 0–255 makes FromArgb throw.
        /// </summary>
        protected void UpdateOpacity(AppearanceObject appearance, int opacity)
        {
            if (!appearance.BackColor.IsEmpty)
                appearance.BackColor = Color.FromArgb(opacity, appearance.BackColor);
            if (!appearance.BackColor2.IsEmpty)
                appearance.BackColor2 = Color.FromArgb(opacity, appearance.BackColor2);
        }
 
        protected virtual void DrawBackground(ContextItemCollectionInfoArgs info)
        {
            AppearanceObject appearance = GetCurrentAppearance();
            // Animation only alters the background while the item is not resolved as Visible; an
            // always-visible item falls through to the plain fill of the full bounds.
            if (Options.GetAnimationType() != ContextAnimationType.None && ButtonInfo.GetActualVisibility() != ContextItemVisibility.Visible)
            {
                // A glyph-only button with empty padding gets no background fill while it
                // animates.
                if (ButtonInfo.Mode == ContextButtonMode.Glyph && Button.IsEmptyPadding) return;
                if (Options.GetAnimationType() == ContextAnimationType.OpacityAnimation)
                    UpdateOpacity(appearance, GetItemOpacity());
                if (Options.GetAnimationType() == ContextAnimationType.OutAnimation)
                {
                    // The fill uses the float rectangle for precision, while the rounded copy only
                    // sizes the brush.
                    RectangleF bounds = ButtonInfo.GetAnimatedBackgroundRect();
                    Rectangle bounds2 = Rectangle.Round(bounds);
                    info.Cache.Paint.FillRectangle(info.Graphics, appearance.GetBackBrush(info.Cache, bounds2), bounds);
                    return;
                }
            }
            // This fill is reached with no animation, for items resolved as Visible, and after the
            // opacity animation has adjusted the alpha.
            info.Cache.FillRectangle(appearance.GetBackBrush(info.Cache, ButtonInfo.Bounds), ButtonInfo.Bounds);
        }
        protected override void DrawItemCore(ContextItemCollectionInfoArgs info)
        {
            // At zero opacity even the background is skipped.
            if (ButtonInfo.Opacity == 0) return;
            DrawBackground(info);
            // Any mode other than these three leaves only the background painted.
            switch (ButtonInfo.Mode)
            {
                case ContextButtonMode.Glyph:
                    base.DrawItemCore(info);
                    break;
                case ContextButtonMode.Caption:
                    DrawText(info);
                    break;
                case ContextButtonMode.CaptionGlyph:
                    base.DrawItemCore(info);
                    DrawText(info);
                    break;
            }
        }
        protected virtual bool ShouldDrawText()
        {
            if (ItemInfo.GetActualVisibility() == ContextItemVisibility.Visible) return true;
            if (ItemInfo.GetActualVisibility() == ContextItemVisibility.Hidden)
                return false;
            // With an opacity or out animation, text shows only above half the hover opacity. With
            // a hover opacity of 255 the threshold is 127.5, so 128 draws text and 127 does not.
            return (ItemInfo.GetAnimationType() != ContextAnimationType.OpacityAnimation &&
                ItemInfo.GetAnimationType() != ContextAnimationType.OutAnimation) ||
                ItemInfo.Opacity > ItemInfo.ViewInfo.HoverItemOpacity * 0.5;
        }
        protected virtual void DrawText(ContextItemCollectionInfoArgs info)
        {
            AppearanceObject appearance = GetCurrentAppearance();
            if (ShouldDrawText())
            {
                if (ButtonInfo.AllowHtmlText)
                {
                    // The HTML layout is held in StringInfo, so it is moved to the caption origin
                    // before it is drawn.
                    StringPainter.Default.UpdateLocation(ButtonInfo.StringInfo, ButtonInfo.CaptionBounds.Location);
                    StringPainter.Default.DrawString(info.Cache, ButtonInfo.StringInfo);
                }
                else
                {
                    if (ButtonInfo.IsHorizontal)
                    {
                        appearance.DrawString(info.Cache, ButtonInfo.Caption, ButtonInfo.CaptionBounds);
                    }
                    else
                    {
                        // A vertical caption is drawn rotated 90 degrees with a solid brush built
                        // from the current fore color.
                        appearance.DrawVString(info.Cache, ButtonInfo.Caption, appearance.Font,
                            info.Cache.GetSolidBrush(appearance.GetForeColor()),
                            ButtonInfo.CaptionBounds, appearance.GetStringFormat(), 90);
                    }
                }
            }
        }
    }
}
