/*
 * Shows a Fluent-style splash form that paints a title, subtitle, two footers, a logo and a
 * loading indicator, either through a DirectX provider or through double-buffered GDI, optionally
 * over an acrylic blur-behind backdrop. FluentSplashScreen builds its options, view info, painter,
 * animator and DirectX provider lazily, on first access. Painting recalculates the view info when
 * it is marked not ready, fills the background, raises CustomDraw and then runs the default draw
 * delegates. FluentSplashScreenOptions keeps texts and values in nullable fields so Assign copies
 * only what the source has set, and each change marks the owner's layout stale, rebuilds its
 * animator or just repaints, unless an update lock is held. Options reach the form through
 * Initialize, which queues them until Options is first read, or through ProcessCommand.
 */
namespace CYMENEX.XtraSplashScreen {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CYMENEX.LookAndFeel;
    using CYMENEX.Skins;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Animation;
    using CYMENEX.Utils.Colors;
    using CYMENEX.Utils.DirectXPaint;
    using CYMENEX.Utils.DirectXPaint.DirectComposition;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Drawing.Helpers;
    using CYMENEX.Utils.Svg;
    using CYMENEX.XtraSplashForm;

    public class FluentSplashScreen : SplashFormBase, IDirectXClient, ISupportDirectComposition, IDirectCompositionLayerAlphaProvider {
        /// <summary>
        /// Shared key into the Events list for CustomDraw and also the lock object for every add,
        /// remove and read of that entry; being static, one lock serves all instances.
        /// </summary>
        static readonly object customDraw = new object();

        public FluentSplashScreen() {
            InitializeComponent();
        }


        #region DirectComposition
        bool useDirectComposition = true;
        /// <summary>
        /// Composition is on by default but always reads false in design mode, so the designer
        /// never takes the composition or forced DirectX paths.
        /// </summary>
        protected internal virtual bool UseDirectComposition { get => useDirectComposition && !DesignMode; }
        protected internal bool DirectCompositionEnabled {
            // Composition is actually applied only when the flag is on, the DirectX provider
            // initialized successfully and the OS supports acrylic; DrawCore and OnHandleCreated
            // both test this combined value.
            get => UseDirectComposition && DirectXProvider.Enabled && DCompositionSettings.IsWindowsSupportsAcrylic;
        }

        void ISupportDirectComposition.PrepareForComposition() {
            if(DesignMode) return;
            //enable direct composition and use direct path:
            useDirectComposition = true;
        }
        /// <summary>
        /// Turns composition off and clears both colors so the form falls back to ordinary opaque
        /// painting with the skin background.
        /// </summary>
        void ISupportDirectComposition.ResetCompositionSettings() {
            useDirectComposition = false;
            BackColor = Color.Empty;
            CompositionBackColor = Color.Empty;
        }
        Color CompositionBackColor { get; set; }
        /// <summary>
        /// Stores the given key, then re-applies the form colors; before the handle exists this
        /// does nothing, and OnHandleCreated repeats the check later.
        /// </summary>
        void ISupportDirectComposition.SetBackColor(Color formTransparencyKey) {
            if(DesignMode) return;
            CompositionBackColor = formTransparencyKey;
            CheckCompositionBackColor();
        }
        /// <summary>
        /// With DirectX running, BackColor and TransparencyKey are both set to the shared key from
        /// DCompositionSettings, so pixels of that color become see-through for the composition
        /// layer; without DirectX, composition mode only clears BackColor.
        /// </summary>
        private void CheckCompositionBackColor() {
            if(DesignMode || !IsHandleCreated) return;
            if(!DirectXProvider.Enabled) {
                if(UseDirectComposition) BackColor = Color.Empty;
                return;
            }
            BackColor = DCompositionSettings.CompositionFormTransparencyKey;
            TransparencyKey = DCompositionSettings.CompositionFormTransparencyKey;
        }
        bool ISupportDirectComposition.CompositionEnabled { get => UseDirectComposition && DCompositionSettings.IsWindowsSupportsAcrylic; }
        IDCompositionVisual ISupportDirectComposition.Visual { get; set; }
        IDCompositionVisual ISupportDirectComposition.RootVisual { get; set; }
        /// <summary>
        /// Alpha of the composition layer is the sum of the option opacity (50 unless set) and the
        /// alpha of the acrylic tint color.
        /// </summary>
        int IDirectCompositionLayerAlphaProvider.LayerAlpha { get => Options.Opacity + DCompositionSettings.AcrylicColor.A; }
        Color ISupportDirectComposition.GetSkinBackColor() {
            return GetSkinBackColor();
        }
        /// <summary>
        /// OpacityColor reads Black unless explicitly set, so the skin's primary fill color is used
        /// only when OpacityColor has been set to Color.Empty.
        /// </summary>
        private Color GetSkinBackColor() {
            if(Options.OpacityColor != Color.Empty)
                return Options.OpacityColor;
            return DXSkinColorHelper.GetDXSkinColor(CYMENEX.LookAndFeel.DXSkinColors.FillColors.Primary, LookAndFeel);
        }
        #endregion

        private FluentSplashScreenOptions optionsCore;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FluentSplashScreenOptions Options {
            // On first read the options are created and any options queued by Initialize are
            // copied in. Assign runs its own BeginUpdate/EndUpdate, but the outer BeginUpdate
            // keeps the counter at 1 through EndUpdate, and CancelUpdate then drops it to 0
            // without invalidating the owner, so this copy never repaints from inside a getter.
            get {
                if(optionsCore == null) {
                    optionsCore = CreateFluentSplashScreenOptions();
                    if(ownerOptionsQueued != null) {
                        optionsCore.BeginUpdate();
                        optionsCore.Assign(ownerOptionsQueued);
                        optionsCore.CancelUpdate();
                        ownerOptionsQueued = null;
                    }
                }
                return optionsCore;
            }
        }
        FluentSplashScreenOptions ownerOptionsQueued = null;
        /// <summary>
        /// Once options exist the copy is marshalled onto the form's UI thread with Invoke, since
        /// Assign invalidates the form; before that the options are only remembered, and a later
        /// call before first access replaces the earlier one.
        /// </summary>
        internal void Initialize(FluentSplashScreenOptions ownerOptions) {
            if(optionsCore != null) {
                this.Invoke(new Action(() => {
                    optionsCore.Assign(ownerOptions);
                }));
            } else {
                ownerOptionsQueued = ownerOptions;
            }
        }
        protected virtual FluentSplashScreenOptions CreateFluentSplashScreenOptions() {
            return new FluentSplashScreenOptions(this);
        }

        private FluentSplashScreenViewInfo viewInfo;
        /// <summary>
        /// Created on first access; callers mark it stale by setting IsReady to false, and DrawCore
        /// recalculates it on the next paint.
        /// </summary>
        protected internal FluentSplashScreenViewInfo ViewInfo {
            get {
                if(viewInfo == null) {
                    viewInfo = CreateViewInfo();
                }
                return viewInfo;
            }
        }

        protected virtual FluentSplashScreenViewInfo CreateViewInfo() {
            return new FluentSplashScreenViewInfo(this);
        }

        private FluentSplashScreenPainter painter;
        protected internal FluentSplashScreenPainter Painter {
            get {
                if(painter == null) {
                    painter = CreatePainter();
                }
                return painter;
            }
        }

        protected virtual FluentSplashScreenPainter CreatePainter() {
            return new FluentSplashScreenPainter();
        }

        private FluentLoadingAnimator animator;

        /// <summary>
        /// Built lazily from the current LoadingIndicatorType. Ring and Spinner render embedded SVG
        /// images with the skin's normal-state palette at the horizontal DPI scale factor; Dots
        /// uses a point animator whose arguments are DPI-scaled; None still builds an animator from
        /// the spinner image, but its ticks are ignored by Animator_Invalidate. Changing the
        /// indicator type or DPI disposes the animator so this getter rebuilds it.
        /// </summary>
        protected internal FluentLoadingAnimator Animator {
            get {
                if(animator == null) {
                    switch(Options.LoadingIndicatorType) {
                        case FluentLoadingIndicatorType.Ring:
                            animator = new FluentLoadingAnimator(SvgImageExtension.Render(SvgImage.FromResources("CYMENEX.XtraEditors.SplashScreen.SVG.Ring.svg", typeof(FluentSplashScreen).Assembly), SvgPaletteHelper.GetSvgPalette(LookAndFeel, ObjectState.Normal), ScaleDPI.ScaleFactorHorz));
                            break;
                        case FluentLoadingIndicatorType.Spinner:
                            animator = new FluentLoadingAnimator(SvgImageExtension.Render(SvgImage.FromResources("CYMENEX.XtraEditors.SplashScreen.SVG.Spinner.svg", typeof(FluentSplashScreen).Assembly), SvgPaletteHelper.GetSvgPalette(LookAndFeel, ObjectState.Normal), ScaleDPI.ScaleFactorHorz));
                            break;
                        case FluentLoadingIndicatorType.Dots:
                            animator = new FluentPointAnimator(4, ScaleDPI.ScaleHorizontal(6), ScaleDPI.ScaleSize(new Size(8, 8)));
                            break;
                        case FluentLoadingIndicatorType.None:
                            animator = new EmptyFluentLoadingAnimator(SvgImageExtension.Render(SvgImage.FromResources("CYMENEX.XtraEditors.SplashScreen.SVG.Spinner.svg", typeof(FluentSplashScreen).Assembly), SvgPaletteHelper.GetSvgPalette(LookAndFeel, ObjectState.Normal), ScaleDPI.ScaleFactorHorz));
                            break;
                    }
                    animator.Invalidate += Animator_Invalidate;
                }
                return animator;

            }
        }

        /// <summary>
        /// Each animator tick repaints the whole form, except when no indicator is shown.
        /// </summary>
        private void Animator_Invalidate(object sender, EventArgs e) {
            if(Options.LoadingIndicatorType == FluentLoadingIndicatorType.None)
                return;
            Invalidate();
        }

        protected internal UserLookAndFeel LookAndFeel { get => TargetLookAndFeel; }


        /// <summary>
        /// Layout is defined at 96 DPI with a 660 by 360 client area, and Dpi auto-scaling enlarges
        /// it on higher DPI screens.
        /// </summary>
        void InitializeComponent() {
            SuspendLayout();
            // 
            // FluentSplashScreen
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(660, 360);
            ResumeLayout();
        }
        /// <summary>
        /// The paint path is chosen once the handle exists: the DirectX provider when
        /// GetUseDirectXPaint says so, otherwise GDI with optimized double buffering. When
        /// composition is active, the form colors are applied and the window accent is switched to
        /// acrylic blur-behind using the acrylic tint color as ARGB.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            if(GetUseDirectXPaint())
                InitializeDirectXProvider();
            else {
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor, true);
                DoubleBuffered = true;
            }
            if(DirectCompositionEnabled) {
                CheckCompositionBackColor();
                DWMProvider.SetWCA(Handle, AccentState.ACCENT_ENABLE_ACRYLICBLURBEHIND, DCompositionSettings.AcrylicColor.ToArgb());
            }
        }
        /// <summary>
        /// The animator's images were rendered for the old scale factor, so it is dropped and the
        /// Animator getter re-renders them at the new DPI.
        /// </summary>
        protected override void DoDpiChange(int deviceDpiOld, int deviceDpiNew) {
            base.DoDpiChange(deviceDpiOld, deviceDpiNew);
            DisposeAnimator();
        }
        /// <summary>
        /// Detaches the repaint handler before disposing so a disposed animator cannot request
        /// painting; this goes through the Animator property, so an animator is created first if
        /// none exists.
        /// </summary>
        internal void DisposeAnimator() {
            Animator.Invalidate -= Animator_Invalidate;
            Animator.Dispose();
            animator = null;
        }
        /// <summary>
        /// A new size invalidates the layout and lets the DirectX provider resize its render
        /// target.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            ViewInfo.IsReady = false;
            DirectXProvider.OnSizeChanged();
        }
        protected override void OnTargetLookAndFeelStyleChanged() {
            base.OnTargetLookAndFeelStyleChanged();
            ViewInfo.IsReady = false;
            Invalidate();
        }
        /// <summary>
        /// Managed resources are released only when disposing is true: the DirectX provider first,
        /// then the animator and the options, before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(!disposing) {
                base.Dispose(disposing);
                return;
            }
            DestroyDirectXProvider();
            DisposeAnimator();
            DisposeOptions();
            base.Dispose(disposing);
        }
        private void DisposeOptions() {
            Options.Dispose();
            optionsCore = null;
        }
        protected override void OnClick(EventArgs e) {
            base.OnClick(e);
            Activate();
        }
        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            CheckZOrder();
        }
        /// <summary>
        /// Only when some form of this application is active, the window is moved to the top of the
        /// Z order; flags 3 are the Win32 SWP_NOSIZE and SWP_NOMOVE bits, so size and position are
        /// kept.
        /// </summary>
        protected void CheckZOrder() {
            if(HasVisibleForms)
                NativeMethods.SetWindowPos(Handle, IntPtr.Zero, 0, 0, 0, 0, 3);
        }
        bool HasVisibleForms => Form.ActiveForm != null;
        /// <summary>
        /// A maximized owner would otherwise cover the splash; briefly making it TopMost and
        /// activating it raises it above the owner, and resetting TopMost keeps it from staying
        /// above other applications. A splash that is already TopMost is left alone.
        /// </summary>
        protected internal override void OnParentInternalLoad() {
            base.OnParentInternalLoad();
            if(TopMost) return;
            Form owner = Properties.ParentFormInternal;
            if(owner != null) {
                if(owner.WindowState == FormWindowState.Maximized) {
                    TopMost = true;
                    if(IsHandleCreated)
                        Activate();
                    TopMost = false;
                }
            }
        }

        /// <summary>
        /// Sealed so every paint goes through PaintCore and the Paint event is raised after the
        /// splash content has been drawn.
        /// </summary>
        protected sealed override void OnPaint(PaintEventArgs e) {
            PaintCore(e);
            RaisePaintEvent(this, e);
        }

        /// <summary>
        /// When the provider reports the render target as locked nothing is drawn, but the finally
        /// block still calls EndDraw, so each BeginDraw is always matched.
        /// </summary>
        protected virtual void PaintCore(PaintEventArgs e) {
            using(GraphicsCache cache = new GraphicsCache(e, ScaleDPI)) {
                try {
                    var state = DirectXProvider.BeginDraw(cache);
                    if(state == RenderOperationState.Locked) return;
                    DrawCore(cache);
                }
                finally {
                    DirectXProvider.EndDraw();
                }
            }
        }

        /// <summary>
        /// The background is filled with the skin or opacity color unless composition and DirectX
        /// paint are both on, where leaving it unfilled lets the acrylic backdrop show. CustomDraw
        /// handlers receive the default draw delegates for each element, and DefaultDraw runs after
        /// all handlers return.
        /// </summary>
        protected virtual void DrawCore(GraphicsCache cache) {
            if(!ViewInfo.IsReady)
                ViewInfo.Calculate(cache);
            if(!(DirectCompositionEnabled && GetUseDirectXPaint()))
                cache.FillRectangle(GetSkinBackColor(), ClientRectangle);
            FluentSplashScreenCustomDrawEventArgs drawArgs = new FluentSplashScreenCustomDrawEventArgs(this, ViewInfo, cache, ClientRectangle);
            var infoArgs = new FluentSplashScreenObjectInfoArgs(cache, ViewInfo);
            drawArgs.SetDefaultDrawMethods(() => Painter.DrawObject(infoArgs), () => Painter.DrawTitle(infoArgs), () => Painter.DrawSubTitle(infoArgs),
                () => Painter.DrawLeftFooter(infoArgs), () => Painter.DrawRightFooter(infoArgs), () => Painter.DrawLogo(infoArgs), () => Painter.DrawLoading(infoArgs));
            RaiseCustomDraw(drawArgs);            
            drawArgs.DefaultDraw();
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected sealed override void DrawBackground(PaintEventArgs e) {
            // for internal use
        }
        /// <summary>
        /// When the provider starts, GDI double buffering is turned off because DirectX renders
        /// into its own surface; AllPaintingInWmPaint stays on so all painting happens in one paint
        /// pass.
        /// </summary>
        private void InitializeDirectXProvider() {
            DirectXProvider.Initialize();
            if(DirectXProvider.Enabled) {
                DirectXProvider.UseGdiCompatibleFont = false;
                SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                DoubleBuffered = false;
            }
        }
        private void DestroyDirectXProvider() {
            if(directXProvider != null) {
                directXProvider.Dispose();
                directXProvider = null;
            }
        }
        bool IDirectXClient.IsDesignMode {
            get { return DesignMode; }
        }


        #region DirectX
        DefaultBoolean useDirectXPaint = DefaultBoolean.Default;


        /// <summary>
        /// The setter skips equal values; the only writer here is IDirectXClient.UseDirectXPaint.
        /// </summary>
        private DefaultBoolean UseDirectXPaint {
            get {
                return useDirectXPaint;
            }
            set {
                if(UseDirectXPaint == value)
                    return;
                useDirectXPaint = value;
            }
        }
        /// <summary>
        /// An explicit False always wins. Otherwise composition mode forces DirectX; with Default
        /// the provider's own setting decides, and anything but False means true; the last branch
        /// is reached only for True. Example: Default with composition on gives true without
        /// consulting the provider.
        /// </summary>
        protected virtual bool GetUseDirectXPaint() {
            if(UseDirectXPaint == DefaultBoolean.False)
                return false;
            else if(UseDirectComposition) return true;
            else if(UseDirectXPaint == DefaultBoolean.Default) {
                return DirectXProvider.UseDirectXPaint != DefaultBoolean.False;
            } else return UseDirectXPaint == DefaultBoolean.True;
        }
        /// <summary>
        /// Reads true only for an explicit True, so the Default state is reported as false to the
        /// provider even when GetUseDirectXPaint would return true.
        /// </summary>
        bool IDirectXClient.UseDirectXPaint {
            get {
                return UseDirectXPaint == DefaultBoolean.True;
            }
            set {
                UseDirectXPaint = value ? DefaultBoolean.True : DefaultBoolean.False;
            }
        }
        Control IDirectXClient.Control {
            get { return this; }
        }
        private DirectXProvider directXProvider;
        protected DirectXProvider DirectXProvider {
            get {
                if(directXProvider == null) {
                    directXProvider = new DirectXProvider(this);
                }
                return directXProvider;
            }
        }
        DirectXProvider IDirectXClient.DirectXProvider {
            get {
                return DirectXProvider;
            }
        }
        /// <summary>
        /// The splash has no scrollable content, so no DirectX scroller is supplied.
        /// </summary>
        DirectXScroller IDirectXClient.GetDirectXScroller() {
            return null;
        }

        void IDirectXClient.GdipInvalidate() {
            this.Invalidate();
        }

        void IDirectXClient.RecreateHandle() {
            RecreateHandle();
        }

        void IDirectXClient.OnDirectXPaintDisabled() {
        }

        void IDirectXClient.OnDirectXPaintEnabled() {
        }

        void IDirectXClient.ReleaseDirectXResources() {
        }

        /// <summary>
        /// DirectX paint requests take the same PaintCore path as WM_PAINT, so drawing logic exists
        /// once.
        /// </summary>
        void IDirectXClient.ProcessDirectXPaint(PaintEventArgs args) {
            PaintCore(args);
        }

        Size IDirectXClient.ClientSize { get => ClientSize; set => ClientSize = value; }

        bool IDirectXClient.IsHandleCreated {
            get { return IsHandleCreated; }
        }

        Graphics IDirectXClient.CreateGraphics() {
            return CreateGraphics();
        }
        #endregion
        /// <summary>
        /// Handlers are kept in the form's Events list rather than a delegate field; Initialize and
        /// ProcessCommand add to the same entry, so all three ways of subscribing end up in one
        /// invocation list.
        /// </summary>
        public virtual event EventHandler<FluentSplashScreenCustomDrawEventArgs> CustomDraw {
            add {
                lock(customDraw) {
                    Events.AddHandler(customDraw, value);
                }
            }
            remove {
                lock(customDraw) {
                    Events.RemoveHandler(customDraw, value);
                }
            }
        }
        internal void Initialize(EventHandler<FluentSplashScreenCustomDrawEventArgs> handler) {
            lock(customDraw) {
                Events.AddHandler(customDraw, handler);
            }
        }
        /// <summary>
        /// The delegate is read under the lock but invoked outside it, so handlers that subscribe
        /// or unsubscribe while running do not deadlock and do not affect the current raise.
        /// </summary>
        internal virtual void RaiseCustomDraw(FluentSplashScreenCustomDrawEventArgs args) {
            EventHandler<FluentSplashScreenCustomDrawEventArgs> handler;
            lock(customDraw) {
                handler = Events[customDraw] as EventHandler<FluentSplashScreenCustomDrawEventArgs>;
            }
            if(handler != null)
                handler(this, args);
        }
        /// <summary>
        /// Commands of any other enum type are left to the base class. UpdateIndentsInfo expects a
        /// FluentSplashScreenOptions argument and merges it through Assign;
        /// SubscribeToCustomDrawEvent expects a CustomDraw handler.
        /// </summary>
        public override void ProcessCommand(Enum cmd, object arg) {
            base.ProcessCommand(cmd, arg);
            if(cmd.GetType() != typeof(FluentSplashScreenCommand))
                return;
            FluentSplashScreenCommand command = (FluentSplashScreenCommand)cmd;
            switch(command) {
                case FluentSplashScreenCommand.UpdateIndentsInfo:
                    var opts = (FluentSplashScreenOptions)arg;
                    Options.Assign(opts);
                    break;
                case FluentSplashScreenCommand.SubscribeToCustomDrawEvent:
                    lock(customDraw) {
                        Events.AddHandler(customDraw, (EventHandler<FluentSplashScreenCustomDrawEventArgs>)arg);
                    }
                    break;
            }
        }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FluentSplashScreenOptions : IDisposable {
        readonly FluentSplashScreen owner;
        bool isDisposing;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject AppearanceTitle { get; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject AppearanceSubtitle { get; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject AppearanceLeftFooter { get; }
        public AppearanceObject AppearanceRightFooter { get; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ImageOptions LogoImageOptions { get; }

        public FluentSplashScreenOptions() {
            AppearanceTitle = new AppearanceObject();
            AppearanceSubtitle = new AppearanceObject();
            AppearanceLeftFooter = new AppearanceObject();
            AppearanceRightFooter = new AppearanceObject();
            LogoImageOptions = new ImageOptions();
        }
        /// <summary>
        /// Only owned options listen to their appearance and logo Changed events, and each such
        /// change marks the owner's layout stale.
        /// </summary>
        internal FluentSplashScreenOptions(FluentSplashScreen owner) : this() {
            this.owner = owner;
            LogoImageOptions.Changed += OnOptionsChanged;
            AppearanceTitle.Changed += OnOptionsChanged;
            AppearanceLeftFooter.Changed += OnOptionsChanged;
            AppearanceRightFooter.Changed += OnOptionsChanged;
            AppearanceSubtitle.Changed += OnOptionsChanged;
        }

        /// <summary>
        /// The isDisposing flag keeps a second call from unsubscribing and disposing the
        /// appearances again.
        /// </summary>
        public void Dispose() {
            if(!isDisposing) {
                isDisposing = true;
                OnDisposing();
            }
            GC.SuppressFinalize(this);
        }

        protected virtual void OnDisposing() {
            LogoImageOptions.Changed -= OnOptionsChanged;
            LogoImageOptions.Dispose();
            AppearanceTitle.Changed -= OnOptionsChanged;
            AppearanceTitle.Dispose();
            AppearanceLeftFooter.Changed -= OnOptionsChanged;
            AppearanceLeftFooter.Dispose();
            AppearanceRightFooter.Changed -= OnOptionsChanged;
            AppearanceRightFooter.Dispose();
            AppearanceSubtitle.Changed -= OnOptionsChanged;
            AppearanceSubtitle.Dispose();
        }

        private void OnOptionsChanged(object sender, EventArgs e) {
            InvalidateOwner(true);
        }
        /// <summary>
        /// Nothing happens without an owner or while an update lock is held; EndUpdate makes up for
        /// the skipped invalidation. updateViewInfo forces a layout recalculation and
        /// updateLoadingImage rebuilds the animator before the repaint.
        /// </summary>
        void InvalidateOwner(bool updateViewInfo = false, bool updateLoadingImage = false) {
            if(owner == null || IsLockUpdate) return;
            if(updateViewInfo) owner.ViewInfo.IsReady = false;
            if(updateLoadingImage) owner.DisposeAnimator();
            owner.Invalidate();
        }

        internal const int DefaultOpacity = 50;
        int? opacity;
        [DefaultValue((int)DefaultOpacity)]
        public int Opacity {
            get => opacity ?? DefaultOpacity;
            set {
                if(value < 0 || value > 255) return;
                if(value == opacity) return;
                opacity = value;
                // Opacity changes only colors, so the owner repaints without recalculating layout.
                InvalidateOwner();
            }
        }

        Color? opacityColor;
        internal static readonly Color DefaultOpacityColor = Color.Black;

        private void ResetOpacityColor() => opacityColor = DefaultOpacityColor;
        private bool ShouldSerializeOpacityColor() => opacityColor == null || (opacityColor != null && opacityColor != DefaultOpacityColor);
        public Color OpacityColor {
            // Unset reads as Black, which makes GetSkinBackColor return this color rather than the
            // skin fill.
            get => opacityColor ?? DefaultOpacityColor;
            set {
                if(opacityColor == value) return;
                opacityColor = value;
                InvalidateOwner();
            }
        }

        private void ResetAppearanceTitle() => AppearanceTitle.Reset();
        private bool ShouldSerializeAppearanceTitle() => AppearanceTitle.ShouldSerialize();

        string title;
        /// <summary>
        /// Each text change triggers a layout recalculation because element sizes depend on the
        /// text.
        /// </summary>
        public string Title {
            get => title;
            set {
                if(title == value) return;
                title = value;
                InvalidateOwner(true);
            }
        }

        private void ResetAppearanceSubtitle() => AppearanceSubtitle.Reset();
        private bool ShouldSerializeAppearanceSubtitle() => AppearanceSubtitle.ShouldSerialize();
        string subtitle;
        public string Subtitle {
            get => subtitle;
            set {
                if(subtitle == value) return;
                subtitle = value;
                InvalidateOwner(true);
            }
        }
        private void ResetAppearanceLeftFooter() => AppearanceLeftFooter.Reset();
        private bool ShouldSerializeAppearanceLeftFooter() => AppearanceLeftFooter.ShouldSerialize();
        string leftFooter;
        public string LeftFooter {
            get => leftFooter;
            set {
                if(leftFooter == value) return;
                leftFooter = value;
                InvalidateOwner(true);
            }
        }
        private void ResetAppearanceRightFooter() => AppearanceRightFooter.Reset();
        private bool ShouldSerializeAppearanceRightFooter() => AppearanceRightFooter.ShouldSerialize();
        string rightFooter;
        public string RightFooter {
            get => rightFooter;
            set {
                if(rightFooter == value) return;
                rightFooter = value;
                InvalidateOwner(true);
            }
        }

        internal const FluentLoadingIndicatorType DefaultLoadingIndicatorType = FluentLoadingIndicatorType.Dots;
        FluentLoadingIndicatorType? loadingIndicatorType;
        [DefaultValue(DefaultLoadingIndicatorType)]
        public FluentLoadingIndicatorType LoadingIndicatorType {
            get => loadingIndicatorType ?? DefaultLoadingIndicatorType;
            set {
                if(loadingIndicatorType == value) return;
                loadingIndicatorType = value;
                InvalidateOwner(true, true);
            }
        }
                
        /// <summary>
        /// Nesting depth of BeginUpdate calls; invalidation is suppressed while it is nonzero.
        /// </summary>
        int updateLockCounter;
        bool IsLockUpdate { get => updateLockCounter != 0; }
        internal void BeginUpdate() {
            updateLockCounter++;
        }
        /// <summary>
        /// Only the outermost EndUpdate invalidates, once, with a layout recalculation. Example:
        /// BeginUpdate twice, then EndUpdate twice; the counter goes 2, 1, 0 and the owner repaints
        /// only at 0.
        /// </summary>
        internal void EndUpdate(bool updateLoadingImage) {
            if(--updateLockCounter == 0) {
                InvalidateOwner(true, updateLoadingImage);
            }
        }
        /// <summary>
        /// Releases a lock level without invalidating, for changes that need no repaint.
        /// </summary>
        internal void CancelUpdate() {
            updateLockCounter--;
        }
        /// <summary>
        /// Merges rather than replaces: only fields the source has set are copied, so an unset
        /// source Title keeps this instance's Title. The animator rebuild flag is computed before
        /// overwriting, comparing this instance's effective type (Dots when unset) to the source's.
        /// The logo is copied only when the source logo has something to serialize; appearances
        /// always go through AppearanceHelper.Apply. All changes produce a single invalidation at
        /// EndUpdate.
        /// </summary>
        public void Assign(FluentSplashScreenOptions options) {
            BeginUpdate();
            bool updateLoadingImage = false;
            if(options.title != null)
                title = options.title;
            if(options.subtitle != null)
                subtitle = options.subtitle;
            if(options.leftFooter != null)
                leftFooter = options.leftFooter;
            if(options.rightFooter != null)
                rightFooter = options.rightFooter;
            if(options.opacity != null)
                opacity = options.opacity;
            if(options.opacityColor != null)
                opacityColor = options.opacityColor;
            if(options.loadingIndicatorType != null) {
                updateLoadingImage = LoadingIndicatorType != options.loadingIndicatorType;
                loadingIndicatorType = options.loadingIndicatorType;
            }
            if(options.LogoImageOptions.ShouldSerialize()) LogoImageOptions.Assign(options.LogoImageOptions);
            AppearanceHelper.Apply(AppearanceTitle, options.AppearanceTitle);
            AppearanceHelper.Apply(AppearanceSubtitle, options.AppearanceSubtitle);
            AppearanceHelper.Apply(AppearanceLeftFooter, options.AppearanceLeftFooter);
            AppearanceHelper.Apply(AppearanceRightFooter, options.AppearanceRightFooter);
            EndUpdate(updateLoadingImage);
        }

        static FluentSplashScreenOptions _default = null;
        /// <summary>
        /// A shared ownerless instance, created on first read; changing it notifies no form.
        /// </summary>
        public static FluentSplashScreenOptions Default {
            get {
                if(_default == null) {
                    _default = CreateDefaultOptions();
                }
                return _default;
            }
        }
        private static FluentSplashScreenOptions CreateDefaultOptions() {
            return new FluentSplashScreenOptions();
        }
    }
}
