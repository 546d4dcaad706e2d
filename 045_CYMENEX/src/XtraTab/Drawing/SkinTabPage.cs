/*
 * Paints skinned tab page headers on any side by first drawing the skin element as if the header
 * sat on top into a shared buffer bitmap. It then rotates or flips that bitmap and copies it into
 * the real bounds. The object-info classes carry the skin element, its bounds and a back color,
 * and report an empty or transparent color as null. DrawObject lets DrawTab temporarily overwrite
 * the args' bounds, restores them, and draws the rotated buffer. Last it restores the buffer's
 * orientation. The tab pane subclass only changes how much extra height goes into the buffer
 * drawing.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraTab.ViewInfo;

namespace CYMENEX.XtraTab.Drawing
{
    using System.Drawing;

    using Skins;

    public abstract class ColoredTabSkinElementInfo : SkinElementInfo
	{
		protected Color colorCore;
		protected ColoredTabSkinElementInfo(SkinElement element, Rectangle bounds) : base(element, bounds)
		{
		}

		/// <summary>
		/// Null when the stored color is Color.Empty or Transparent, so a caller can tell that no
		/// usable color was set.
		/// </summary>
		public Color? Color
		{
			get { return IsEmptyOrTransparent(colorCore) ? (Color?) null : colorCore; }
		}

		public static bool IsEmptyOrTransparent(Color color)
		{
			return color.IsEmpty || color == System.Drawing.Color.Transparent;
		}
	}

	public class SkinPageClientObjectInfo : ColoredTabSkinElementInfo
	{
		public SkinPageClientObjectInfo(SkinElement element, Rectangle bounds, Color color) : base(element, bounds)
		{
			colorCore = color;
		}
		public static Color CalcColor(BaseTabPageViewInfo pInfo)
		{
			return pInfo.PaintAppearance.BackColor;
		}
	}

	public class SkinTabPageObjectInfo : ColoredTabSkinElementInfo
	{
		TabHeaderLocation headerLocation;
		AppearanceObject appearance;
		BaseTabPageViewInfo pageViewInfo;

		public SkinTabPageObjectInfo(SkinElement element, BaseTabPageViewInfo pInfo) : base(element, pInfo.Bounds)
		{
			headerLocation = TabHeaderLocation.Top;
			appearance = pInfo.PaintAppearance;
			colorCore = CalcColor(pInfo);
			pageViewInfo = pInfo;

			State = pInfo.PageState;
		}
		public BaseTabPageViewInfo PageViewInfo { get { return pageViewInfo; } }
		public AppearanceObject Appearance { get { return appearance; } }
		public TabHeaderLocation HeaderLocation { get { return headerLocation; } set { headerLocation = value; } }

		/// <summary>
		/// Starts from the page's painted back color. A selected page falls back to Empty when
		/// neither the control-wide nor the page's HeaderActive appearance yields a color. A hot
		/// page does the same with HeaderHotTracked. The selected test checks a bit, but the hot
		/// test needs PageState to equal Hot exactly.
		/// </summary>
		public static Color CalcColor(BaseTabPageViewInfo pInfo)
		{
			Color res = pInfo.PaintAppearance.GetBackColor(pInfo.Page.TabControl.LookAndFeel);
			if(((pInfo.PageState & ObjectState.Selected) != 0) && pInfo.ViewInfo != null)
			{
				Color colorActive = pInfo.ViewInfo.Properties.AppearancePage.HeaderActive.GetBackColor(pInfo.Page.TabControl.LookAndFeel);
                Color pageColor = pInfo.Page.Appearance != null ? pInfo.Page.Appearance.HeaderActive.GetBackColor(pInfo.Page.TabControl.LookAndFeel) : System.Drawing.Color.Empty;
				if(IsEmptyOrTransparent(colorActive) && IsEmptyOrTransparent(pageColor))
					res = System.Drawing.Color.Empty;
			}

			if(pInfo.PageState == ObjectState.Hot && pInfo.ViewInfo != null)
			{
				Color colorHighlight = pInfo.ViewInfo.Properties.AppearancePage.HeaderHotTracked.GetBackColor(pInfo.Page.TabControl.LookAndFeel);
				Color pageColor = pInfo.Page.Appearance != null ? pInfo.Page.Appearance.HeaderHotTracked.GetBackColor(pInfo.Page.TabControl.LookAndFeel) : System.Drawing.Color.Empty;
				if(IsEmptyOrTransparent(colorHighlight) && IsEmptyOrTransparent(pageColor))
					res = System.Drawing.Color.Empty;
			}

			return res;
		}
	}

	public class SkinTabPagePainter : ObjectPainter
	{
		public static readonly SkinTabPagePainter Default = new SkinTabPagePainter();

		public override Rectangle GetObjectClientRectangle(ObjectInfoArgs e)
		{
			SkinTabPageObjectInfo info = e as SkinTabPageObjectInfo;
			Rectangle client = SkinElementPainter.Default.GetObjectClientRectangle(e);
			switch (info.HeaderLocation)
			{
				case TabHeaderLocation.Right:
					// Rotates the top-oriented margins a quarter turn. With margins left 1, top 2,
					// right 3, bottom 4, the result has insets left 4, top 1, right 2, bottom 3.
					client = Rectangle.FromLTRB(e.Bounds.Left + (e.Bounds.Bottom - client.Bottom), e.Bounds.Top + (client.Left - e.Bounds.Left), e.Bounds.Right + (e.Bounds.Top - client.Top), e.Bounds.Bottom + (client.Right - e.Bounds.Right));
					break;
				case TabHeaderLocation.Bottom:
					// Keeps the horizontal span and swaps the top and bottom margins, matching the
					// vertical flip used when drawing.
					client = Rectangle.FromLTRB(client.X, e.Bounds.Top + (e.Bounds.Bottom - client.Bottom), client.Right, e.Bounds.Bottom + (e.Bounds.Top - client.Top));
					break;
				case TabHeaderLocation.Left:
					// With top-oriented margins left 1, top 2, right 3, bottom 4, the insets
					// become left 2, top 3, right 4, bottom 1.
					client = Rectangle.FromLTRB(e.Bounds.Left + (client.Top - e.Bounds.Top), e.Bounds.Top + (e.Bounds.Right - client.Right), e.Bounds.Right + (client.Bottom - e.Bounds.Bottom), e.Bounds.Bottom + (e.Bounds.Left - client.Left));
					break;

			}
			return client;
		}
		public override Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e, Rectangle client)
		{
			return SkinElementPainter.Default.CalcBoundsByClientRectangle(e, client);
		}

        internal int ScaleHorizontal(SkinTabPageObjectInfo e, int width)
        {
            // Uses the tab view info's scaling when the page view info is reachable, otherwise the
            // default DPI factor.
            int? value = e?.PageViewInfo?.ViewInfo.ScaleHorizontal(width);
            return value ?? ScaleUtils.ScaleHorizontal(width, DpiProvider.Default.DpiScaleFactor);
        }

        internal int ScaleVertical(SkinTabPageObjectInfo e, int height)
        {
            int? value = e?.PageViewInfo?.ViewInfo.ScaleVertical(height);
            return value ?? ScaleUtils.ScaleVertical(height, DpiProvider.Default.DpiScaleFactor);
        }
        

        protected virtual void DrawTab(ObjectInfoArgs e)
        {
            SkinTabPageObjectInfo info = e as SkinTabPageObjectInfo;
            Size size = e.Bounds.Size;
            // Side headers are drawn in top orientation and rotated later, so the buffer takes the
            // bounds with width and height swapped.
            if (info.HeaderLocation == TabHeaderLocation.Left || info.HeaderLocation == TabHeaderLocation.Right)
            {
                size.Width = e.Bounds.Height;
                size.Height = e.Bounds.Width;
            }

            bool correctByRTL = SkinElementPainter.CorrectByRTL &&
                                (info.HeaderLocation == TabHeaderLocation.Top ||
                                 info.HeaderLocation == TabHeaderLocation.Bottom);
            if (correctByRTL)
            {
                // Under RTL correction, horizontal headers get a buffer two scaled pixels wider,
                // which DrawObject copies back out.
                size.Width += ScaleHorizontal(info, 2);
            }
            BitmapRotate.CreateBufferBitmap(size, true);
            if (correctByRTL)
            {
                // Bounds are now in buffer coordinates. Height is extended by the increment past
                // the buffer height, so the element's lower edge falls outside the buffer.
                e.Bounds = new Rectangle(GetPageHeightIncrement(info), 0, size.Width - ScaleHorizontal(info, 2),
                    size.Height + GetPageHeightIncrement(info));
            }
            else
            {
                e.Bounds = new Rectangle(0, 0, size.Width, size.Height + GetPageHeightIncrement(info));
            }

            bool correct = SkinElementPainter.CorrectByRTL;
            // RTL correction is switched off while drawing into the buffer, and the finally block
            // restores it even if painting throws.
            SkinElementPainter.CorrectByRTL = false;
            try
            {
                // The buffer cache borrows the target cache's DPI scale only for this draw.
                BitmapRotate.BufferCache.ScaleDPI = info.Cache?.ScaleDPI;
                ObjectPainter.DrawObject(BitmapRotate.BufferCache, SkinElementPainter.Default, info);
                BitmapRotate.BufferCache.ScaleDPI = null;
            }
            finally
            {
                SkinElementPainter.CorrectByRTL = correct;
            }
        }

        /// <summary>
        /// By default adds one scaled pixel of height to the drawn element.
        /// </summary>
        protected virtual int GetPageHeightIncrement(SkinTabPageObjectInfo info)
        {
            return ScaleVertical(info, 1);
        }

        public override void DrawObject(ObjectInfoArgs e)
		{
			SkinTabPageObjectInfo info = e as SkinTabPageObjectInfo;

			// DrawTab overwrites e.Bounds, so the cache and bounds are saved and restored before
			// the buffer is copied to the real position.
			GraphicsCache graphicsCache = e.Cache;
			Rectangle bounds = e.Bounds;
			try
			{
				DrawTab(e);
			}
			finally
			{
				e.Bounds = bounds;
				e.Cache = graphicsCache;
			}
			// Top headers need no transform, Bottom flips vertically, Left rotates 270 degrees and
			// Right rotates 90.
			RotateFlipType rotFlipType = RotateFlipType.RotateNoneFlipNone;
			switch (info.HeaderLocation)
			{
				case TabHeaderLocation.Left:
					rotFlipType = RotateFlipType.Rotate270FlipNone;
					break;
				case TabHeaderLocation.Right:
					rotFlipType = RotateFlipType.Rotate90FlipNone;
					break;
				case TabHeaderLocation.Bottom:
					rotFlipType = RotateFlipType.RotateNoneFlipY;
					break;
			}
			BitmapRotate.RotateBitmap(rotFlipType);
			// After rotation, side headers get their buffer dimensions back in line with the
			// restored bounds, so the source starts at the origin with the bounds' size.
			Rectangle srcRect = new Rectangle(new Point(0, 0), e.Bounds.Size);
            if (SkinElementPainter.CorrectByRTL && (info.HeaderLocation == TabHeaderLocation.Top || info.HeaderLocation == TabHeaderLocation.Bottom))
            {
                srcRect.Width += ScaleHorizontal(info, 2);
                // At 100 percent scale, bounds of (10, 0, 80, 20) become (9, 0, 82, 20), matching
                // the two extra buffer pixels.
                e.Bounds = new Rectangle(e.Bounds.X - ScaleHorizontal(info, 1), e.Bounds.Y, e.Bounds.Width + ScaleHorizontal(info, 2), e.Bounds.Height);
            }
            e.Paint.DrawImage(e.Graphics, BitmapRotate.BufferBitmap, e.Bounds, srcRect, true);
			// Undoes the rotation so the shared buffer is back in its unrotated orientation for
			// the next draw.
			BitmapRotate.RestoreBitmap(rotFlipType);
		}
	}

	public class TabPaneSkinTabPagePainter : SkinTabPagePainter
	{
		public static readonly TabPaneSkinTabPagePainter DefaultTabPane = new TabPaneSkinTabPagePainter();
		public bool HasTabPaneSkin { get; set; }

	    protected override int GetPageHeightIncrement(SkinTabPageObjectInfo info)
	    {
	        // With a tab pane skin, no extra height is added.
	        return HasTabPaneSkin ? 0 : ScaleVertical(info, 1);
	    }
	}
}
