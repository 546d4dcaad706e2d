/*
 * Single-line text painter that reads its layout settings, appearance, DPI scale and custom-draw
 * hooks from the editor's view info and item. Derived painters such as the memo painter override
 * Multiline and WordWrap, while CheckDestBounds widens too-short text bounds to the line height
 * inside the content rectangle.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.TextEditController.InputHandler;
using CYMENEX.XtraEditors.TextEditController.LookAndFeel;
 
namespace CYMENEX.XtraEditors.TextEditController
{
    public class TextBoxTextPainter : TextBoxTextPainterBase
    {
        public TextBoxTextPainter(TextEditViewInfo viewInfo)
        {
            ViewInfo = viewInfo;
        }


        TextEditViewInfo ViewInfo { get; }

        public override bool Multiline
        {
            get { return false; }
        }
        public override bool WordWrap
        {
            get { return false; }
        }
        public override bool IsRightToLeft
        {
            get { return ViewInfo.RightToLeft; }
        }
        public override HorzAlignment HAlignment
        {
            get { return ViewInfo.PaintAppearance.HAlignment; }
        }
        public override bool HasCustomDrawTextSubscribers
        {
            get { return ViewInfo.Item.HasCustomHighlightTextSubscribers; }
        }
        /// <summary>
        /// Prefers the owner control's scale, then the scale of the graphics cache, and falls back
        /// to NoScale, so painting with neither a control nor a cache still gets a scale helper.
        /// </summary>
        public override ScaleHelper ScaleDPI
        {
            get
            {
                if (ViewInfo.OwnerControl != null)
                    return ViewInfo.OwnerControl.ScaleDPI;
                var cache = ViewInfo.GInfo?.Cache;
                return cache == null ? ScaleHelper.NoScale : cache.ScaleDPI;
            }
        }

        /// <summary>
        /// Bounds are left as they are when the line fits, when they already span the content
        /// height, or when the item auto-sizes its height. Otherwise they grow to the line height,
        /// centered on the old bounds and clamped to the content rectangle. E.g. bounds Y=10 H=12,
        /// lineHeight 16 and content Y=8 H=20: delta 4, Y becomes 8, H becomes 16, and the bottom
        /// of 24 stays inside the content bottom of 28.
        /// </summary>
        protected override Rectangle CheckDestBounds(Rectangle bounds, int lineHeight)
        {
            Rectangle contentRect = ViewInfo.ContentRect;
            if ((lineHeight <= bounds.Height) || (bounds.Height >= contentRect.Height) || ViewInfo.Item.AutoHeight)
                return bounds;
            int delta = lineHeight - bounds.Height;
            bounds.Y -= delta / 2;
            bounds.Height += delta;
            if (bounds.Y < contentRect.Y)
                bounds.Y = contentRect.Y;
            if (bounds.Bottom > contentRect.Bottom)
                bounds.Height = contentRect.Bottom - bounds.Y;
            return bounds;
        }

        public override CYMENEX.LookAndFeel.UserLookAndFeel LookAndFeel
        {
            get { return ViewInfo.LookAndFeel.ActiveLookAndFeel; }
        }

        public override void RaiseCustomHighlightText(TextEditCustomHighlightTextEventArgs e)
        {
            ViewInfo.Item.RaiseCustomHighlightText(e);
        }

        public override void RaiseCustomTextLineHeight(TextEditCustomTextLineHeightEventArgs e)
        {
            ViewInfo.Item.RaiseCustomTextLineHeight(e);
        }
    }
}
