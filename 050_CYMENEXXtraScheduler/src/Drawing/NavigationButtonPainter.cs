/*
 * Base painter for scheduler navigation buttons. Draw skips invisible buttons and merges the state
 * appearance into the button once. It then raises the control's custom-draw event and runs the
 * default drawing only when no handler marks it handled. Default drawing paints the background,
 * the inherited borders and then each item, with items calling back through IViewInfoItemPainter.
 * Border widths, paddings, image count and minimum size are virtual so style subclasses can
 * replace them.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Threading;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Drawing {
	public abstract class NavigationButtonPainter : BorderObjectPainter, IViewInfoItemPainter {
		protected NavigationButtonPainter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		/// <summary>
		/// Defaults to no skin element caching; PrepareCachedSkinElementInfo likewise returns null
		/// here.
		/// </summary>
		public virtual bool CanCacheSkinElementInfo { get { return false; } }
		public virtual int HorizontalOverlap { get { return 1; } }
		#region BorderPainter overrides
		public override int GetLeftBorderWidth(BorderObjectViewInfo viewInfo) { return 1; }
		public override int GetRightBorderWidth(BorderObjectViewInfo viewInfo) { return 1; }
		public override int GetTopBorderWidth(BorderObjectViewInfo viewInfo) { return 1; }
		public override int GetBottomBorderWidth(BorderObjectViewInfo viewInfo) { return 1; }
		#endregion
		#region GetButtonPadding
		/// <summary>
		/// Content padding on each side and the vertical gap between content items default to 2
		/// pixels.
		/// </summary>
		public virtual int GetContentLeftPadding(NavigationButton button) { return 2; }
		public virtual int GetContentRightPadding(NavigationButton button) { return 2; }
		public virtual int GetContentTopPadding(NavigationButton button) { return 2; }
		public virtual int GetContentBottomPadding(NavigationButton button) { return 2; }
		public virtual int GetContentVerticalGap(NavigationButton button) { return 2; }
		#endregion
		#region PrepareCachedSkinElementInfo
		public virtual SkinElementInfo PrepareCachedSkinElementInfo(string skinElementName, Rectangle bounds, Color color) {
			return null;
		}
		#endregion
		#region Draw
		public virtual void Draw(GraphicsCache cache, NavigationButton button, SchedulerControl control) {
			if(!button.Visible)
				return;
			// Wraps the default drawing so a custom-draw handler can invoke it itself through the
			// event args.
			DefaultDrawDelegate defaultDrawButton = ()  => {
				DrawCore(cache, button); 
			};
			// Runs before the event so handlers already see the combined appearance.
			UpdateAppearance(button);
			if(this.RaiseCustomDrawNavigationButton(cache, button, control, defaultDrawButton)) return;
			defaultDrawButton();
		}
		#endregion
		protected internal virtual Color GetDisplayTextForeColor(NavigationButton button) {
			return button.Appearance.ForeColor;
		}
		protected internal virtual void CalculateDisplayTextForeColor(NavigationButton button) {
			ViewInfoVerticalTextItem textItem = button.DisplayTextItem;
			if(textItem == null)
				return;
			textItem.Appearance.ForeColor = GetDisplayTextForeColor(button);
		}
		protected internal virtual bool RaiseCustomDrawNavigationButton(GraphicsCache cache, NavigationButton button, SchedulerControl control, DefaultDrawDelegate defaultDrawDelegate) {
			// The cache is attached only while the event runs and is cleared in finally, even if a
			// handler throws.
			button.Cache = cache;
			try {
				CustomDrawObjectEventArgs e = new CustomDrawObjectEventArgs(button, button.Bounds, defaultDrawDelegate,
					null,
					control.Appearance.NavigationButton, control.LookAndFeel, control.HtmlImages);
				control.RaiseCustomDrawNavigationButton(e);
				return e.Handled;
			}
			finally {
				button.Cache = null;
			}
		}
		protected internal virtual Image GetButtonImage(NavigationButton button) {
			return button.DefaultImage;
		}
		protected internal virtual int GetButtonImageCount(NavigationButton button) {
			return 1;
		}
		/// <summary>
		/// The base imposes no minimum size.
		/// </summary>
		protected internal virtual Size CalculateObjectMinSize(GraphicsCache cache, NavigationButton button, NavigationButtonPreliminaryLayoutResult preliminaryLayout) {
			return Size.Empty;
		}
		/// <summary>
		/// Draws the text rotated by VerticalHeaderCaptionRotatedAngle, centered and trimmed with
		/// an ellipsis, using the item's own font and fore brush.
		/// </summary>
		protected internal virtual void DrawVerticalTextItem(GraphicsCache cache, ViewInfoVerticalTextItem item) {
			AppearanceObject appearance = item.Appearance;
			appearance.DrawVString(cache, item.Text, appearance.Font, appearance.GetForeBrush(cache),
				item.Bounds, appearance.GetStringFormat(TextOptions.DefaultOptionsCenteredWithEllipsis), VerticalHeaderCaptionRotatedAngle);
		}
		protected internal virtual void DrawImageItem(CYMENEX.Utils.Drawing.GraphicsCache cache, ViewInfoImageItem item) {
			// Clips to the item bounds so an image larger than them is cut off; the image is drawn
			// at natural size from the top-left corner.
			using(new IntersectClipper(cache, item.Bounds))
				cache.DrawImage(item.Image, item.Bounds.Location);
		}
		/// <summary>
		/// Order matters: borders paint over the background, and items paint over both.
		/// </summary>
		protected virtual void DrawCore(GraphicsCache cache, NavigationButton button) {
			DrawBackground(cache, button);
			DrawBorders(cache, button);
			DrawItems(cache, button.Items);
		}
		protected virtual void DrawBackground(CYMENEX.Utils.Drawing.GraphicsCache cache, NavigationButton button) {
			button.Appearance.DrawBackground(cache, button.Bounds);
		}
		protected virtual void DrawItems(CYMENEX.Utils.Drawing.GraphicsCache cache, ViewInfoItemCollection items) {
			int count = items.Count;
			for(int i = 0; i < count; i++) {
				items[i].Draw(cache, this);
			}
		}
		private void UpdateAppearance(NavigationButton button) {
			// Atomically sets the flag from 0 to 1, so only the caller that finds it 0 merges the
			// appearance; later draws skip this block while the flag stays 1.
			if(Interlocked.CompareExchange(ref button.IsAppearanceCalculated, 1, 0) == 0) {
				AppearanceObject appearance = CalcActualButtonAppearance(button);
				button.Appearance.Combine(appearance);
				// Items are combined after the button so they inherit its merged values; items
				// that are not ViewInfoAppearanceItem are skipped.
				CalculateButtonItemsAppearance(button.Items, button.Appearance);
				// Runs after the combine step, so this fore color replaces any value the combine
				// gave the display text item.
				CalculateDisplayTextForeColor(button);
			}
		}
		private void CalculateButtonItemsAppearance(ViewInfoItemCollection items, AppearanceObject appearance) {
			int count = items.Count;
			for(int i = 0; i < count; i++) {
				ViewInfoAppearanceItem item = items[i] as ViewInfoAppearanceItem;
				if(item == null)
					continue;
				item.Appearance.Combine(appearance);
			}
		}
		/// <summary>
		/// Enabled buttons take EnabledAppearance, and disabled ones take DisabledAppearance.
		/// </summary>
		private AppearanceObject CalcActualButtonAppearance(NavigationButton button) {
			return button.Enabled ? button.EnabledAppearance : button.DisabledAppearance;
		}
		/// <summary>
		/// Plain text and horizontal line items draw nothing with this painter.
		/// </summary>
		void IViewInfoItemPainter.DrawTextItem(GraphicsCache cache, ViewInfoTextItem item) {
		}
		void IViewInfoItemPainter.DrawVerticalTextItem(GraphicsCache cache, ViewInfoVerticalTextItem item) {
			DrawVerticalTextItem(cache, item);
		}
		void IViewInfoItemPainter.DrawImageItem(GraphicsCache cache, ViewInfoImageItem item) {
			DrawImageItem(cache, item);
		}
		void IViewInfoItemPainter.DrawHorizontalLineItem(GraphicsCache cache, ViewInfoHorizontalLineItem item) {
		}
	}
}
