/*
 * Shows a semi-transparent layered overlay window with a loading animation, and runs its own
 * message loop on the thread that calls Show. The constructor builds the painter, view info,
 * animation helpers and a lazy skin-properties cache. Initialize resolves skin colors and the
 * loading element. Show creates the window, fades in or sets full opacity, starts the animation
 * and blocks in RunMessageLoop. Close posts a registered quit message to that thread, and
 * ProcessQuit then fades out or posts WM_QUIT. View info resolves each visual value from options
 * first, then from skin properties built by DefaultOverlaySkinPropertiesLoader, and the painter
 * draws through a custom-draw context.
 */
#nullable disable
using System;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.Drawing.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Printing.Core.Drawing;
using CYMENEX.Utils.DirectXPaint;
using CYMENEX.Utils.DirectXPaint.DirectComposition;
using CYMENEX.Utils.Internal;
using CYMENEX.Utils;
using System.Resources;
using System.Drawing;
using CYMENEX.Utils.Extensions;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.CodedUISupport;
using CYMENEX.Skins;
using CYMENEX.Utils.Svg.Extensions;
using CYMENEX.Utils.Svg;
using CYMENEX.Utils.Design;
using System.ComponentModel;
using CYMENEX.Utils.DPI;

namespace CYMENEX.XtraSplashScreen {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public partial class OverlayLayeredWindow : DirectXLayeredWindow {
		/// <summary>
		/// Registered once per process for this string, so every instance shares the id. Close
		/// posts it to the window thread, and RunMessageLoop recognises it and starts shutdown.
		/// </summary>
		static readonly int quitMessage = NativeMethods.RegisterWindowMessage("OverlayLayeredWindow.QuitMessage");
		readonly OverlayLayeredWindowPainter painter;
		readonly OverlayLayeredWindowViewInfo viewInfo;
		readonly OverlayAnimationHelperBase animationHelper;
		readonly PropertyAnimationHelper fadeInAnimationHelper;
		readonly PropertyAnimationHelper fadeOutAnimationHelper;
		/// <summary>
		/// Set by Show to the calling thread. Close and CloseCore post to it, so they only reach
		/// the loop once Show has run.
		/// </summary>
		int threadID;
		string skinName;
		string paletteName;
		int dpi;
		IntPtr ownerHwnd;
		IntPtr controlHwnd;
		IntPtr topWindowHwnd;
		WindowCornerMode controlHwndWindowCornerMode;
		/// <summary>
		/// Current layered-window alpha, 0 to 255. It is written through Alpha so that each change
		/// repaints, except where Show sets it directly before its own Update call.
		/// </summary>
		byte alpha;
		Cursor cursor;
		Rectangle regionRect;
		SkinElement loadingElement;
		Color defaultForeColor;
		/// <summary>
		/// Holds skin properties built on first access to Value by LoadSkinProperties. It is
		/// disposed and marked dirty on DPI change so the next read rebuilds them.
		/// </summary>
		ValueCache<OverlaySkinProperties> skinPropertiesCache;
		OverlayLayeredWindowSkinProvider skinProvider;
		readonly IOverlayWindowOptions options;
		readonly IOverlayWindowExecutionContext executionContext;

		/// <summary>
		/// The Create* factories are virtual and called here, so overrides run before a derived
		/// class's constructor body. CreateViewInfo receives this instance while it is still under
		/// construction.
		/// </summary>
		public OverlayLayeredWindow(IOverlayWindowOptions options, IOverlayWindowExecutionContext executionContext) {
			Guard.ArgumentNotNull(options, "options");
			Guard.ArgumentNotNull(executionContext, "executionContext");
			this.options = options;
			this.executionContext = executionContext;
			controlHwnd = IntPtr.Zero;
			ownerHwnd = IntPtr.Zero;
			topWindowHwnd = IntPtr.Zero;
			skinName = SkinStyle.CYMENEX;
			controlHwndWindowCornerMode = WindowCornerMode.Default;
			dpi = 96;
			paletteName = string.Empty;
			cursor = null;
			regionRect = Rectangle.Empty;
			skinProvider = null;
			painter = CreatePainter();
			viewInfo = CreateViewInfo();
			animationHelper = CreateAnimationHelper();
			fadeInAnimationHelper = CreateFadeInAnimationHelper();
			fadeOutAnimationHelper = CreateFadeOutAnimationHelper();
			// Only the loader delegate is stored here. Loading needs loadingElement and
			// defaultForeColor, which Initialize sets first.
			skinPropertiesCache = new ValueCache<OverlaySkinProperties>(LoadSkinProperties);
		}
		public void Show() {
			// Returns before creating anything if cancellation was requested. Otherwise this call
			// blocks until the loop receives WM_QUIT.
			if(ExecutionContext.IsCancellationRequested) return;
			threadID = NativeMethods.GetCurrentThreadId();
			Create(OwnerHwnd, false);
			EnsureCursorInitialized();
			ShowCore();
			// Without fade-in, the target opacity is written straight to the field. The Update
			// call below then paints it once.
			if(ViewInfo.FadeIn) DoFadeIn(); else alpha = ViewInfo.Opacity;
			AnimationHelper.Start();
			Update();
			RunMessageLoop();
		}
		/// <summary>
		/// A region in screen coordinates, applied once when the window is first shown and then
		/// cleared.
		/// </summary>
		internal Rectangle? startupRegionRect;
		protected override void OnShown() {
			base.OnShown();
			if(startupRegionRect.HasValue) {
				// The helper returns a nullable, so a failed conversion leaves no region set.
				startupRegionRect = OverlayHelper.ScreenToClient(Handle, startupRegionRect.Value);
				if(startupRegionRect.HasValue)
					OverlayHelper.SetRectRegion(Handle, regionRect = startupRegionRect.Value);
				startupRegionRect = null;
			}
		}
		public bool ShowFocused { get; internal set; }
		/// <summary>
		/// Only posts the quit message; the actual shutdown happens later on the window thread.
		/// With hideFirst the window is also hidden at once.
		/// </summary>
		public void Close(bool hideFirst = false) {
			if(hideFirst) Hide();
			NativeMethods.PostThreadMessage(threadID, quitMessage);
		}
		/// <summary>
		/// Reads the default text color and the SkinLoadingBig element from the skin provider. It
		/// then loads skin properties eagerly, so the loader sees both values and the first paint
		/// does not pay for loading.
		/// </summary>
		public void Initialize() {
			defaultForeColor = LookAndFeelHelper.GetSystemColorEx(SkinProvider, SystemColors.ControlText);
			loadingElement = CommonSkins.GetSkin(SkinProvider)[CommonSkins.SkinLoadingBig];
			EnsureSkinProperties();
		}
		OverlaySkinProperties EnsureSkinProperties() {
			return skinPropertiesCache.Value;
		}
		protected internal ISkinProvider SkinProvider {
			get {
				// Created once from SkinName at first access. Later changes to SkinName do not
				// replace it.
				return skinProvider ?? (skinProvider = new OverlayLayeredWindowSkinProvider(SkinName));
			}
		}
		public byte Alpha {
			get { return alpha; }
			set {
				// Skipping equal values avoids repainting on fade steps that round to the same
				// byte.
				if(Alpha == value) return;
				alpha = value;
				UpdateCore();
			}
		}
		public string SkinName { get { return skinName; } set { skinName = value; } }
		public string PaletteName { get { return paletteName; } set { paletteName = value; } }
		public int DPI { get { return dpi; } set { dpi = value; } }
		public IntPtr ControlHwnd { get { return controlHwnd; } set { controlHwnd = value; } }
		public IntPtr OwnerHwnd { get { return ownerHwnd; } set { ownerHwnd = value; } }
		public WindowCornerMode ControlHwndWindowCornerMode {
			get { return controlHwndWindowCornerMode; }
			set { controlHwndWindowCornerMode = value; }
		}
		public IntPtr TopWindowHwnd {
			get { return topWindowHwnd; }
			set { topWindowHwnd = value; }
		}
		public Cursor Cursor { get { return cursor; } set { cursor = value; } }

		public void EnsureVisible() {
			if(!IsVisible)
				ShowCore();
		}
		public void EnsureHidden() {
			if(IsVisible)
				Hide();
		}
		public bool Visible {
			get { return IsVisible; }
			set {
				if(value) EnsureVisible(); else EnsureHidden();
			}
		}
		public Rectangle RegionRect {
			get { return regionRect; }
			set {
				// Only negative X and Y are clamped; size is kept. For example, (-5, 10, 100, 50)
				// becomes (0, 10, 100, 50) before the comparison.
				if(value.X < 0) value.X = 0;
				if(value.Y < 0) value.Y = 0;
				if(RegionRect == value) return;
				regionRect = value;
				OnRegionRectChanged();
			}
		}
		void OnRegionRectChanged() {
			// Before the handle exists the value is only stored.
			if(!IsCreated) return;
			OverlayHelper.SetRectRegion(Handle, RegionRect);
		}
		protected virtual OverlaySkinProperties LoadSkinProperties() {
			return CreateSkinPropertiesLoader().Load();
		}
		void EnsureCursorInitialized() {
			if(IsCustomCursorSpecified) {
				// Sends WM_SETCURSOR to itself so the custom cursor appears immediately instead of
				// after the next mouse move.
				NativeMethods.SendMessage(Handle, NativeMethods.WM_SETCURSOR, Handle, IntPtr.Zero);
			}
		}
		internal bool IsCustomCursorSpecified {
			get {
				// Null and Cursors.Default both count as "no custom cursor".
				if(Cursor == null || Cursor == Cursors.Default)
					return false;
				return true;
			}
		}
		internal bool LockZOrder { get; set; }
		internal bool WasHiddenByIconic { get; set; }
		protected int Width { get { return Bounds.Width; } }
		protected int Height { get { return Bounds.Height; } }
		/// <summary>
		/// GetMessage returns 0 only for WM_QUIT, which ends the loop, and -1 on failure, which
		/// throws. The registered quit message does not end the loop itself. ProcessQuit starts a
		/// fade-out, and the loop keeps pumping until CloseCore posts WM_QUIT.
		/// </summary>
		protected virtual void RunMessageLoop() {
			if(ExecutionContext.IsCancellationRequested) return;
			int ret;
			NativeMethods.NativeMessage msg = new NativeMethods.NativeMessage();
			int qm = quitMessage;
			while((ret = NativeMethods.GetMessage(ref msg, IntPtr.Zero, 0, 0)) != 0) {
				if(ret == -1) throw new Exception("GetMessage");
				// Still translated and dispatched after ProcessQuit runs.
				if(msg.msg == qm)
					ProcessQuit();
				NativeMethods.TranslateMessage(ref msg);
				NativeMethods.DispatchMessage(ref msg);
			}
		}
		const long SC_CLOSE = 0xF060;
		/// <summary>
		/// The low four bits of a WM_SYSCOMMAND wParam are used by the system, so they are masked
		/// off before comparing with SC_CLOSE.
		/// </summary>
		const long SC_MASK = 0xFFF0;
		const int WS_EX_TOOLWINDOW = 0x80;
		const int WM_QUIT = 0x12;
		protected override void WndProc(ref Message msg) {
			// A custom painter that reports the message handled swallows it completely, including
			// base processing.
			if(CheckCustomHandlers(ref msg)) return;
			if(msg.Msg == NativeMethods.WM_SYSCOMMAND) {
				// System close requests are dropped, so the window ends only through Close.
				if((msg.WParam.ToInt64() & SC_MASK) == SC_CLOSE) {
					return;
				}
			}
			bool handled = false;
			switch(msg.Msg) {
				case NativeMethods.WM_CREATE:
					// The result of OnWmCreate is not assigned to handled, so WM_CREATE still
					// reaches base processing.
					OnWmCreate(ref msg);
					break;
				case NativeMethods.WM_SETCURSOR:
					handled = OnWmSetCursor(ref msg);
					break;
				case NativeMethods.WM_DPICHANGED:
					handled = OnWmDpiChanged(ref msg);
					break;
			}
			// Handled messages skip both base processing and the CodedUI handler.
			if(handled) return;
			base.WndProc(ref msg);
			CodedUIMessagesHandler.ProcessCodedUIMessage(ref msg, this);
		}
		bool OnWmCreate(ref Message msg) {
			// The corner preference is only set when it is not Default, and it is passed to DWM as
			// its integer value.
			if(ControlHwndWindowCornerMode != WindowCornerMode.Default)
				NativeMethods.DwmSetWindowAttributeInt(Handle, NativeVista.DWMWINDOWATTRIBUTE.DWMWA_WINDOW_CORNER_PREFERENCE, (int)ControlHwndWindowCornerMode);
			return true;
		}
		bool OnWmSetCursor(ref Message msg) {
			if(IsCustomCursorSpecified) {
				SetCursorCore(Cursor);
				return true;
			}
			return false;
		}
		bool OnWmDpiChanged(ref Message msg) {
			// Disposes the built properties, including the rendered image, and marks the cache
			// dirty so the next read reloads them. Returning false lets base handle the message
			// too.
			if(skinPropertiesCache.IsValueCreated) {
				skinPropertiesCache.Value.Dispose();
			}
			skinPropertiesCache.SetDirty();
			return false;
		}
		protected virtual void SetCursorCore(Cursor cursor) {
			NativeMethods.SetCursor(cursor.Handle);
		}
		protected override int CalculateFlags() {
			int res = base.CalculateFlags();
			// Adds SWP_NOZORDER so position updates keep the current Z order instead of placing
			// the window after TopWindowHwnd.
			if(LockZOrder) res |= NativeMethods.SWP_NOZORDER;
			return res;
		}
		protected override void NCHitTest(ref Message msg) {
			// A zero result is HTNOWHERE, so the window reports no hit area.
			msg.Result = IntPtr.Zero;
		}
		internal bool CheckCustomHandlers(ref Message msg) {
			var customPainter = ViewInfo.CustomPainter;
			return customPainter != null && customPainter.ProcessMessage(ref msg);
		}
		/// <summary>
		/// Stops a running fade-in first so the two animations do not both drive Alpha.
		/// </summary>
		protected virtual void ProcessQuit() {
			if(FadeInAnimationHelper.IsRun) FadeInAnimationHelper.Stop();
			if(ViewInfo.FadeOut) DoFadeOut();
			else CloseCore();
		}
		protected virtual OverlayLayeredWindowPainter CreatePainter() {
			return new OverlayLayeredWindowPainter();
		}
		protected virtual OverlayLayeredWindowViewInfo CreateViewInfo() {
			return new OverlayLayeredWindowViewInfo(this);
		}
		protected virtual PropertyAnimationHelper CreateFadeInAnimationHelper() {
			return new PropertyAnimationHelper(SetAlphaCore);
		}
		protected virtual PropertyAnimationHelper CreateFadeOutAnimationHelper() {
			return new PropertyAnimationHelper(SetAlphaCore, OnFadeOutFinished);
		}
		protected virtual IOverlaySkinPropertiesLoader CreateSkinPropertiesLoader() {
			// Bounds is captured at load time, so the default image size follows the window size
			// at that moment.
			return new DefaultOverlaySkinPropertiesLoader(loadingElement, defaultForeColor, Bounds, options, UseDirectXCore);
		}
		protected void SetAlphaCore(double value) {
			// Each animation step is rounded to a byte and goes through Alpha, which repaints.
			Alpha = ControlExtensions.MathRound(value);
		}
		protected void OnFadeOutFinished() {
			CloseCore();
		}
		protected virtual void CloseCore() {
			NativeMethods.PostThreadMessage(threadID, WM_QUIT);
		}
		protected override CreateParams CreateParams {
			get {
				CreateParams res = base.CreateParams;
				// The tool-window style keeps the overlay off the taskbar and out of the Alt+Tab
				// list.
				res.ExStyle |= WS_EX_TOOLWINDOW;
				return res;
			}
		}
		protected override bool AllowSafeSize { get { return true; } }
		protected override IntPtr hWndInsertAfter { get { return topWindowHwnd; } }
		protected override bool UseDirectXPaint { get { return UseDirectXCore; } }
		protected override bool ShouldUpdateDirectXOnResize { get { return false; } }
		/// <summary>
		/// A null option falls back to the global DirectXProvider setting being True.
		/// </summary>
		protected internal bool UseDirectXCore { get { return Options.UseDirectX ?? UseDirectXDefault; } }
		protected virtual bool UseDirectXDefault { get { return DirectXProvider.UseDirectXPaint == DefaultBoolean.True; } }
		protected override void UpdateCore() {
			// View info is recalculated on every update, but painting is skipped while width or
			// height is zero or negative.
			ViewInfo.CalcViewInfo();
			if(CanUpdateCore())
				base.UpdateCore();
		}
		bool CanUpdateCore() {
			if(Width <= 0 || Height <= 0) return false;
			return true;
		}
		protected override void UpdateDirectXLayeredWindow(DirectXPaint dxPaint) {
			// Scales drawing by the DPI property, which defaults to 96.
			using(GraphicsCache cache = new GraphicsCache(null, ScaleHelper.CreateScaleHelperByDPI(DPI))) {
				cache.EnableDirectXPaint(dxPaint);
				DrawCore(cache);
			}
		}
		protected override void DrawCore(GraphicsCache cache) {
			var drawArgs = new OverlayLayeredWindowObjectInfoArgs(cache, ViewInfo.Bounds, ViewInfo, AnimationHelper);
			Painter.Draw(drawArgs);
		}
		protected virtual void DoFadeIn() {
			// Animates from 0 up to the resolved opacity, with the same step arguments as the
			// fade-out.
			FadeInAnimationHelper.Start(0, ViewInfo.Opacity, 5, 10);
		}
		protected virtual void DoFadeOut() {
			// Starts from the current Alpha, so a fade-in interrupted by ProcessQuit continues
			// downward without a jump. OnFadeOutFinished then posts WM_QUIT.
			FadeOutAnimationHelper.Start(Alpha, 0, 5, 10);
		}
		ImageRotationParams RotationParams => ViewInfo.RotationParams;
		protected internal OverlayLayeredWindowPainter Painter { get { return painter; } }
		protected internal OverlayLayeredWindowViewInfo ViewInfo { get { return viewInfo; } }
		protected internal IOverlayWindowOptions Options { get { return options; } }
		protected internal OverlaySkinProperties SkinProperties { get { return skinPropertiesCache.Value; } }
		protected internal IOverlayWindowExecutionContext ExecutionContext { get { return executionContext; } }

		protected internal OverlayAnimationHelperBase AnimationHelper { get { return animationHelper; } }
		protected internal PropertyAnimationHelper FadeInAnimationHelper { get { return fadeInAnimationHelper; } }
		protected internal PropertyAnimationHelper FadeOutAnimationHelper { get { return fadeOutAnimationHelper; } }
		LineAnimationParams LineAnimationParams => ViewInfo.LineAnimationParams;
		protected override void OnDisposing() {
			// Hides first, then releases the animations, the view info (which disposes the custom
			// painter) and the cached skin properties.
			if(IsVisible) Hide();
			AnimationHelper.Dispose();
			FadeInAnimationHelper.Dispose();
			FadeOutAnimationHelper.Dispose();
			ViewInfo.Dispose();
			DisposeHelper.Dispose(ref skinPropertiesCache);
			base.OnDisposing();
		}
	}
	/// <summary>
	/// Computes layout and resolves every visual value, preferring options and falling back to skin
	/// properties.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class OverlayLayeredWindowViewInfo : IDisposable {
		readonly OverlayLayeredWindow owner;
		Rectangle bounds;
		Rectangle imageBounds;
		Rectangle lineBounds;
		/// <summary>
		/// Both parameter sets are computed on first read and are not reset afterwards. Later
		/// option or DPI changes are therefore not reflected.
		/// </summary>
		ImageRotationParams ? rotationParams;
		LineAnimationParams? lineAnimationParams;
		static readonly LineAnimationParams DefaultLineAnimationParams = new LineAnimationParams(4, 8, 6);

		public OverlayLayeredWindowViewInfo(OverlayLayeredWindow owner) {
			this.owner = owner;
			bounds = Rectangle.Empty;
			lineBounds = Rectangle.Empty;
			imageBounds = Rectangle.Empty;
			rotationParams = null;
			lineAnimationParams = null;
		}
		public virtual void CalcViewInfo() {
			// Bounds is the client rectangle at the origin. The image and line rectangles are both
			// placed from its pivot using their own sizes.
			bounds = new Rectangle(Point.Empty, Owner.Size);
			imageBounds = CalcImageBounds();
			lineBounds = CalcLineBounds();
		}
		protected virtual Rectangle CalcImageBounds() {
			return Bounds.GetPivot().CreateRect(Image.Size);
		}
		protected virtual Rectangle CalcLineBounds() {
			return Bounds.GetPivot().CreateRect(LineAnimationParams.GetSize());
		}
		public Rectangle ImageBounds { get { return imageBounds; } }
		public Rectangle LineBounds { get { return lineBounds; } }
		public bool FadeIn { get { return Owner.Options.FadeIn; } }
		public bool FadeOut { get { return Owner.Options.FadeOut; } }
		public byte Opacity {
			get {
				int opacity;
				if(Owner.Options.Opacity.HasValue)
					opacity = (int)(Owner.Options.Opacity.Value * 255 + 0.5);
				else
					opacity = Owner.SkinProperties.Opacity;
				// Out-of-range values are clamped. For example, 1.2 gives 306, which becomes 255,
				// and -0.1 gives -25, which becomes 0.
				if(opacity > 255) opacity = 255;
				if(opacity < 0) opacity = 0;
				return (byte)opacity;
			}
		}
		public byte Alpha { get { return Owner.Alpha; } }
		public byte ImageAlpha {
			get {
				// The image alpha is scaled against the background target. During fade-in with
				// Alpha 38 and Opacity 77, 38 × 255 / 77 = 125.8 rounds to 126, reaching 255 when
				// Alpha equals Opacity.
				return CalcImageAlphaByAlpha(Alpha, Opacity);
			}
		}
		public Color BackColor {
			get {
				Color color = Owner.Options.BackColor;
				// An empty option color means "use the skin"; the same rule applies to ForeColor.
				if(color.IsEmpty)
					color = Owner.SkinProperties.BackColor;
				return color;
			}
		}
		public Color ForeColor {
			get {
				Color color = Owner.Options.ForeColor;
				if(color.IsEmpty)
					color = Owner.SkinProperties.ForeColor;
				return color;
			}
		}
		public Image Image {
			// An image from options wins; otherwise the image rendered by the skin loader is used.
			get { return Owner.Options.Image ?? Owner.SkinProperties.Image; }
		}
		public Size ImageSize { get { return Owner.Options.ImageSize; } }
		public string SkinName { get { return Owner.SkinName; } }
		public ImageRotationParams RotationParams {
			get {
				if(!rotationParams.HasValue) {
					rotationParams = GetRotationParams();
				}
				return rotationParams.Value;
			}
		}
		public LineAnimationParams LineAnimationParams {
			get {
				if(!lineAnimationParams.HasValue) {
					lineAnimationParams = GetLineAnimationParams();
				}
				return lineAnimationParams.Value;
			}
		}

		ImageRotationParams GetRotationParams() {
			return Owner.Options.RotationParameters ?? Owner.SkinProperties.RotationParams;
		}
		LineAnimationParams GetLineAnimationParams() {
			LineAnimationParams defaultLineAnimationParams = Owner.Options.LineAnimationParameters ?? DefaultLineAnimationParams;
			// The options value or the default is scaled by DPI / 96. For example, DPI 144 gives a
			// factor of 1.5.
			return defaultLineAnimationParams.Scale(ScaleFactor);
		}
		public WaitAnimationType AnimationType { get { return Owner.Options.AnimationType; } }
		public IOverlayWindowPainter CustomPainter { get { return Owner.Options.CustomPainter; } }
		internal float ScaleFactor { get { return Owner.DPI / 96f; } }
		internal static byte CalcImageAlphaByAlpha(byte value, byte alpha) {
			// A zero opacity returns full image alpha, which also avoids dividing by zero.
			if(alpha == 0) return 255;
			if(value == alpha) return 255;
			return (byte)ControlExtensions.MathRound(((value * 255.0) / alpha));
		}
		#region IDisposable Members

		public virtual void Dispose() {
			// Only the custom painter from options is released here.
			CustomPainter?.Dispose();
		}
		#endregion

		public Rectangle Bounds { get { return bounds; } }
		public OverlayLayeredWindow Owner { get { return owner; } }
	}
	/// <summary>
	/// Takes a snapshot of its inputs, and Load builds skin properties from the loading skin
	/// element with fixed defaults.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class DefaultOverlaySkinPropertiesLoader : IOverlaySkinPropertiesLoader {
		readonly SkinElement loadingElement;
		readonly Color defaultForeColor;
		readonly Rectangle bounds;
		readonly IOverlayWindowOptions options;
		readonly bool useDirectX;
		public DefaultOverlaySkinPropertiesLoader(SkinElement loadingElement, Color defaultForeColor, Rectangle bounds, IOverlayWindowOptions options, bool useDirectX) {
			this.bounds = bounds;
			this.options = options;
			this.useDirectX = useDirectX;
			this.loadingElement = loadingElement;
			this.defaultForeColor = defaultForeColor;
		}
		OverlaySkinProperties IOverlaySkinPropertiesLoader.Load() {
			Image image = GetImage();
			Color backColor = GetBackColor();
			Color foreColor = GetForeColor();
			int opacity = GetOpacity();
			ImageRotationParams rotationParams = GetRotationParams();
			return new OverlaySkinProperties(image, backColor, foreColor, opacity, rotationParams);
		}
		Image GetImage() {
			OverlayLoadingImageLoaderBase imageLoader = CreateDefaultImageLoader();
			Size size = options.ImageSize;
			// An empty ImageSize means the size is derived from the window bounds.
			if(size.IsEmpty) return imageLoader.Load(CalculateDefaultImageSize());
			return imageLoader.Load(size);
		}
		Color GetBackColor() {
			return loadingElement.Properties.GetColor(CommonSkins.OptOverlayBackColor, Color.Gray);
		}
		Color GetForeColor() {
			// Uses the skin's overlay fore color when set, otherwise the system text color
			// resolved in Initialize.
			Color res = loadingElement.Properties.GetColor(CommonSkins.OptOverlayForeColor, Color.Empty);
			if(!res.IsEmpty)
				return res;
			return defaultForeColor;
		}
		int GetOpacity() {
			// The skin alpha is read as an integer, defaulting to 77.
			return loadingElement.Properties.GetInteger(CommonSkins.OptOverlayAlpha, DefaultOpacity);
		}
		protected virtual int DefaultOpacity { get { return 77; } }
		ImageRotationParams GetRotationParams() {
			int? rotationDuration = loadingElement.GetRotationDuration();
			// The tick count is fixed at 24, and the duration comes from the skin element or 1800.
			return new ImageRotationParams(DefaultRotationTickCount, rotationDuration ?? DefaultRotationDuration);
		}
		protected virtual int DefaultRotationDuration { get { return 1800; } }
		protected virtual int DefaultRotationTickCount { get { return 24; } }
		OverlayLoadingImageLoaderBase CreateDefaultImageLoader() {
			// A skin element with SVG support, or the force option, renders the skin element.
			// Otherwise the embedded SVG is tinted with the fore color.
			if(loadingElement.SupportsSvg() || options.ForceUseSkinLoadingElement)
				return new OverlaySkinLoadingImageLoader(loadingElement);
			return new OverlayResourceLoadingImageLoader(GetForeColor());
		}
		Size CalculateDefaultImageSize() {
			// One tenth of the larger side, made even for DirectX and odd otherwise. For example,
			// 400×300 gives 40, which stays 40 with DirectX and becomes 41 without it.
			int width = Math.Max(bounds.Width / 10, bounds.Height / 10);
			if(useDirectX) {
				if((width & 0x1) == 1) width++;
			} else {
				if((width & 0x1) == 0) width++;
			}
			return new Size(width, width);
		}
	}
	/// <summary>
	/// Owns the rendered image, and Dispose releases only that image. The other values never change
	/// after construction.
	/// </summary>
	public class OverlaySkinProperties : IDisposable {
		Image image;
		readonly Color backColor;
		readonly Color foreColor;
		readonly int opacity;
		readonly ImageRotationParams rotationParams;
		public OverlaySkinProperties(Image image, Color backColor, Color foreColor, int opacity, ImageRotationParams rotationParams) {
			this.image = image;
			this.backColor = backColor;
			this.foreColor = foreColor;
			this.opacity = opacity;
			this.rotationParams = rotationParams;
		}
		public Image Image { get { return image; } }
		public Color BackColor { get { return backColor; } }
		public Color ForeColor { get { return foreColor; } }
		public int Opacity { get { return opacity; } }
		public ImageRotationParams RotationParams { get { return rotationParams; } }
		public void Dispose() {
			DisposeHelper.Dispose(ref image);
		}
	}
	abstract class OverlayLoadingImageLoaderBase {
		protected abstract Image LoadCore(Size sz);
		public Image Load(Size sz) {
			return LoadCore(sz);
		}
	}
	class OverlaySkinLoadingImageLoader : OverlayLoadingImageLoaderBase {
		readonly SkinElement loadingElement;
		public OverlaySkinLoadingImageLoader(SkinElement loadingElement) {
			this.loadingElement = loadingElement;
		}
		protected override Image LoadCore(Size sz) {
			// Renders the skin element to a new bitmap of the requested size.
			return loadingElement.RenderToBitmap(sz);
		}
	}
	class OverlayResourceLoadingImageLoader : OverlayLoadingImageLoaderBase {
		readonly Color foreColor;
		public OverlayResourceLoadingImageLoader(Color foreColor) {
			this.foreColor = foreColor;
		}

		protected override Image LoadCore(Size sz) {
			// Reads the embedded SVG resource on every call and renders it with a palette built
			// from the fore color.
			return SvgBitmap.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CYMENEX.XtraEditors.SplashScreen.Loading.svg")).Render(sz, new OverlayLoadingColorPalette(foreColor));
		}
	}
	public class OverlayLayeredWindowPainter {
		public OverlayLayeredWindowPainter() {
		}
		public void Draw(OverlayLayeredWindowObjectInfoArgs drawArgs) {
			// The context carries the default draw, background and image delegates, so a custom
			// painter can reuse parts of them. DefaultDraw on the context is called after the
			// custom painter in every case.
			var customDrawContext = new OverlayWindowCustomDrawContext(DrawCore, DrawBackgroundCore, DrawImageCore, drawArgs);
			var overlayCustomPainter = drawArgs.ViewInfo.CustomPainter;
			if(overlayCustomPainter != null) {
				overlayCustomPainter.Draw(customDrawContext);
			}
			customDrawContext.DefaultDraw();
		}
		protected virtual void DrawCore(OverlayLayeredWindowObjectInfoArgs drawArgs) {
			DrawBackgroundCore(drawArgs);
			// The image or animation is drawn only while the animation helper runs; otherwise only
			// the background is filled.
			if(drawArgs.AnimationHelper.IsRun)
				DrawImageCore(drawArgs);
		}
		protected virtual void DrawBackgroundCore(OverlayLayeredWindowObjectInfoArgs drawArgs) {
			int alpha = drawArgs.ViewInfo.Alpha;
			// The fill alpha is never below 1, so even at Alpha 0 the background is not fully
			// transparent.
			alpha = (alpha > 0 ? alpha : 1);
			Color clr = Color.FromArgb(alpha, drawArgs.ViewInfo.BackColor);
			drawArgs.Cache.Clear(clr);
		}
		protected virtual void DrawImageCore(OverlayLayeredWindowObjectInfoArgs drawArgs) {
			drawArgs.AnimationHelper.Draw(drawArgs);
		}
	}
	/// <summary>
	/// Holds one draw pass. Colors, image and the image and line bounds are read live from the view
	/// info.
	/// </summary>
	public class OverlayLayeredWindowObjectInfoArgs {
		readonly GraphicsCache cache;
		readonly Rectangle bounds;
		readonly OverlayAnimationHelperBase animationHelper;
		readonly OverlayLayeredWindowViewInfo viewInfo;
		public OverlayLayeredWindowObjectInfoArgs(GraphicsCache cache, Rectangle bounds, OverlayLayeredWindowViewInfo viewInfo, OverlayAnimationHelperBase animationHelper) {
			this.cache = cache;
			this.bounds = bounds;
			this.viewInfo = viewInfo;
			this.animationHelper = animationHelper;
		}
		public Rectangle LineBounds => ViewInfo.LineBounds;
		public Rectangle ImageBounds => ViewInfo.ImageBounds;
		public GraphicsCache Cache { get { return cache; } }
		public Rectangle Bounds { get { return bounds; } }
		public Color ForeColor { get { return ViewInfo.ForeColor; } }
		public Image Image { get { return ViewInfo.Image; } }
		public byte ImageAlpha { get { return ViewInfo.ImageAlpha; } }
		public OverlayAnimationHelperBase AnimationHelper { get { return animationHelper; } }
		public OverlayLayeredWindowViewInfo ViewInfo { get { return viewInfo; } }
	}
}
