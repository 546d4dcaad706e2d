/*
 * Event arguments handed to custom drawing of a fluent splash screen, carrying the splash screen,
 * its view info, a graphics cache and the bounds to paint. The painting code must call
 * SetDefaultDrawMethods before exposing the arguments, since each DefaultDraw method only acts
 * once its delegate is set. The whole-screen default drawing goes to the base class through
 * SetDefaultDraw, while the per-element callbacks let a handler draw some stock elements and
 * replace others.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraSplashScreen {
    public class FluentSplashScreenCustomDrawEventArgs : BaseEditCustomDrawArgs {
        private Rectangle bounds;
        private FluentSplashScreen splashScreen;
        private FluentSplashScreenViewInfo viewInfo;
        private MethodInvoker defaultDrawTitle;
        private MethodInvoker defaultDrawSubtitle;
        private MethodInvoker defaultDrawLeftFooter;
        private MethodInvoker defaultDrawRightFooter;
        private MethodInvoker defaultDrawLogo;
        private MethodInvoker defaultDrawLoading;

        public FluentSplashScreenCustomDrawEventArgs(FluentSplashScreen splashScreen, FluentSplashScreenViewInfo vi, GraphicsCache cache, Rectangle bounds) 
            : base(cache) {
            this.viewInfo = vi;
            this.bounds = bounds;
            this.splashScreen = splashScreen;
        }

        internal void SetDefaultDrawMethods(MethodInvoker defaultDraw, MethodInvoker defaultDrawTitle, MethodInvoker defaultDrawSubtitle, 
            MethodInvoker defaultDrawLeftFooter, MethodInvoker defaultDrawRightFooter, MethodInvoker defaultDrawLogo, MethodInvoker defaultDrawLoading) {
            // The base class takes a callback with one parameter; the lambda ignores that argument
            // and runs the parameterless whole-screen delegate.
            SetDefaultDraw((x) => { defaultDraw(); });
            this.defaultDrawLoading = defaultDrawLoading;
            this.defaultDrawLogo = defaultDrawLogo;
            this.defaultDrawRightFooter = defaultDrawRightFooter;
            this.defaultDrawLeftFooter = defaultDrawLeftFooter;
            this.defaultDrawSubtitle = defaultDrawSubtitle;
            this.defaultDrawTitle = defaultDrawTitle;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public FluentSplashScreen SplashScreen {
            get { return splashScreen; }
        }

        public FluentSplashScreenViewInfo ViewInfo {
            get { return viewInfo; }
        }

        public Rectangle Bounds {
            get { return bounds; }
        }

        /// <summary>
        /// Each per-element method does nothing when its delegate is null, so a handler can call it
        /// even if the painting code passed no callback for that element.
        /// </summary>
        public void DefaultDrawTitle() {
            if(defaultDrawTitle != null) defaultDrawTitle();
        }

        public void DefaultDrawSubtitle() {
            if(defaultDrawSubtitle != null) defaultDrawSubtitle();
        }

        public void DefaultDrawLeftFooter() {
            if(defaultDrawLeftFooter != null) defaultDrawLeftFooter();
        }

        public void DefaultDrawRightFooter() {
            if(defaultDrawRightFooter != null) defaultDrawRightFooter();
        }

        public void DefaultDrawLogo() {
            if(defaultDrawLogo != null) defaultDrawLogo();
        }

        public void DefaultDrawLoading() {
            if(defaultDrawLoading != null) defaultDrawLoading();
        }

        /// <summary>
        /// HTML rendering reuses this cache and these bounds and takes the look and feel from the
        /// splash screen, so SplashScreen must not be null when this runs or the property access
        /// throws.
        /// </summary>
        protected override DxHtmlPainterArgs ToHtmlPainterArgs() {
            return new DxHtmlPainterArgs() { Cache = Cache, Bounds = Bounds, LookAndFeel = SplashScreen.LookAndFeel };
        }
    }
}
