/*
 * Turns a form's acrylic accent on only while the form is active and not in a move or resize loop,
 * driven by window messages passed to ProcessMessage. Each state change posts
 * CheckAcrylicStateCore, which compares the wanted state with the last applied one and switches
 * both the accent and the TransparencyKey.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils.DirectXPaint
{
    class FormAcrylicActivator
    {
        const int WM_ACTIVATEAPP = 0x001C;

        bool isFormActive;
        bool isInResize;

        public FormAcrylicActivator(XtraForm ownerForm) { OwnerForm = ownerForm; }
       
        public bool IsFormActive
        {
            get { return isFormActive; }
            set 
            {
                if (IsFormActive == value) return;
                isFormActive = value;
                CheckAcrylicState();
            }
        }

        internal bool IsInResize
        {
            get { return isInResize; }
            set
            {
                if (IsInResize == value) return;
                isInResize = value;
                CheckAcrylicState();
            }
        }

        void CheckAcrylicState()
        {
            // The update is posted, not run inline, so the switch happens after the current
            // message is handled. It is skipped without a handle, since BeginInvoke needs one.
            if (OwnerForm.IsHandleCreated) OwnerForm.BeginInvoke(new MethodInvoker(CheckAcrylicStateCore));
        }

        bool ShouldShowAcrylic { get; set; }
        void CheckAcrylicStateCore()
        {
            // The handle is checked again because it may be gone by the time the posted call runs.
            // Forms whose surface material isn't acrylic are left untouched.
            if (!OwnerForm.IsHandleCreated || OwnerForm.GetSurfaceMaterial() != SurfaceMaterial.Acrylic) return;
            bool shouldShowAcrylic = !IsInResize && IsFormActive;
            if (ShouldShowAcrylic == shouldShowAcrylic) return;
            ShouldShowAcrylic = shouldShowAcrylic;
            if (ShouldShowAcrylic)
            {
                OwnerForm.SetAcrylicAccentCore(true);
                OwnerForm.TransparencyKey = DCompositionSettings.CompositionFormTransparencyKey;
            }
            else
            {
                OwnerForm.SetAcrylicAccentCore(false);
                OwnerForm.TransparencyKey = DCompositionSettings.DisabledCompositionColor;
            }
        }
        XtraForm OwnerForm { get; set; }

        public void ProcessMessage(Message msg)
        {
            switch (msg.Msg)
            {
                case NativeMethods.WM_ACTIVATE:
                    // A low word of 0 means the window is being deactivated. Any nonzero value,
                    // active or click-active, counts as active.
                    IsFormActive = WinAPIHelper.LOWORD(msg.WParam) != 0;
                    break;
                case WM_ACTIVATEAPP:
                    // Only app deactivation is handled here. Activation is left to WM_ACTIVATE.
                    if (WinAPIHelper.GetInt(msg.WParam) == 0) IsFormActive = false;
                    break;
                case NativeMethods.WM_ENTERSIZEMOVE:
                    IsInResize = true;
                    break;
                case NativeMethods.WM_EXITSIZEMOVE:
                    IsInResize = false;
                    break;
            }
           
        }

    }
}
