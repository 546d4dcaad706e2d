/*
 * Shows the about form on a separate STA thread so the caller is not blocked: Show boxes the
 * trial-expired flag into the thread start, and ShowInNewThread unboxes it to choose the extension
 * kind.
 */
using CYMENEX.Skins;
using System.ComponentModel;
using CYMENEX.ImagesAndSkinWnds;
using CYMENEX.Utils.Trial;
using System.Threading;
namespace CYMENEX.Utils.CodedUISupport {
    // This is a special package CodedUISupport not suppose to be extended by code editor user!
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class CUITExtensionAboutForm {
        private static void ShowInNewThread(object o) {
            // A true flag selects CodedUI and false selects DX_CodedUI; any non-bool argument
            // throws.
            if (o is bool)
                frmAbout.ShowMe(true, ((bool)o) ? TrialExtensionKind.CodedUI : TrialExtensionKind.DX_CodedUI);
            else
                throw new System.InvalidOperationException(typeof(CUITExtensionAboutForm).FullName + ".ShowInNewThread: o is'n bool");
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Show(bool isTrialExpired) {
            Thread Thread = new Thread(new ParameterizedThreadStart(ShowInNewThread));
            // The apartment state must be set before Start, and Windows Forms UI needs STA.
            Thread.SetApartmentState(ApartmentState.STA);
            Thread.Start(isTrialExpired);
        }
    }
}
