/*
 * Chooses between the legacy implementations in the Old namespaces and the current ones for the
 * folder-browser, save-file and open-file dialog forms and for the current-directory controller. A
 * per-dialog DefaultBoolean overrides the global XtraCommonDialogsSettings flag unless it is
 * Default. ForceInitialize warms up the open-file form by showing an invisible one on a background
 * STA thread. CreateEnvironmentController casts the form to the matching mode's type, so the form
 * and controller must be created under the same setting.
 */
namespace CYMENEX.XtraEditors {
    using System;
    using System.Threading;
    using System.Windows.Forms;
    using CYMENEX.Dialogs.Core;
    using CYMENEX.Utils;
    using CYMENEX.Utils.CommonDialogs;
    using CYMENEX.XtraEditors.Base;
    static class XtraDialogsCompatibilityLayer {
        public static IDialogForm CreateFolderBrowserDialogForm(FolderBrowserDialogStyle dialogStyle, DefaultBoolean dialogEnableCompatibilityMode) {
            if (IsCompatibilityModeEnabled(dialogEnableCompatibilityMode)) {
                // In both branches the Wide style gives the new-style browser form, and any other
                // style gives the plain one.
                if (dialogStyle == FolderBrowserDialogStyle.Wide)
                    return new CYMENEX.XtraEditors.Old.NewStyleFolderBrowserForm();
                return new CYMENEX.XtraEditors.Old.FolderBrowserForm();
            }
            if (dialogStyle == FolderBrowserDialogStyle.Wide)
                return new NewStyleFolderBrowserForm();
            return new FolderBrowserForm();
        }
        public static IDialogForm CreateSaveFileDialogForm(DefaultBoolean dialogEnableCompatibilityMode) {
            if (IsCompatibilityModeEnabled(dialogEnableCompatibilityMode))
                return new CYMENEX.XtraEditors.Old.SaveFileDialogForm();
            return new SaveFileDialogForm();
        }
        public static IDialogForm CreateOpenFileDialogForm(DefaultBoolean dialogEnableCompatibilityMode) {
            if (IsCompatibilityModeEnabled(dialogEnableCompatibilityMode))
                return new CYMENEX.XtraEditors.Old.OpenFileDialogForm();
            return new OpenFileDialogForm();
        }
        /// <summary>
        /// Default defers to the global flag, while True or False wins outright. For example, False
        /// yields current forms even when EnableCompatibilityMode is set.
        /// </summary>
        static bool IsCompatibilityModeEnabled(DefaultBoolean dialogEnableCompatibilityMode) {
            if (dialogEnableCompatibilityMode == DefaultBoolean.Default)
                return XtraCommonDialogsSettings.EnableCompatibilityMode;
            return dialogEnableCompatibilityMode == DefaultBoolean.True;
        }
        public static void ForceInitialize() {
            // Only the global flag is read here, because there is no per-dialog setting to
            // consult.
            Func<Form> creator = XtraCommonDialogsSettings.EnableCompatibilityMode ? LegacyFormCreator : (Func<Form>)FormCreator;
            var thread = new Thread((state) => {
                using (var form = ((Func<Form>)state)()) {
                    // Zero opacity keeps the form invisible while Show creates it. Close and the
                    // using block then dispose it.
                    form.Opacity = 0;
                    form.Show();
                    form.Close();
                }
            }) { IsBackground = true };
            // Windows Forms forms need an STA thread, and IsBackground keeps this thread from
            // holding the process open.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(creator);
        }
        static Form LegacyFormCreator() {
            return new CYMENEX.XtraEditors.Old.OpenFileDialogForm();
        }
        static Form FormCreator() {
            return new OpenFileDialogForm();
        }
        public static IEnvironmentCurrentDirectoryController CreateEnvironmentController(bool restoreDirectory, IDialogForm form, DefaultBoolean dialogEnableCompatibilityMode) {
            // The cast throws if the form was built under the other mode, for example an Old form
            // passed when the current mode is chosen.
            if (IsCompatibilityModeEnabled(dialogEnableCompatibilityMode))
                return new CYMENEX.Dialogs.Core.Old.EnvironmentCurrentDirectoryController(restoreDirectory, ((CYMENEX.XtraEditors.Base.Old.IDialogForm)form).Controller.TreeViewModel);
            // The current implementation takes its view model through the grid control extension's
            // controller.
            return new CYMENEX.Dialogs.Core.EnvironmentCurrentDirectoryController(restoreDirectory,
                  ((FileDialogFormBase)form).gridControlExtension.Controller.ViewModel);
        }
    }
}
namespace CYMENEX.XtraEditors {
    using System;
    /// <summary>
    /// Process-wide default for every dialog whose own setting is Default. It is read on each
    /// Create call, so a change affects only dialogs created afterwards.
    /// </summary>
    public static class XtraCommonDialogsSettings {
        [Obsolete("This property discards internal XtraDialogs changes introduced in v21.2. Enable this property only if you encounter issues that were not present in v21.1 or older versions. See this Breaking Change for more details: T1033914.")]
        public static bool EnableCompatibilityMode { get; set; }
    }
}
