/*
 * Thread manager for wait forms that keeps the inherited form creation and takes no action when
 * the owner form's handle is created.
 */
namespace CYMENEX.XtraSplashScreen {
    internal sealed class WaitFormThreadManager : ThreadManagerBase {
        public WaitFormThreadManager(SplashScreenManager manager) : base(manager) {
        }

        public override void OnOwnerFormHandleCreated() {
        }

        public override string FormName {
            get { return "Wait Form"; }
        }
    }
}
