/*
 * Thread manager that builds its form by reflection from the manager's configured form type. It
 * takes no action when the owner form's handle is created.
 */
using CYMENEX.XtraSplashForm;
using System;
using System.Windows.Forms;

namespace CYMENEX.XtraSplashScreen {
    internal sealed class SplashScreenLayerThreadManager : ThreadManagerBase {
        public SplashScreenLayerThreadManager(SplashScreenManager manager) : base(manager) {
        }

        protected override Form CreateForm()
        {
            // The type needs a constructor accepting the image and the location-settings flag, in
            // that order. A type that does not derive from SplashFormBase fails at the cast.
            return (SplashFormBase)Activator.CreateInstance(Manager.SplashFormType, new object[] { Manager.Properties.Image, ShouldUseUserLocationSettings });
        }

        public override void OnOwnerFormHandleCreated() {
        }

        public override string FormName {
            get { return "Image"; }
        }
    }
}
