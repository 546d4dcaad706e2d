/*
 * Holds the image settings for a form's icon and tracks when a form first becomes visible. An
 * abstract options class adds a large image, an `Icon` and a colorize-inactive flag to the shared
 * image options, and picks which image to return based on the requested size. A sealed per-thread
 * instance falls back to an embedded SVG when nothing else is set, routes change events through
 * weak handlers, and lets callers override SVG colorization. A helper base class watches window
 * messages until the form is shown, painting the skin background on non-client paint and
 * activation before that point.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Security;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using CYMENEX.Skins;
using CYMENEX.Skins.XtraForm;
using CYMENEX.Utils;
using CYMENEX.Utils.Svg;
using CYMENEX.Utils.Drawing.Images;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Design;

namespace CYMENEX.XtraEditors {
	[Editor("CYMENEX.Utils.Design.FormIconOptionsEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))]
	public abstract class BaseFormIconOptions : ImageOptions {
		DefaultBoolean colorizeInactiveIconCore = DefaultBoolean.Default;
		Image largeImageCore;
		Icon icon;
		/// <summary>
		/// Only drops the references; neither the image nor the icon is disposed here.
		/// </summary>
		protected override void OnDisposing() {
			largeImageCore = null;
			icon = null;
		}
		[DefaultValue(DefaultBoolean.Default), Description(""), DXCategory("Appearance")]
		public DefaultBoolean ColorizeInactiveIcon {
			get { return colorizeInactiveIconCore; }
			set { SetValue<DefaultBoolean>(ref colorizeInactiveIconCore, value, "ColorizeInactiveIcon"); }
		}
		/// <summary>
		/// Hidden and fixed at `Size.Empty`, and assignments are ignored, so SVG sizing for form
		/// icons comes only from the size passed to `GetImage` and the scale settings.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Size SvgImageSize { get { return Size.Empty; } set { } }
		[Description(""), DXCategory("Appearance")]
		[RefreshRelatedImageProperty(false)]
		[EditorAttribute("CYMENEX.Utils.Design.DXImageEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))]
		public override Image Image {
			get { return base.Image; }
			set { base.Image = value; }
		}
		[DefaultValue(null), Description(""), DXCategory("Appearance")]
		[RefreshRelatedImageProperty(false)]
		[EditorAttribute("CYMENEX.Utils.Design.DXImageEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))]
		public virtual Image LargeImage {
			get { return largeImageCore; }
			set {
				SetValue<Image>(ref largeImageCore, value, "LargeImage");
			}
		}
		[Description(""), DXCategory("Appearance")]
		public virtual Icon Icon {
			get { return IconCore; }
			set {
				// Unlike `LargeImage`, this setter raises the changing and changed notifications
				// by hand, passing the old value, and skips both when the new icon equals the
				// current one.
				if(Icon == value) return;
				OnObjectChanging("Icon", value, false);
				Icon oldValue = IconCore;
				IconCore = value;
				OnObjectChanged("Icon", oldValue, value, false);
			}
		}
		protected bool ShouldSerializeIcon() { return Icon != null; }
		protected void ResetIcon() { Icon = null; }
		/// <summary>
		/// Gives subclasses raw access to the icon without any change notification.
		/// </summary>
		protected Icon IconCore {
			get { return icon; }
			set { icon = value; }
		}
		/// <summary>
		/// True when only `LargeImage` is set, but `Icon` never counts, so callers that care about
		/// the icon check it separately.
		/// </summary>
		[Browsable(false)]
		public override bool HasImage { get { return base.HasImage || LargeImage != null; } }
		/// <summary>
		/// Preference order is SVG, then the raster pair, then a URI image, then an image
		/// collection. For example, with both rasters set, a request for
		/// `SystemInformation.SmallIconSize` returns `Image`, and any other size, such as 32x32,
		/// returns `LargeImage`; if only one is set it is returned for every size.
		/// </summary>
		public override Image GetImage(Size svgImageSize, bool scaleSvgImageSize = true, ISvgPaletteProvider palette = null) {
			if(HasSvgBitmap)
				return GetImageFromSvg(svgImageSize, scaleSvgImageSize, palette);
			// The raster branch ignores the palette and the scale flag and returns the stored
			// image as is.
			if(LargeImage != null || Image != null) {
				if(svgImageSize == SystemInformation.SmallIconSize)
					return Image ?? LargeImage;
				return LargeImage ?? Image;
			}
			if(HasImageUriImage)
				return GetImageFromUri(svgImageSize, scaleSvgImageSize, palette);
			if(HasImageCollectionImage || HasSvgImageCollectionImage)
				return GetImageFromImageCollection(svgImageSize, palette);
			return null;
		}
		/// <summary>
		/// The three extra settings are copied only when the source is also a form-icon options
		/// object, and they go through the setters, so each can raise change notifications.
		/// </summary>
		protected override void AssignCore(ImageOptions source) {
			base.AssignCore(source);
			BaseFormIconOptions options = source as BaseFormIconOptions;
			if(options != null) {
				Icon = options.Icon;
				LargeImage = options.LargeImage;
				ColorizeInactiveIcon = options.ColorizeInactiveIcon;
			}
		}
		protected override bool ShouldSerializeCore() {
			return base.ShouldSerializeCore() || LargeImage != null || ShouldSerializeIcon() || ColorizeInactiveIcon != DefaultBoolean.Default;
		}
		/// <summary>
		/// `largeImageCore` is cleared directly, so unlike the icon and the colorize flag it raises
		/// no change notification on reset.
		/// </summary>
		protected override void ResetCore() {
			base.ResetCore();
			ResetIcon();
			largeImageCore = null;
			ColorizeInactiveIcon = DefaultBoolean.Default;
		}
	}
	public sealed class DefaultFormIconOptions : BaseFormIconOptions {
		/// <summary>
		/// Each thread gets its own instance, created lazily on the first read of `Instance` on
		/// that thread.
		/// </summary>
		[ThreadStatic]
		static DefaultFormIconOptions instanceCore;
		private DefaultFormIconOptions() {
		}
		internal static DefaultFormIconOptions Instance {
			get {
				if(instanceCore == null)
					Interlocked.CompareExchange<DefaultFormIconOptions>(ref instanceCore, new DefaultFormIconOptions(), null);
				return DefaultFormIconOptions.instanceCore;
			}
		}
		private SvgImage defaultSvgImage;
		[Browsable(false)]
		public SvgImage DefaultSvgImage { get { return GetDefaultSvgImage(); } }
		/// <summary>
		/// The built-in SVG applies only when no image of any kind and no `Icon` are set.
		/// </summary>
		internal bool HasDefaultSvgImage { get { return !HasImage && Icon == null; } }
		public sealed override bool HasSvgImage {
			get {
				return base.HasSvgImage || HasDefaultSvgImage;
			}
		}
		/// <summary>
		/// The default SVG is used only after the base lookup has returned null.
		/// </summary>
		public sealed override Image GetImage(Size svgImageSize, bool scaleSvgImageSize = true, ISvgPaletteProvider palette = null) {
			Image result = base.GetImage(svgImageSize, scaleSvgImageSize, palette);
			if(result != null)
				return result;
			if(HasDefaultSvgImage)
				return GetDefaultImageFromSvg(svgImageSize, scaleSvgImageSize, palette);
			return null;
		}
		private Image GetDefaultImageFromSvg(Size userSvgImageSize, bool scaleSvgImageSize, ISvgPaletteProvider palette) {
			palette = CheckSvgPalette(palette);
			SvgImage svg = GetDefaultSvgImage();
			// `SvgImageSize` is always `Size.Empty` here, so only the requested size, the scale
			// flag and `ForcedScaleFactor` shape the result.
			Size size = GetSvgImageSize(svg, SvgImageSize, userSvgImageSize, scaleSvgImageSize, ForcedScaleFactor);
			return svg.Render(size, palette, DefaultBoolean.Default, DefaultBoolean.Default);
		}
		private SvgImage GetDefaultSvgImage() {
			// Loaded from the assembly's embedded resource on first use and cached for this
			// instance.
			return defaultSvgImage ?? (defaultSvgImage = CreateDefaultSvgImage());
		}
		private SvgImage CreateDefaultSvgImage() {
			return SvgImage.FromResources("CYMENEX.Utils.Images.FormDefaultIcon.svg", typeof(DefaultFormIconOptions).Assembly);
		}
		/// <summary>
		/// Subscribers are stored and raised through the weak-handler helpers rather than through
		/// the base event storage.
		/// </summary>
		[Browsable(false)]
		public sealed override event ImageOptionsChangingEventHandler Changing {
			add { ImageOptionsChangingWeakEventHandler.AddHandler(value); }
			remove { ImageOptionsChangingWeakEventHandler.RemoveHandler(value); }
		}
		[Browsable(false)]
		public sealed override event ImageOptionsChangedEventHandler Changed {
			add { ImageOptionsChangedWeakEventHandler.AddHandler(value); }
			remove { ImageOptionsChangedWeakEventHandler.RemoveHandler(value); }
		}
		protected sealed override bool RaiseChanging(ImageOptionsChangingEventArgs e) {
			return ImageOptionsChangingWeakEventHandler.RaiseChanging(this, e);
		}
		protected sealed override void RaiseChanged(ImageOptionsChangedEventArgs e) {
			ImageOptionsChangedWeakEventHandler.RaiseChanged(this, e);
		}
		SvgImageColorizationMode? overriddenSvgImageColorizationMode;
		internal void OverrideSvgImageColorizationMode(SvgImageColorizationMode? mode) {
			overriddenSvgImageColorizationMode = mode;
		}
		protected override SvgImageColorizationMode GetActualSvgImageColorizationMode() {
			// The override wins only when set and not `Default`; null or `Default` falls back to
			// the base mode.
			if(overriddenSvgImageColorizationMode != null && overriddenSvgImageColorizationMode.Value != SvgImageColorizationMode.Default)
				return overriddenSvgImageColorizationMode.Value;
			return base.GetActualSvgImageColorizationMode();
		}
	}
	#region FormShowHelperBase
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class FormShowHelperBase {
		/// <summary>
		/// Standard Win32 message identifiers and `SetWindowPos` flag values.
		/// </summary>
		const int WM_PAINT = 0x000F;
		const int WM_ERASEBKGND = 0x0014;
		const int WM_WINDOWPOSCHANGED = 0x0047;
		const int WM_NCPAINT = 0x0085;
		const int WM_NCACTIVATE = 0x0086;
		const int SWP_SHOWWINDOW = 0x0040;
		const int SWP_HIDEWINDOW = 0x0080;
		protected bool IsFormShown;
		protected FormShowHelperBase() { }
		/// <summary>
		/// Until the form counts as shown, a `WM_WINDOWPOSCHANGED` carrying `SWP_SHOWWINDOW`, or
		/// any paint, erase or non-client message, marks it shown. Non-client paint and activation
		/// first draw the skin background. Once the form is shown, only a position change carrying
		/// `SWP_HIDEWINDOW` resets the flag. The message itself is never altered.
		/// </summary>
		public void WndProc(Message msg) {
			if(IsFormShown) {
				if(msg.Msg == WM_WINDOWPOSCHANGED && IsHideWindowPosChangedMessage(msg))
					IsFormShown = false;
				return;
			}
			switch(msg.Msg) {
				case WM_WINDOWPOSCHANGED:
					if(IsShowWindowPosChangedMessage(msg))
						IsFormShown = true;
					break;
				case WM_NCPAINT:
				case WM_NCACTIVATE:
					ProcessPaintBackground(msg);
					IsFormShown = true;
					break;
				case WM_PAINT:
				case WM_ERASEBKGND:
					IsFormShown = true;
					break;
			}
		}
		[SecuritySafeCritical]
		bool IsHideWindowPosChangedMessage(Message msg) {
			// `LParam` points to a `WINDOWPOS` only for `WM_WINDOWPOSCHANGED`, which is the only
			// message routed here.
			var wp = (NativeMethods.WINDOWPOS)Marshal.PtrToStructure(msg.LParam, typeof(NativeMethods.WINDOWPOS));
			return (wp.flags & SWP_HIDEWINDOW) != 0;
		}
		void ProcessPaintBackground(Message msg) {
			// Skips drawing when there is no handle yet or the form is not top-level.
			if(!IsHandleCreated || !IsTopLevelForm)
				return;
			IntPtr hdc = FormPainter.GetDC(Handle, msg);
			using(Graphics g = Graphics.FromHdc(hdc))
			using(GraphicsCache cache = new GraphicsCache(g, ScaleDPI)) {
				SkinElementInfo info = GetBackgroundSkinElementInfo();
				ObjectPainter.DrawObject(cache, SkinElementPainter.Default, info);
			}
			// The device context is released after the graphics and cache built on it have been
			// disposed.
			NativeMethods.ReleaseDC(Handle, hdc);
		}
		[SecuritySafeCritical]
		bool IsShowWindowPosChangedMessage(Message msg) {
			var wp = (NativeMethods.WINDOWPOS)Marshal.PtrToStructure(msg.LParam, typeof(NativeMethods.WINDOWPOS));
			return (wp.flags & SWP_SHOWWINDOW) != 0;
		}
		protected abstract bool IsHandleCreated { get; }
		protected abstract IntPtr Handle { get; }
		protected abstract ScaleHelper ScaleDPI { get; }
		protected abstract SkinElementInfo GetBackgroundSkinElementInfo();
		protected virtual bool IsTopLevelForm {
			get { return true; }
		}
	}
	#endregion
}
