/*
 * A splash form that shows an image through a separate layer object while the form itself stays at
 * zero opacity. ShowDialogCore sets the layer's starting alpha and shows the layer before the base
 * dialog runs. That alpha is 0 when fade-in is on and 255 otherwise. Timer ticks raise or lower
 * the alpha by 10. When fade-out reaches 0, the form sets allowClosing, closes and drops the
 * layer, then closes itself.
 */
using CYMENEX.XtraEditors;
using CYMENEX.XtraSplashForm;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraSplashScreen {
    public class SplashScreenLayer : SplashFormBase {
        /// <summary>
        /// Set only at the end of fade-out, so AllowClosing lets the form close even when the base
        /// would refuse.
        /// </summary>
        bool allowClosing;
        protected internal SplashFormLayerBase Layer { get; private set; }

        public SplashScreenLayer(Image image, bool useUserLocation) {
            Opacity = 0;
            ShouldUseUserLocation = useUserLocation;
            Layer = new SplashFormLayerBase(this, image);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && Layer != null)
                Layer.Dispose();
            Layer = null;
            base.Dispose(disposing);
        }

        protected override bool AllowClosing {
            get { return base.AllowClosing || allowClosing; }
        }

        protected override int FadeInterval {
            get { return 30; }
        }
        public bool ShouldUseUserLocation { get; private set; }

        protected override DialogResult ShowDialogCore() {
            Layer.Alpha = GetAlpha();
            Layer.Show();
            return base.ShowDialogCore();
        }

        byte GetAlpha() {
            if (Properties.UseFadeInEffect)
                return 0;
            return 255;
        }
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            Layer.Update();
        }

        protected override void FadeInTimerTickCore(object sender, EventArgs e) {
            // Steps of 10 from 0 reach 250, which snaps to 255 so the byte ends at full opacity
            // and the stop test matches.
            int i = Layer.Alpha + 10;
            if (i >= 250)
                i = 255;
            Layer.Alpha = (byte)i;
            if (i == 255)
                FadeTimer.Enabled = false;
        }

        protected override void FadeOutTimerTickCore(object sender, EventArgs e) {
            // Starting from 255 the steps go 245 down to 15; the next value, 5, is at most 10, so
            // it snaps to 0 and closing starts.
            int i = Layer.Alpha - 10;
            if (i <= 10)
                i = 0;
            Layer.Alpha = (byte)i;
            if (i == 0) {
                FadeTimer.Enabled = false;
                allowClosing = true;
                Layer.Close();
                Layer = null;
                Close();
            }
        }
    }
}
