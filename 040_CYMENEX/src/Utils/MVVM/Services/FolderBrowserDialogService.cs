/*
 * Shows a folder-picker dialog for a view model and keeps the chosen path in ResultPath.
 * ShowDialog copies the service's settings onto a temporary WinForms FolderBrowserDialog, lets the
 * DialogStyle callback adjust it, and hands it to a provider that applies those values to the
 * dialog actually shown. A dialog supplied by the caller gets a stub provider, so its own settings
 * are used and it is not disposed. Constructors are protected, so instances come from the static
 * Create overloads through DynamicServiceSource.
 */
namespace CYMENEX.Utils.MVVM.Services {
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.IO;
    using System.Windows.Forms;
    using CYMENEX.Utils.CommonDialogs;
    using CYMENEX.Utils.CommonDialogs.Internal;
    using CYMENEX.Utils.MVVM.Services.Internal;
    public class FolderBrowserDialogService {
        private readonly CommonDialog dialog;
        /// <summary>
        /// A null options argument is replaced by the defaults in the three-argument constructor.
        /// </summary>
        protected FolderBrowserDialogService(IWin32Window owner, FolderBrowserDialogServiceOptions options) : this(owner, options, FolderBrowserStyle.Default) { }
        protected FolderBrowserDialogService(IWin32Window owner, FolderBrowserDialogServiceOptions options, FolderBrowserStyle dialogStyle) {
            this.Owner = owner;
            this.Initialize(options ?? FolderBrowserDialogServiceOptions.Default);
            this.FolderBrowserStyle = dialogStyle;
        }
        /// <summary>
        /// Initialize is not run on this path, and ShowDialog then uses a stub provider that
        /// ignores the copied settings, so the supplied dialog's own settings apply.
        /// </summary>
        protected FolderBrowserDialogService(IWin32Window owner, CommonDialog dialog) {
            this.Owner = owner;
            this.dialog = dialog;
        }
        void Initialize(FolderBrowserDialogServiceOptions options) {
            this.RootFolder = options.RootFolder;
            this.StartPath = options.StartPath;
            this.ShowNewFolderButton = FileDialogServicesHelper.TrueDefaultValue(options.ShowNewFolderButton);
            this.Description = options.Description;
            this.RestorePreviouslySelectedDirectory = FileDialogServicesHelper.TrueDefaultValue(options.RestorePreviouslySelectedDirectory);
        }
        #region properties
        [ Browsable(false) ]
        public IWin32Window Owner { get; private set; }
        [ Browsable(false) ]
        public string ResultPath { get; private set; }
        [ DefaultValue(null) ]
        public string StartPath { get; set; }
        [ DefaultValue(null) ]
        public string Description { get; set; }
        [ DefaultValue(Environment.SpecialFolder.Desktop) ]
        public Environment.SpecialFolder RootFolder { get; set; }
        [ DefaultValue(true) ]
        public bool ShowNewFolderButton { get; set; }
        [ DefaultValue(true) ]
        public bool RestorePreviouslySelectedDirectory { get; set; }
        [ DefaultValue(FolderBrowserStyle.Default) ]
        public FolderBrowserStyle FolderBrowserStyle { get; set; }
        #region nested
        /// <summary>
        /// Called with the WinForms holder after the service's settings are copied onto it, so it
        /// can override them before AssignProperties runs.
        /// </summary>
        [Browsable(false)]
        public Action<FolderBrowserDialog> DialogStyle;
        #endregion nested
        #endregion
        #region methods
        [ EditorBrowsable(EditorBrowsableState.Never), Browsable(false) ]
        public bool ShowDialog() {
            using(var propertiesHolder = new FolderBrowserDialog()) {
                // Forwards a HelpRequest raised by the displayed dialog to the WinForms holder, so
                // handlers attached to the holder still run.
                EventHandler helpRequestHandler = (o, e) => CommonDialogRuntimeHelper.InvokeHelpRequest(propertiesHolder, e);
                propertiesHolder.Description = this.Description;
                propertiesHolder.RootFolder = this.RootFolder;
                propertiesHolder.ShowNewFolderButton = this.ShowNewFolderButton;
                propertiesHolder.SelectedPath = GetSelectedPath();
                if(DialogStyle != null)
                    DialogStyle(propertiesHolder);
                // Disposing the provider disposes a dialog it created, but not one the caller
                // supplied.
                using(var dialogProvider = CreateDialogProvider()) {
                    dialogProvider.AssignProperties(propertiesHolder);
                    dialogProvider.Dialog.HelpRequest += helpRequestHandler;
                    bool isOk = false;
                    // With an owner the dialog is shown for that window; otherwise the
                    // parameterless overload is used.
                    if(this.Owner != null) {
                        isOk = dialogProvider.Dialog.ShowDialog(this.Owner) == CommonDialogs.Internal.DialogResult.OK;
                    }
                    else {
                        isOk = dialogProvider.Dialog.ShowDialog() == CommonDialogs.Internal.DialogResult.OK;
                    }
                    // ResultPath changes only on OK; after a cancel the previous result stays and
                    // GetSelectedPath may still start from it.
                    if(isOk)
                        this.ResultPath = dialogProvider.Dialog.SelectedPath;
                    return isOk;
                }
            }
        }
        /// <summary>
        /// Reapplies the default options only; Owner, FolderBrowserStyle, DialogStyle and
        /// ResultPath keep their current values.
        /// </summary>
        public void Reset() {
            Initialize(FolderBrowserDialogServiceOptions.Default);
        }
        /// <summary>
        /// Three cases: no supplied dialog creates a new one owned by the provider; a supplied
        /// IFolderBrowserDialog is used directly; a supplied WinForms FolderBrowserDialog is
        /// wrapped first. Both supplied cases use the stub.
        /// </summary>
        DialogProviderBase<IFolderBrowserDialog, FolderBrowserDialog> CreateDialogProvider() {
            if(this.dialog == null) {
                return new FolderBrowserDialogProvider(CreateDialog());
            }
            var commonDialog = this.dialog as IFolderBrowserDialog;
            if(commonDialog != null) {
                return new DialogProviderStub<IFolderBrowserDialog, FolderBrowserDialog>(commonDialog);
            }
            return new DialogProviderStub<IFolderBrowserDialog, FolderBrowserDialog>(
                CommonDialogCreator.CreateFolderBrowserDialogWrapper(this.dialog as FolderBrowserDialog));
        }
        protected virtual IFolderBrowserDialog CreateDialog() {
            return CommonDialogCreator.CreateFolderBrowserDialog(this.FolderBrowserStyle);
        }
        /// <summary>
        /// A previous result wins over StartPath when restoring is on. Example: StartPath "A",
        /// ResultPath "B" and RestorePreviouslySelectedDirectory true give "B"; with restoring off
        /// they give "A"; with both paths empty the result is an empty string.
        /// </summary>
        string GetSelectedPath() {
            string path = string.Empty;
            if(!string.IsNullOrEmpty(this.StartPath))
                path = this.StartPath;
            if(this.RestorePreviouslySelectedDirectory && !string.IsNullOrEmpty(this.ResultPath))
                path = this.ResultPath;
            return path;
        }
        #endregion
        #region static
        public static FolderBrowserDialogService Create() { return Create(null, (FolderBrowserDialogServiceOptions)null); }
        public static FolderBrowserDialogService Create(FolderBrowserDialogServiceOptions options) { return Create(null, options); }
        public static FolderBrowserDialogService Create(FolderBrowserStyle dialogStyle) { return Create(null, null, dialogStyle); }
        public static FolderBrowserDialogService Create(IWin32Window owner, FolderBrowserDialogServiceOptions options) {
            return Create(owner, options, FolderBrowserStyle.Default);
        }
        public static FolderBrowserDialogService Create(CommonDialog dialog) { return Create(null, dialog); }
        /// <summary>
        /// Only a folder-browser dialog, abstract or WinForms, is accepted; any other dialog is
        /// passed to WrongDialogTypeException.Mute, and a service with default options is returned
        /// instead.
        /// </summary>
        public static FolderBrowserDialogService Create(IWin32Window owner, CommonDialog dialog) {
            if(dialog is IFolderBrowserDialog || dialog is FolderBrowserDialog) {
                IMVVMServiceTypesResolver resolver = MVVMTypesResolver.Instance as IMVVMServiceTypesResolver;
                return (FolderBrowserDialogService)DynamicServiceSource.Create<FolderBrowserDialogService, IWin32Window, CommonDialog>(new Type[] { resolver.GetIFolderBrowserDialogServiceType() }, owner, dialog);
            }
            WrongDialogTypeException.Mute(dialog);
            return Create(owner, (FolderBrowserDialogServiceOptions)null);
        }
        public static FolderBrowserDialogService Create(
            IWin32Window owner, FolderBrowserDialogServiceOptions options, FolderBrowserStyle dialogStyle) {
            IMVVMServiceTypesResolver resolver = MVVMTypesResolver.Instance as IMVVMServiceTypesResolver;
            // Null options become the defaults here as well, before they reach the constructor.
            return
                (FolderBrowserDialogService)
                DynamicServiceSource.Create<FolderBrowserDialogService, IWin32Window, FolderBrowserDialogServiceOptions, FolderBrowserStyle>(
                    new Type[] { resolver.GetIFolderBrowserDialogServiceType() }, owner,
                    options ?? FolderBrowserDialogServiceOptions.Default, dialogStyle);
        }
        /// <summary>
        /// Registers Create as the factory FileDialogServicesHelper uses for this service; the
        /// overload below fixes the dialog style in a lambda.
        /// </summary>
        internal static void RegisterService() {
            FileDialogServicesHelper.RegisterService(Create);
        }
        internal static void RegisterService(FolderBrowserStyle dialogStyle) {
            FileDialogServicesHelper.RegisterService(() => Create(dialogStyle));
        }
        #endregion
    }
}
