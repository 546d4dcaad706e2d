/*
 * Adds open-file settings and the selected file list to the shared file-dialog service. The base
 * class drives the dialog, calling back into the overrides here to create the dialog or provider,
 * copy settings onto the WinForms dialog, and collect results. fileNames holds the chosen names:
 * it is filled after a confirmed dialog and, during the OK callback, set only for the duration of
 * the base handler. Instances come from the static Create overloads through DynamicServiceSource,
 * since constructors are protected.
 */
namespace CYMENEX.Utils.MVVM.Services {
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.IO;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using CYMENEX.Utils.CommonDialogs;
    using CYMENEX.Utils.CommonDialogs.Internal;
    using CYMENEX.Utils.MVVM.Services.Internal;

    public class OpenFileDialogService : FileDialogService<IOpenFileDialog, OpenFileDialog> {
        protected OpenFileDialogService(IWin32Window owner, OpenFileDialogServiceOptions options) : this(owner, options, FileBrowserStyle.Default) { }
        protected OpenFileDialogService(IWin32Window owner, OpenFileDialogServiceOptions options, FileBrowserStyle dialogStyle) : base(owner, options ?? OpenFileDialogServiceOptions.Default, dialogStyle) { }
        protected OpenFileDialogService(IWin32Window owner, CommonDialog dialog) : base(owner, dialog) { }
        #region properties
        [ DefaultValue(false) ]
        public bool MultiSelect { get; set; }
        [ EditorBrowsable(EditorBrowsableState.Never), DefaultValue(false), CLSCompliant(false) ]
        public bool Multiselect { get { return multiselectCore.GetValueOrDefault(MultiSelect); } set { multiselectCore = value; } }
        [ DefaultValue(false) ]
        public bool ShowReadOnly { get; set; }
        [ DefaultValue(false) ]
        public bool ReadOnlyChecked { get; set; }
        [ Browsable(false), EditorBrowsable(EditorBrowsableState.Never) ]
        public object Files { get { return FileInfoWrapper.EnumerableCast(GetFileInfos()); } }
        #endregion
        #region private members
        bool? multiselectCore;
        /// <summary>
        /// Starts empty, so Files yields nothing until a result or OK callback fills it.
        /// </summary>
        string[] fileNames = EmptyArray<string>.Instance;
        IEnumerable<FileInfoWrapper> GetFileInfos() {
            foreach(string info in fileNames)
                yield return FileInfoWrapper.Create(info);
        }
        #endregion
        protected override FileDialogProvider<IOpenFileDialog, OpenFileDialog> CreateDialogProvider(IOpenFileDialog dialog) {
            return new OpenFileDialogProvider(dialog);
        }
        protected override IOpenFileDialog CreateDialogWrapper(OpenFileDialog dialog) {
            return CommonDialogCreator.CreateOpenFileDialogWrapper(dialog);
        }
        protected override IOpenFileDialog CreateDialog() {
            return CommonDialogCreator.CreateOpenFileDialog(this.DialogStyle);
        }
        public override void Reset() {
            Initialize(OpenFileDialogServiceOptions.Default);
        }
        /// <summary>
        /// options must be an OpenFileDialogServiceOptions, because its fields are read after the
        /// cast without a null check.
        /// </summary>
        protected override void Initialize(FileDialogServiceOptions options) {
            base.Initialize(options);
            OpenFileDialogServiceOptions openFileDialogOptions = options as OpenFileDialogServiceOptions;
            this.MultiSelect = FileDialogServicesHelper.FalseDefaultValue(openFileDialogOptions.MultiSelect);
            this.ShowReadOnly = FileDialogServicesHelper.FalseDefaultValue(openFileDialogOptions.ShowReadOnly);
            this.ReadOnlyChecked = FileDialogServicesHelper.FalseDefaultValue(openFileDialogOptions.ReadOnlyChecked);
        }
        protected override void ApplyOptions(OpenFileDialog fileDialog) {
            base.ApplyOptions(fileDialog);
            // Uses Multiselect, so an explicitly set value there overrides MultiSelect on the
            // dialog.
            fileDialog.Multiselect = this.Multiselect;
            fileDialog.ShowReadOnly = this.ShowReadOnly;
            fileDialog.ReadOnlyChecked = this.ReadOnlyChecked;
        }
        protected override void CreateResults(IOpenFileDialog fileDialog) {
            base.CreateResults(fileDialog);
            // Keeps the selection after the dialog closes, so Files reports it until the next
            // display.
            this.fileNames = fileDialog.FileNames;
        }
        protected override void FileDialogOkCallbackCore(object sender, CancelEventArgs e) {
            IOpenFileDialog fileDialog = (IOpenFileDialog)sender;
            // The dialog's names are visible through Files only while the base callback runs and
            // are cleared to empty right after it.
            this.fileNames = fileDialog.FileNames;
            base.FileDialogOkCallbackCore(sender, e);
            this.fileNames = EmptyArray<string>.Instance;
        }
        #region static
        public static OpenFileDialogService Create() { return Create(null, (OpenFileDialogServiceOptions)null); }
        public static OpenFileDialogService Create(OpenFileDialogServiceOptions options) { return Create(null, options); }
        public static OpenFileDialogService Create(FileBrowserStyle dialogStyle) { return Create(null, null, dialogStyle); }
        public static OpenFileDialogService Create(IWin32Window owner, OpenFileDialogServiceOptions options) {
            return Create(owner, options, FileBrowserStyle.Default);
        }
        public static OpenFileDialogService Create(CommonDialog openFileDialog) { return Create(null, openFileDialog); }
        /// <summary>
        /// Only an open-file dialog, abstract or WinForms, is accepted; any other dialog is passed
        /// to WrongDialogTypeException.Mute, and a service with default options is returned.
        /// </summary>
        public static OpenFileDialogService Create(IWin32Window owner, CommonDialog dialog) {
            if(dialog is IOpenFileDialog || dialog is OpenFileDialog)
                return (OpenFileDialogService)DynamicServiceSource.Create<OpenFileDialogService, IWin32Window, CommonDialog>(GetOpenFileDialogServiceInterfaces(), owner, dialog);
            WrongDialogTypeException.Mute(dialog);
            return Create(owner, (OpenFileDialogServiceOptions)null);
        }
        public static OpenFileDialogService Create(IWin32Window owner, OpenFileDialogServiceOptions options, FileBrowserStyle dialogStyle) {
            return (OpenFileDialogService)DynamicServiceSource.Create<OpenFileDialogService, IWin32Window, OpenFileDialogServiceOptions, FileBrowserStyle>(GetOpenFileDialogServiceInterfaces(), owner, options ?? OpenFileDialogServiceOptions.Default, dialogStyle);
        }
        static Type[] GetOpenFileDialogServiceInterfaces() {
            IMVVMServiceTypesResolver resolver = (IMVVMServiceTypesResolver)MVVMTypesResolver.Instance;
            // The service implements three interfaces: the general file-dialog one, the
            // open-dialog one and the open-file one, in that order.
            return new Type[] { resolver.GetIFileDialogServiceBaseType(), resolver.GetIOpenDialogServiceBaseType(), resolver.GetIOpenFileDialogServiceType() };
        }
        internal static void RegisterService() {
            FileDialogServicesHelper.RegisterService(Create);
        }
        internal static void RegisterService(FileBrowserStyle dialogStyle) {
            FileDialogServicesHelper.RegisterService(() => Create(dialogStyle));
        }
        #endregion
        /// <summary>
        /// Supplies the WinForms dialog the base class fills with settings.
        /// </summary>
        protected override OpenFileDialog CreateCommonDialog() {
            return new OpenFileDialog();
        }
    }
}
