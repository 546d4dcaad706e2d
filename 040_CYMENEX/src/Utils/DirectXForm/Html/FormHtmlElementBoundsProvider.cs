/*
 * Copies the absolute bounds of HTML elements with fixed ids into rectangles, with Rectangle.Empty
 * standing for an element that was not found. The two update methods are independent, and each
 * stores a snapshot of the bounds at the time of the call, so they must be called again after the
 * HTML layout changes. UpdateRootContentBounds also derives four border strips around the frame,
 * sized by a DPI-scaled width and clipped to the root size. The HasMinimizeButton and
 * HasMaximizeButton checks are derived only from whether those rectangles are Empty.
 */
using System;
using System.Drawing;
using CYMENEX.Utils.Html.Base;
using CYMENEX.Utils.DirectXForm.Html;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.DPI;

namespace CYMENEX.Utils.DirectXForm.Html {
    public class FormHtmlElementBoundsProvider {
        public Rectangle Close { get; private set; }
        public Rectangle Minimize { get; private set; }
        public Rectangle Maximize { get; private set; }
        public Rectangle Icon { get; private set; }
        public Rectangle Content { get; private set; }
        public Rectangle Frame { get; private set; }
        public Rectangle Help { get; private set; }
        public bool HasShadow { get; private set; }
        /// <summary>
        /// Rectangle.Empty is 0,0,0,0. An element that exists but lays out at the origin with zero
        /// size therefore also reports as no button.
        /// </summary>
        public bool HasMinimizeButton { get { return Minimize != Rectangle.Empty; } }
        public bool HasMaximizeButton { get { return Maximize != Rectangle.Empty; } }
        /// <summary>
        /// The border strips are only assigned when both the frame and the content element exist.
        /// Otherwise they keep the values from the previous call.
        /// </summary>
        internal Rectangle LeftBorder { get; private set; }
        internal Rectangle RightBorder { get; private set; }
        internal Rectangle TopBorder { get; private set; }
        internal Rectangle BottomBorder { get; private set; }
        protected internal void SetHasShadow(bool value) {
            this.HasShadow = value;
        }
        public void UpdateRootContentBounds(DxHtmlRootElement html, ScaleHelper scaleDpi) {
            DxHtmlElement elemFrame = html.FindElementById("frame");
            Frame = elemFrame == null ? Rectangle.Empty : elemFrame.AbsoluteBounds;
            DxHtmlElement elemContent = html.FindElementById("content");
            this.Content = elemContent == null ? Rectangle.Empty : elemContent.AbsoluteBounds;

            if(elemContent == null || elemFrame == null) return;
            // A single strip width of 8 is DPI-scaled on the horizontal axis and used for all four
            // sides.
            int borderSize = scaleDpi.ScaleHorizontal(8);

            // The outer edge lies one strip width outside the frame, clipped to the root's 0..Size
            // range.
            int left = Math.Max(Frame.X - borderSize, 0);
            int right = Math.Min(Frame.Right + borderSize, html.Size.Width);
            int bottom = Math.Min(Frame.Bottom + borderSize, html.Size.Height);
            int top = Math.Max(Frame.Y - borderSize, 0);

            // Each strip spans from the outer edge inward to the content edge, but never more than
            // one strip width inside the frame. Example: root 600x500, frame (10,10,500,400),
            // content X 12, width 8. Then left=2, top=2, right=518, bottom=418, and LeftBorder
            // spans x from 2 to min(12,18)=12. Top and bottom strips span the full clipped width,
            // so they overlap the side strips at the corners.
            LeftBorder = Rectangle.FromLTRB(left, top, Math.Min(Content.X, Frame.X + borderSize), bottom);
            RightBorder = Rectangle.FromLTRB(Math.Max(Content.Right, Frame.Right - borderSize), top, right, bottom);
            TopBorder = Rectangle.FromLTRB(left, top, right, Math.Min(Content.Y, Frame.Y + borderSize));
            BottomBorder = Rectangle.FromLTRB(left, Math.Max(Content.Bottom, Frame.Bottom - borderSize), right, bottom);
        }
        public void UpdateButtonsBounds(DxHtmlRootElement html) {
            // Looks up the icon and each caption button by id; a missing id yields Rectangle.Empty
            // for that slot.
            DxHtmlElement icon = html.FindElementById("icon");
            Icon = icon == null ? Rectangle.Empty : icon.AbsoluteBounds;

            DxHtmlElement elemClose = html.FindElementById("closebutton");
            Close = elemClose == null ? Rectangle.Empty : elemClose.AbsoluteBounds;

            DxHtmlElement elemMaximize = html.FindElementById("maximizebutton");
            Maximize = elemMaximize == null ? Rectangle.Empty : elemMaximize.AbsoluteBounds;

            DxHtmlElement elemMinimize = html.FindElementById("minimizebutton");
            Minimize = elemMinimize == null ? Rectangle.Empty : elemMinimize.AbsoluteBounds;

            DxHtmlElement elemHelp = html.FindElementById("helpbutton");
            Help = elemHelp == null ? Rectangle.Empty : elemHelp.AbsoluteBounds;
        }
    }

}
