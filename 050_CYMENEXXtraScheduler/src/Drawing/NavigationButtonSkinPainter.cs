/*
 * Paints navigation buttons from skin elements of the current look and feel. Borders are
 * zero-width and draw nothing, and paddings, gap, image and minimum size come from the skin, so
 * the skin image supplies the whole frame. DrawBackground draws the button element and then the
 * arrow element with the same image index; the arrow is drawn there because DrawImageItem is
 * empty. For colorized buttons, elements recolored to the resource color are taken from the
 * button's colored element cache.
 */
using System;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Drawing {
	public class NavigationButtonSkinPainter : NavigationButtonPainter {
		UserLookAndFeel lookAndFeel;
		public NavigationButtonSkinPainter(bool isRightToLeft, UserLookAndFeel lookAndFeel)
			: base(isRightToLeft) {
			this.lookAndFeel = lookAndFeel;
		}
		/// <summary>
		/// Read from the skin option OptPaintResourceHeaderWithResourceColor, unlike the base,
		/// which never caches.
		/// </summary>
		public override bool CanCacheSkinElementInfo {
			get { return SkinPainterHelper.GetSkinBooleanProperty(lookAndFeel, SchedulerSkins.OptPaintResourceHeaderWithResourceColor); }
		}
		public virtual bool ShouldPaintHotTrackedWithResourceColor {
			get { return SkinPainterHelper.GetSkinBooleanProperty(lookAndFeel, SchedulerSkins.OptPaintHotTrackedWithResourceColor); }
		}
		public override int GetContentLeftPadding(NavigationButton button) {
			return GetButtonPaddings(button).Left;
		}
		public override int GetContentRightPadding(NavigationButton button) {
			return GetButtonPaddings(button).Right;
		}
		public override int GetContentTopPadding(NavigationButton button) {
			return GetButtonPaddings(button).Top;
		}
		public override int GetContentBottomPadding(NavigationButton button) {
			return GetButtonPaddings(button).Bottom;
		}
		#region BorderPainter overrides
		public override int GetLeftBorderWidth(BorderObjectViewInfo viewInfo) { return 0; }
		public override int GetRightBorderWidth(BorderObjectViewInfo viewInfo) { return 0; }
		public override int GetTopBorderWidth(BorderObjectViewInfo viewInfo) { return 0; }
		public override int GetBottomBorderWidth(BorderObjectViewInfo viewInfo) { return 0; }
		#endregion
		/// <summary>
		/// Holds SchedulerSkinManager.GlobalLock while fetching the element info for the bounds and
		/// recoloring it, so this work is serialized with other code taking the same lock.
		/// </summary>
		public override SkinElementInfo PrepareCachedSkinElementInfo(string skinElementName, Rectangle bounds, Color color) {
			lock(SchedulerSkinManager.GlobalLock) {
				return SkinElementColorer.PaintElementWithColor(GetSkinElementInfo(this.lookAndFeel, skinElementName, bounds), color);
			}
		}
		/// <summary>
		/// Skin content paddings are scaled by ScaleDPI; each of the four padding overrides above
		/// takes one edge from this result.
		/// </summary>
		protected virtual SkinPaddingEdges GetButtonPaddings(NavigationButton button) {
			return GetSkinContentPaddings(this.lookAndFeel, button.SkinElementName, ScaleDPI);
		}
		public override int GetContentVerticalGap(NavigationButton button) {
			return SkinPainterHelper.GetSkinElement(this.lookAndFeel, button.SkinElementName).Properties.GetInteger(SchedulerSkins.PropContentVerticalGap);
		}
		protected internal override Color GetDisplayTextForeColor(NavigationButton button) {
			var element = SkinPainterHelper.GetSkinElement(this.lookAndFeel, button.SkinElementName);
			// Enabled buttons use the element's fore color, and disabled ones use its
			// PropAlternateColor property.
			Color color = button.Enabled ? element.Color.GetForeColor() : element.Properties.GetColor(SchedulerSkins.PropAlternateColor);			
			if(SkinPainterHelper.GetSkinBooleanProperty(this.lookAndFeel, SchedulerSkins.OptUseButtonsTextColorization)) {
				// With text colorization on, the color is shifted the same way the schema's
				// ColorResource01 would shift to the button's resource color.
				return GetReplaceColor(SkinPainterHelper.GetResourceColorSchemaColor(this.lookAndFeel, SchedulerSkins.ColorResource01), color, button.ResourceColor);
			}
			return color;
		}
		/// <summary>
		/// Per channel, scales the old color's distance from 255 by the ratio of the new color's
		/// distance to the base color's. For example, base R 55, new R 155 and old R 15 give a
		/// coefficient of 100/200 = 0.5 and a result of 255 - 240 * 0.5 = 135. Results clamp to
		/// 0..255, and alpha is kept from the old color. A base channel of 255 makes the divisor
		/// zero, so the float coefficient becomes infinite or NaN instead of throwing.
		/// </summary>
		public static Color GetReplaceColor(Color baseColor, Color oldColor, Color newColor) {
			float rCoef = (newColor.R / (float)255 - 1) / (baseColor.R / (float)255 - 1);
			float gCoef = (newColor.G / (float)255 - 1) / (baseColor.G / (float)255 - 1);
			float bCoef = (newColor.B / (float)255 - 1) / (baseColor.B / (float)255 - 1);
			int r = Math.Max(0, Math.Min(255, (int)(255 + (oldColor.R - 255) * rCoef)));
			int g = Math.Max(0, Math.Min(255, (int)(255 + (oldColor.G - 255) * gCoef)));
			int b = Math.Max(0, Math.Min(255, (int)(255 + (oldColor.B - 255) * bCoef)));
			return Color.FromArgb((int)oldColor.A, r, g, b);
		}
		protected override void DrawBackground(GraphicsCache cache, NavigationButton button) {
			SkinElementInfo info;
			if(ShouldUseCachedSkinElement(button)) {
				info = button.ColoredSkinElementCache.GetColoredSkinElementInfo(button.SkinElementName, button.ResourceColor, this.lookAndFeel, button.Bounds);
			} else {
				info = GetSkinElementInfo(this.lookAndFeel, button.SkinElementName, button.Bounds);
			}
			// The same index selects the image for both the button element and the arrow element.
			int index = button.CalculateImageIndex();
			info.ImageIndex = index;
			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, info);
			DrawArrowElement(cache, button, index);
		}
		protected internal virtual void DrawArrowElement(CYMENEX.Utils.Drawing.GraphicsCache cache, NavigationButton button, int index) {
			// Buttons without an image item get no arrow.
			if(button.ImageItem == null) return;
			SkinElementInfo itemInfo;
			if(button.ImageItem != null && ShouldUseCachedSkinElement(button)) {
				itemInfo = button.ColoredSkinElementCache.GetColoredSkinElementInfo(button.SkinArrowElementName, button.ResourceColor, this.lookAndFeel, button.ImageItem.Bounds);
			} else {
				itemInfo = GetSkinElementInfo(this.lookAndFeel, button.SkinArrowElementName, button.ImageItem.Bounds);
			}
			itemInfo.ImageIndex = index;
			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, itemInfo);
		}
		/// <summary>
		/// Uses the recolored cache only for colorized buttons that have a cache. Disabled or
		/// non-hot-tracked buttons always use it. A hot-tracked enabled button uses it only when
		/// OptPaintHotTrackedWithResourceColor is set; otherwise it gets the plain element.
		/// </summary>
		protected virtual bool ShouldUseCachedSkinElement(NavigationButton button) {
			if(!button.ShouldColorize || button.ColoredSkinElementCache == null)
				return false;
			if(!button.Enabled || !button.HotTrackedInternal)
				return true;
			return ShouldPaintHotTrackedWithResourceColor;
		}
		/// <summary>
		/// Falls back to the base default image, and below to a count of 1, when the skin has no
		/// arrow element.
		/// </summary>
		protected internal override Image GetButtonImage(NavigationButton button) {
			SkinElement element = SkinPainterHelper.GetSkinElement(this.lookAndFeel, button.SkinArrowElementName);
			if(element == null)
				return base.GetButtonImage(button);
			return element.Image.Image;
		}
		protected internal override int GetButtonImageCount(NavigationButton button) {
			SkinElement element = SkinPainterHelper.GetSkinElement(this.lookAndFeel, button.SkinArrowElementName);
			if(element == null)
				return base.GetButtonImageCount(button);
			return element.Image.ImageCount;
		}
		/// <summary>
		/// Passes the skin element's minimum bounds size and the preliminary image size to
		/// MathUtils.Max.
		/// </summary>
		protected internal override Size CalculateObjectMinSize(GraphicsCache cache, NavigationButton button, NavigationButtonPreliminaryLayoutResult preliminaryLayout) {
			SkinElementInfo info = GetSkinElementInfo(this.lookAndFeel, button.SkinElementName);
			return Native.MathUtils.Max(ObjectPainter.CalcObjectMinBounds(cache, SkinElementPainter.Default, info).Size, preliminaryLayout.ImageSize);
		}
		protected internal override void DrawImageItem(CYMENEX.Utils.Drawing.GraphicsCache cache, ViewInfoImageItem item) {
		}
		protected override void DrawLeftBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
		protected override void DrawTopBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
		protected override void DrawRightBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
		protected override void DrawBottomBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
	}
}
