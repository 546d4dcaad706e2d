/*
 * Lays out and paints a navigator control, sizing it around its buttons and, in in-place mode, the
 * skin's background padding. CalcViewInfo asks the buttons for the client size they need and, if
 * it differs, grows the control by its border width and height. The background skin element is
 * resolved lazily and cached in a field until ResetSkinSettings clears it. When the control's own
 * DirectX rendering is off but its parent's is on, painting first copies the parent's DirectX
 * image under the control through a device context.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.DirectXPaint;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraEditors.ViewInfo {
	public class NavigatorControlViewInfo : BaseStyleControlViewInfo {
		private SkinElement backgroundElement;
		public NavigatorControlViewInfo(BaseStyleControl owner) : base(owner) {
		}
		protected override AppearanceDefault CreateDefaultAppearance() {
			return new AppearanceDefault(GetSystemColor(SystemColors.WindowText), GetSystemColor(SystemColors.Window), HorzAlignment.Center);
		}
		public NavigatorBase Navigator { get { return Owner as NavigatorBase; } }
		public NavigatorButtonsBase Buttons { get { return Navigator.ButtonsCore; } }
		/// <summary>
		/// Office2003 and UltraFlat border painters draw the Normal state as Hot; every other state
		/// and painter passes through unchanged.
		/// </summary>
		public override ObjectState CalcBorderState() {
			ObjectState state = State;
			if(state == ObjectState.Normal) {
				if(BorderPainter is Office2003BorderPainter || BorderPainter is UltraFlatBorderPainter) {
					state = ObjectState.Hot;
				}
			}
			return state;
		}
		public override void CalcViewInfo(Graphics g) {
			base.CalcViewInfo(g);
			Size size = ClientRect.Size;
			Buttons.ViewInfo.GInfo.EnsureGraphicsCacheDPI(GInfo.Cache?.ScaleDPI);
			Buttons.CheckSize(ref size);
			// Resizes only when the buttons changed the size and the client area is nonzero in
			// both dimensions.
			if(!ClientRect.Size.Equals(size)) {
				if(ClientRect.Width != 0 && ClientRect.Height != 0) {
					// Adding the frame turns a client size back into an outer size, e.g.
					// ClientRect 100x20 in Bounds 104x24 with buttons needing 120x20 gives 124x24.
					size.Width += (Bounds.Width - ClientRect.Width);
					size.Height += (Bounds.Height - ClientRect.Height);
					Navigator.RaiseSizeableChangedInternal();
					Navigator.Size = size;
				}
			}
		}
		/// <summary>
		/// The buttons may enlarge the size, then the in-place background padding is added on each
		/// axis.
		/// </summary>
		protected internal Size CheckMinClientSize(Size size) {
			Buttons.CheckSize(ref size);
			SkinPaddingEdges padding = GetBackgroundPadding();
			size.Width += padding.Width;
			size.Height += padding.Height;
			return size;
		}
		public override Size CalcBestFit(Graphics g) {
			Size size = Size.Empty;
			UpdatePaintAppearance();
			UpdatePainters();
			// The 10000x10000 rectangle only measures how much CalcClientRectCore removes, so the
			// result is the minimum client size plus that frame.
			Rectangle bounds = new Rectangle(0, 0, 10000, 10000);
			Rectangle clientRect = CalcClientRectCore(bounds);
			size = CheckMinClientSize(size);
			size.Width += (bounds.Width - clientRect.Width);
			size.Height += (bounds.Height - clientRect.Height);
			return size;
		}
		/// <summary>
		/// Returns null when the buttons have no view info or text view info; otherwise refreshes
		/// the text before reading it.
		/// </summary>
		public string GetText() {
			if(Buttons.ViewInfo == null || Buttons.ViewInfo.TextViewInfo == null) {
				return null;
			}
			Buttons.ViewInfo.TextViewInfo.UpdateText();
			return Buttons.ViewInfo.TextViewInfo.Text;
		}
		protected internal override Rectangle CalcClientRectCore(Rectangle bounds) {
			if(GetBackgroundSkinElement() != null) {
				bounds = ApplyBackgroundPadding(bounds);
				return bounds;
			}
			return base.CalcClientRectCore(bounds);
		}
		Rectangle ApplyBackgroundPadding(Rectangle bounds) {
			SkinPaddingEdges padding = GetBackgroundPadding();
			bounds.X += padding.Left;
			bounds.Y += padding.Top;
			bounds.Width -= padding.Width;
			bounds.Height -= padding.Height;
			return bounds;
		}
		/// <summary>
		/// Padding comes from the in-place skin element's BackgroundPadding property and is empty
		/// outside in-place mode.
		/// </summary>
		protected internal SkinPaddingEdges GetBackgroundPadding() {
			if(IsInplaceMode) {
				SkinElement element = GetInplaceBackgroundSkinElement();
				if(element != null) {
					return element.Properties.GetPadding("BackgroundPadding", SkinPaddingEdges.Empty);
				}
			}
			return SkinPaddingEdges.Empty;
		}
		protected virtual bool UseSkinBackgroundElement { get { return true; } }
		internal void ResetSkinSettings() {
			backgroundElement = null;
		}
		/// <summary>
		/// A null result is not cached, so a lookup that returns no element is repeated on the next
		/// call.
		/// </summary>
		internal SkinElement GetBackgroundSkinElement() {
			if(!UseSkinBackgroundElement) return null;
			if(backgroundElement != null) return backgroundElement;
			if(IsInplaceMode) {
				backgroundElement = GetInplaceBackgroundSkinElement();
				if(backgroundElement != null) return backgroundElement;
			}
			return backgroundElement = EditorsSkins.GetSkin(LookAndFeel)[EditorsSkins.SkinDataNavigator];
		}
		/// <summary>
		/// The cast assumes the owner control implements IDirectXClient.
		/// </summary>
		protected internal bool ShouldDrawParentBackgroundInOnPaint() {
			if(OwnerControl == null) return false;
			if(((IDirectXClient)OwnerControl).DirectXProvider.Enabled) return false;
			IDirectXClient parent = OwnerControl?.Parent as IDirectXClient;
			return parent != null && parent.DirectXProvider != null && parent.DirectXProvider.Enabled && GetInplaceBackgroundSkinElement() != null;
		}
		protected internal virtual SkinElement GetInplaceBackgroundSkinElement() {
			return EditorsSkins.GetSkin(LookAndFeel)[EditorsSkins.SkinInplaceDataNavigator];
		}
		protected internal virtual bool IsInplaceMode { get { return false; } }
		internal bool ProcessDrawBorder(ControlGraphicsInfoArgs info) {
			return GetBackgroundSkinElement() != null;
		}
		/// <summary>
		/// Returns false when no skin background element exists; otherwise draws the element inside
		/// the padded bounds.
		/// </summary>
		internal bool ProcessDrawBackground(ControlGraphicsInfoArgs info) {
			SkinElement element = GetBackgroundSkinElement();
			if(element == null) return false;
			if(ShouldDrawParentBackgroundInOnPaint()) {
				DrawDirectXParentBackground(info);
			}
			Rectangle bounds = ApplyBackgroundPadding(info.ViewInfo.Bounds);
			SkinElementInfo skinInfo = new SkinElementInfo(element, bounds);
			ObjectPainter.DrawObject(info.Cache, SkinElementPainter.Default, skinInfo);
			return true;
		}
		void DrawDirectXParentBackground(ControlGraphicsInfoArgs info) {
			var control = OwnerControl;
			if(!control.IsHandleCreated) return;
			var directXClient = (IDirectXClient)control.Parent;
			Rectangle bounds = new Rectangle(control.Location, control.Size);
			Rectangle destinationRect = new Rectangle(Point.Empty, control.Size);
			// The finally block releases the device context even on the early return when
			// DirectXPaint is null.
			IntPtr hdc = info.Cache.Graphics.GetHdc();
			try {
				var prov = directXClient.DirectXProvider;
				prov.Render();
				var paint = prov.DirectXPaint;
				if(paint == null) return;
				paint.CopyToDC(hdc, destinationRect, bounds);
			}
			finally {
				info.Cache.Graphics.ReleaseHdc(hdc);
			}
		}
	}
}
