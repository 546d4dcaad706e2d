/*
 * Pairs a dialog abstraction (TDialog) with the WinForms dialog type (TEventDialog) whose settings
 * are copied onto it before it is shown. A caller fills a WinForms dialog as a property holder,
 * calls AssignProperties so the provider pushes those values into Dialog, and disposes the
 * provider afterwards. The stub ignores the holder and its Dispose does nothing, so a dialog
 * passed in from outside keeps its own settings and stays owned by the caller. The folder-browser
 * provider disposes the dialog it wraps.
 */
namespace CYMENEX.Utils.MVVM.Services {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using CYMENEX.Utils.CommonDialogs;
    using CYMENEX.Utils.CommonDialogs.Internal;
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract class DialogProviderBase<TDialog, TEventDialog> : IDisposable
        where TEventDialog : CommonDialog {
        /// <summary>
        /// Dialog is set once here; the private setter keeps derived providers from replacing it
        /// later.
        /// </summary>
        public DialogProviderBase(TDialog dialog) {
            this.Dialog = dialog;
        }
        public TDialog Dialog { get; private set; }
        public abstract void AssignProperties(TEventDialog propertiesHolder);
        public abstract void Dispose();
    }
    internal sealed class DialogProviderStub<TDialog, TEventDialog> : DialogProviderBase<TDialog, TEventDialog>
        where TDialog : ICommonDialog
        where TEventDialog : CommonDialog {
        public DialogProviderStub(TDialog dialog) : base(dialog) {}
        /// <summary>
        /// Does nothing, so the wrapped dialog is shown with whatever settings it already has.
        /// </summary>
        public override void AssignProperties(TEventDialog propertiesHolder) {}
        public override void Dispose() {}
    }
    internal sealed class FolderBrowserDialogProvider : DialogProviderBase<IFolderBrowserDialog, FolderBrowserDialog> {
        public FolderBrowserDialogProvider(IFolderBrowserDialog dialog) : base(dialog) { }
        public override void AssignProperties(FolderBrowserDialog propertiesHolder) {
            CommonDialogPropertiesHelper.AssignProperties(propertiesHolder, this.Dialog);
        }
        /// <summary>
        /// Disposes the wrapped dialog, skipping a null one; FolderBrowserDialogService hands this
        /// provider a dialog created just for one display.
        /// </summary>
        public sealed override void Dispose() {
            if(this.Dialog != null)
                this.Dialog.Dispose();
            GC.SuppressFinalize(this);
        }
    }
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract class FileDialogProvider<TDialog, TEventDialog> : DialogProviderBase<TDialog, TEventDialog>
        where TDialog : IFileDialog
        where TEventDialog : FileDialog {
        public FileDialogProvider(TDialog dialog) : base(dialog) { }
    }
    internal sealed class OpenFileDialogProvider : FileDialogProvider<IOpenFileDialog, OpenFileDialog> {
        public OpenFileDialogProvider(IOpenFileDialog dialog) : base(dialog) { }
        /// <summary>
        /// Copies the open-file settings from the WinForms holder onto Dialog through the shared
        /// helper; the save-file provider does the same for its pair of types.
        /// </summary>
        public override void AssignProperties(OpenFileDialog propertiesHolder) {
            CommonDialogPropertiesHelper.AssignProperties(propertiesHolder, this.Dialog);
        }
    }
    internal sealed class SaveFileDialogProvider : FileDialogProvider<ISaveFileDialog, SaveFileDialog> {
        public SaveFileDialogProvider(ISaveFileDialog dialog) : base(dialog) { }
        public override void AssignProperties(SaveFileDialog propertiesHolder) {
            CommonDialogPropertiesHelper.AssignProperties(propertiesHolder, this.Dialog);
        }
    }
}
