/*
 * Thread manager for splash screens. When the form is initialized, it copies the manager's image
 * options onto a SplashScreen form. When the form closes, it may activate the parent form.
 * Activation is posted through BeginInvokeSafe on the target form rather than called directly.
 */
using CYMENEX.Drawing;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraForm;
using CYMENEX.XtraImagePanel;
using System.Windows.Forms;

namespace CYMENEX.XtraSplashScreen {
    internal class SplashScreenThreadManager : ThreadManagerBase {
        public SplashScreenThreadManager(SplashScreenManager manager)
            : base(manager) {
        }

        protected override void InitForm() {
            base.InitForm();

            var ss = Form as SplashScreen;
            if (ss != null)
                AssignImage(ss);
        }

        protected override void OnFormClosed(object sender, FormClosedEventArgs e) {
            // Parent activation needs both the static flag and a close that is not happening
            // during a join.
            if (SplashScreenManager.ActivateParentOnSplashFormClosing)
                if (!IsInJoin)
                    ActivateParentForm();

            base.OnFormClosed(sender, e);
        }
        public override void OnOwnerFormHandleCreated() {
            var f = Form;
            if (f != null)
                f.BeginInvokeSafe(f.Activate);
        }

        void AssignImage(SplashScreen ss) {
            var imageOptions = SplashBase?.Properties.ImageOptions;
            // Returns early when there is no SplashBase, no options or no image, leaving the
            // form's show mode unchanged.
            if (imageOptions == null || !imageOptions.HasImage)
                return;

            ss.ShowMode = ShowMode.Image;
            ss.SplashImageOptions.Assign(imageOptions);
        }
        void ActivateParentForm() {
            var f = GetParentForm();
            if (f != null)
                f.BeginInvokeSafe(f.Activate);
        }
        Form GetParentForm() {
            var props = Manager.Properties;

            if (props != null) {
                // An explicitly set ParentForm takes precedence; ParentFormInternal is only the
                // fallback.
                var f = props.ParentForm ?? props.ParentFormInternal;
                return f;
            }

            return null;
        }

        public override string FormName {
            get { return "Splash Screen"; }
        }
    }
}
