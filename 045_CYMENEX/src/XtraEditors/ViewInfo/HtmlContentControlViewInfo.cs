/*
 * Lays out an HTML/CSS template inside a control and supplies the template with images and display
 * text from the owner's data controller. Calc takes the bounds minus the scaled padding as the
 * client area and lays out the root element, which is created on first use from the template and
 * styles. It then picks the scroll bars the content needs, lays out again at the reduced size, and
 * places the element by the scroll offsets. SetDirty empties Bounds so that the next Calc lays out
 * again; a Calc with an unchanged size only moves the element.
 */
using CYMENEX.Data;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.DirectXPaint;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Html.Base;
using CYMENEX.Utils.Html.ViewInfo;
using CYMENEX.Utils.Svg;
using CYMENEX.Utils.Text;
using CYMENEX.XtraEditors.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ScaleHelper = CYMENEX.Utils.DPI.ScaleHelper;
namespace CYMENEX.XtraEditors.ViewInfo {
	public class HtmlContentControlViewInfo : IStringSvgImageProvider, IStringImageProvider, IBindingValueProvider, IGraphicsInfoOwner {
		//fields
		const int minDesignLinkPadding = 30;
		ControlGraphicsInfo gInfo = null;
		ControlGraphicsInfo GInfo { get { return gInfo; } }
		/// <summary>
		/// Ids disabled through SetEnabledState. They are applied again on every layout, so they
		/// still hold after ClearHtmlElement drops and recreates the element.
		/// </summary>
		HashSet<string> disabledElementsQueue = new HashSet<string>();
		CssParser customParser = new CssParser();

		#region ctor/prop
		public HtmlContentControlViewInfo(IHtmlContentControl owner) {
			this.Owner = owner;
			this.PaintAppearance = CreatePaintAppearance();
			this.gInfo = new ControlGraphicsInfo(this);
		}
		public CYMENEX.Utils.AppearanceObject PaintAppearance { get; }
		public bool IsReady { get; internal set; }
		protected internal IHtmlContentControl Owner { get; set; }
		public DxHtmlRootElement Element { get; set; }
		public Rectangle Bounds { get; set; }
		public Rectangle ClientRectangle { get; set; }
		public Rectangle DisplayRect { get; set; }
		public Rectangle DesignLinkBounds { get; set; }
		public HtmlContentControlDataController DataController { get { return Owner.Data.DataController; } }
		#endregion

		protected virtual CYMENEX.Utils.AppearanceObject CreatePaintAppearance() { return new FrozenAppearance(); }

		public DxHtmlHitInfo CalcHitInfo(Point location) {
			if(Element != null)
				return Element.CalcHitInfo(location);
			return null;
		}
		public void Release() {
			if(PaintAppearance != null)
				PaintAppearance.Dispose();
			if(Element != null)
				Element.Release();
		}
		/// <summary>
		/// Borrows a graphics cache from GInfo for the layout and releases it in finally, even when
		/// the layout throws.
		/// </summary>
		public void Calc(Rectangle bounds) {
			var cache = GInfo.AddGraphicsCache();
			try {
				Calc(cache, bounds);
			}
			finally {
				GInfo.ReleaseGraphicsCache();
			}
		}
		/// <summary>
		/// Lays out at the preferred width minus horizontal padding, with zero height, then adds
		/// the padding back. For example, width 200 with padding 10 on each side lays out at 180;
		/// an 180x50 element returns 200x70. SetDirty runs afterwards because this layout ignored
		/// the current Bounds.
		/// </summary>
		public Size CalcBestSize(int preferredWidth) {
			var cache = GInfo.AddGraphicsCache();
			try {
				var owner = (HtmlContentControl)Owner;
				var padding = owner.ScaleDPI.ScalePadding(owner.Padding);
				CalcHtmlText(cache, new Size(preferredWidth - padding.Horizontal, 0));
				return Element.Size + new Size(padding.Horizontal, padding.Vertical);
			}
			finally {
				GInfo.ReleaseGraphicsCache();
				SetDirty();
			}
		}
		public void Calc(GraphicsCache cache, Rectangle bounds) {
			UpdatePaintAppearance();
			// An unchanged size means the layout is still valid, so only the position is updated.
			// After SetDirty, Bounds is empty, so a zero-size bounds also returns here without
			// layout and IsReady stays false.
			if(bounds.Size == Bounds.Size) {
				UpdateElementLocation();
				return;
			}
			Bounds = bounds;
			ClientRectangle = CalcClientRectangle();
			CalcCore(cache);
			// Mirrors DisplayRect inside Bounds for right-to-left: with Bounds 0..300 and
			// DisplayRect X 10, width 270 (right edge 280), the new X is 20.
			if(Owner.IsRightToLeft)
				DisplayRect = new Rectangle(Bounds.Right - DisplayRect.Right, DisplayRect.Y, DisplayRect.Width, DisplayRect.Height);
			UpdateElementLocation();
			CalcDesignLinkBounds(cache);
			IsReady = true;
		}

		public bool IsDesignMode {
			get {
				var owner = Owner as Control;
				return owner != null && owner.Site != null && owner.Site.DesignMode;
			}
		}

		private void CalcDesignLinkBounds(GraphicsCache cache) {
			if(!IsDesignMode) return;
			Rectangle bounds = Bounds;
			// The link needs at least 30 pixels of width left after 60 DPI-scaled pixels, which is
			// 90 pixels at scale 1. It is shown only when the template is empty.
			if(bounds.Width - (int)(60 * DpiProvider.Default.DpiScaleFactor) < minDesignLinkPadding || !ShouldShowDesignerLink) {
				DesignLinkBounds = Rectangle.Empty;
				return;
			}
			using(var appearance = new AppearanceObject()) {
				appearance.TextOptions.WordWrap = CYMENEX.Utils.WordWrap.NoWrap;
				appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Center;
				Size size = appearance.CalcTextSize(cache, DesignLinkText, 0).ToSize();
				int height = size.Height;
				if(height + minDesignLinkPadding > bounds.Height) {
					DesignLinkBounds = Rectangle.Empty;
					return;
				}
				// Centers the text within the bounds. With height 100 and text height 20, y = Y +
				// 60 - 20 = Y + 40. X is measured from zero, not from Bounds.X.
				DesignLinkBounds = new Rectangle(
					x: (bounds.Width - size.Width) / 2,
					y: bounds.Y + (bounds.Height + height) / 2 - size.Height,
					width: size.Width,
					height: size.Height
				);
			}
		}
		internal bool ShouldShowDesignerLink => string.IsNullOrEmpty(Owner.Template);
		/// <summary>
		/// Only an HtmlContentControl owner has its padding subtracted; any other owner uses the
		/// full Bounds.
		/// </summary>
		protected virtual Rectangle CalcClientRectangle() {
			return Owner is HtmlContentControl ? CalcClientRectangleCore() : Bounds;
		}
		private void UpdateElementLocation() {
			if(Element == null) return;
			// Shifts the element up and left by the scroll offsets from the DisplayRect origin and
			// stores the same offsets in its view info.
			Element.Location = new Point(DisplayRect.X - Owner.ScrollInfo.ScrollHOffset, DisplayRect.Y - Owner.ScrollInfo.ScrollVOffset);
			Element.ViewInfo.ScrollOffset = new Point(Owner.ScrollInfo.ScrollHOffset, Owner.ScrollInfo.ScrollVOffset);
		}
		Rectangle CalcClientRectangleCore() {
			HtmlContentControl cControl = (HtmlContentControl)Owner;
			Padding padding = cControl.Padding;
			padding = cControl.ScaleDPI.ScalePadding(padding);
			Rectangle clRect = Bounds;
			clRect.X += padding.Left;
			clRect.Width -= padding.Horizontal;
			clRect.Y += padding.Top;
			clRect.Height -= padding.Vertical;
			return clRect;
		}
		protected virtual void UpdatePaintAppearance() {
			AppearanceHelper.Combine(PaintAppearance, new AppearanceObject[] { Owner.Appearance}, Owner.DefaultAppearance);
		}
		/// <summary>
		/// First lays out at the full client size; scroll bars are considered only when AutoScroll
		/// is on.
		/// </summary>
		protected virtual void CalcCore(GraphicsCache cache) {
			CalcHtmlText(cache, ClientRectangle.Size);
			bool hScroll = Element.Size.Width > ClientRectangle.Width && Owner.AutoScroll;
			bool vScroll = Element.Size.Height > ClientRectangle.Height && Owner.AutoScroll;
			Rectangle clRect = ClientRectangle;
			if(!hScroll && !vScroll) {
				DisplayRect = clRect;
				Owner.ScrollInfo.ResetScroll();
				return;
			}
			int hScrollHeight = Owner.ScrollInfo.HScrollBarDisplayHeight;
			int vScrollWidth = Owner.ScrollInfo.VScrollBarDisplayWidth;
			if(hScroll & vScroll) {
				ShowAllScroll(cache);
				return;
			}
			if(hScroll) {
				Owner.ScrollInfo.SetHScrollVisibility(true);
				// A horizontal bar takes height, so the content is laid out again at the reduced
				// height and may now overflow vertically.
				CalcHtmlText(cache, new Size(ClientRectangle.Width, ClientRectangle.Height - hScrollHeight));
				vScroll = Element.Size.Height > ClientRectangle.Height - hScrollHeight;
				Owner.ScrollInfo.SetVScrollVisibility(vScroll);
			}
			// vScroll may have just been set by the horizontal branch. The narrower relayout can
			// in turn overflow horizontally, which is why both bars are checked once more below.
			if(vScroll) {
				Owner.ScrollInfo.SetVScrollVisibility(true);
				CalcHtmlText(cache, new Size(ClientRectangle.Width - vScrollWidth, ClientRectangle.Height));
				hScroll = Element.Size.Width > ClientRectangle.Width - vScrollWidth;
				Owner.ScrollInfo.SetHScrollVisibility(hScroll);
			}
			if(hScroll && vScroll) {
				ShowAllScroll(cache);
				return;
			}
			// Exactly one bar is visible here, and only that bar's size is taken from the display
			// area.
			DisplayRect = new Rectangle(clRect.X, clRect.Y, clRect.Width - (vScroll ? vScrollWidth : 0), clRect.Height - (hScroll ? hScrollHeight : 0));
			UpdateScroll();
		}
		void ShowAllScroll(GraphicsCache cache) {
			int hScrollHeight = Owner.ScrollInfo.HScrollBarDisplayHeight;
			int vScrollWidth = Owner.ScrollInfo.VScrollBarDisplayWidth;
			Rectangle clRect = ClientRectangle;
			DisplayRect = new Rectangle(clRect.X, clRect.Y, clRect.Width - vScrollWidth, clRect.Height - hScrollHeight);
			CalcHtmlText(cache, new Size(clRect.Size.Width - vScrollWidth, clRect.Size.Height - hScrollHeight));
			Owner.ScrollInfo.SetHScrollVisibility(true);
			Owner.ScrollInfo.SetVScrollVisibility(true);
			UpdateScroll();
		}
		private void UpdateScroll() {
			Owner.ScrollInfo.Update(Element.ViewInfo.Bounds);
		}
		/// <summary>
		/// Every layout call passes through here, so the enabled state and queued disabled ids are
		/// applied before each Element.Calc.
		/// </summary>
		private void CalcHtmlText(GraphicsCache cache, Size size) {
			if(Element == null) Element = CreateHtmlElement();
			using(var wrapper = new GraphicsCacheDxHtmlWrapper(cache, ((ISupportLookAndFeel)Owner).LookAndFeel)) {
				if(Element.Disabled != !Owner.Enabled) Element.Disabled = !Owner.Enabled;
				if(disabledElementsQueue.Count > 0) {
					// Only disables: a re-enabled id is removed from the queue, and
					// SetEnabledState clears its flag directly.
					Element.ForEach(x => x.Disabled = true, x => disabledElementsQueue.Contains(x.Id));
				}
				Element.Calc(wrapper, Point.Empty, size, PaintAppearance.GetFont(), PaintAppearance.GetForeColor());
			}
		}
		/// <summary>
		/// Applies the change at once when the element exists and repaints only its absolute
		/// bounds. Otherwise the queue takes effect on the next layout.
		/// </summary>
		internal void SetEnabledState(string elementID, bool isEnabled) {
			if(isEnabled)
				disabledElementsQueue.Remove(elementID);
			else
				disabledElementsQueue.Add(elementID);
			var element = Element?.FindElementById(elementID);
			if(element != null) {
				element.Disabled = !isEnabled;
				Owner.Invalidate(element.AbsoluteBounds, false);
			}
		}
		private DxHtmlRootElement CreateHtmlElement() {
			// Styles go through the instance's own CssParser. Errors from the shared HTML parser
			// and this CSS parser are then passed to the owner if it implements
			// IStyleExceptionProvider.
			var elem = Owner.Context.Get(Owner.Template, customParser.Parse(Owner.Styles), Owner);
			OnExceptionsReady(DxHtmlParser.Default.Exceptions, customParser.Exceptions);
			elem.RepositoryHelper = new DxHtmlRepositoryProvider((HtmlContentControl)Owner, ((HtmlContentControl)Owner).DxHtmlContainerHelper);
			return elem;
		}
		void OnExceptionsReady(IEnumerable<DxHtmlException> htmlExceptions, IEnumerable<DxHtmlException> cssExceptions) {
			var owner = Owner as IStyleExceptionProvider;
			if(owner != null)
				owner.UpdateExceptions(new ExceptionsUpdatedEventArgs(htmlExceptions, cssExceptions));
		}
		protected virtual int ControllerRow {
			get { return DataController.CurrentControllerRow; }
		}

		public static readonly string DesignLinkText = "Edit Template";

		#region IGraphicsInfoOwner
		IDirectXClient IGraphicsInfoOwner.DirectXClient {
			get { return Owner as IDirectXClient; }
		}
		ScaleHelper IGraphicsInfoOwner.ScaleDPI { get { return Owner.ScaleDPI; } }
		#endregion

		#region IStringImageProvider
		System.Drawing.Image IStringImageProvider.GetImage(string id) {
			return GetImageCore(id);
		}
		/// <summary>
		/// The id names a column whose current-row value is read. An Image is returned as is, an
		/// SvgImage is rendered with a null argument, and anything else or an unknown column gives
		/// null.
		/// </summary>
		protected virtual System.Drawing.Image GetImageCore(string id) {
			var col = DataController.Columns[id];
			if(col == null) return null;
			object obj = DataController.GetRowValue(ControllerRow, col.Index);
			var img = obj as Image;
			if(img != null) return img;
			if(obj is SvgImage)
				return (obj as SvgImage).Render(null);
			return null;
		}
		/// <summary>
		/// The SVG lookup returns null for every id.
		/// </summary>
		Image IStringSvgImageProvider.GetImage(string id, CYMENEX.Utils.Design.ISvgPaletteProvider palette) {
			return null;
		}

		#endregion

		#region IBindingValueProvider
		object IBindingValueProvider.GetValue(string bindingId) {
			return GetValueCore(bindingId);
		}
		/// <summary>
		/// Returns the display text, not the raw value, of the named column in the current row, or
		/// null if there is no such column.
		/// </summary>
		protected virtual object GetValueCore(string bindingId) {
			var info = DataController.Columns[bindingId];
			if(info == null) return null;
			return DataController.GetRowDisplayText(ControllerRow, info.Index);
		}
		#endregion
		/// <summary>
		/// Emptying Bounds makes the size check in Calc fail for any non-empty size, so the next
		/// Calc redoes the full layout.
		/// </summary>
		public void SetDirty() {
			IsReady = false;
			Bounds = Rectangle.Empty;
		}
		public void ClearHtmlElement() {
			Element = null;
			SetDirty();
		}
		/// <summary>
		/// A focus change alters how the element is drawn, so the layout is marked dirty; without
		/// an element nothing happens.
		/// </summary>
		public void SetFocused(bool value) {
			if(Element == null)
				return;
			if(value)
				Element.ShowFocus();
			else
				Element.HideFocus();
			SetDirty();
		}
	}
}
