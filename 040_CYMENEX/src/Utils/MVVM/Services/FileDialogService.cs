/*
 * Wraps a WinForms save file dialog behind a dialog service. Initialize copies an options object
 * into the service's properties, and ApplyOptions later pushes those properties onto a
 * SaveFileDialog. While the dialog's FileOk event is handled, the chosen file is exposed through
 * File as a FileInfoWrapper built by DynamicServiceSource, and File is cleared again once the
 * caller's callback returns. FileDialogService holds the shared title, filter and filter-index
 * logic plus the event wiring. SaveFileDialogService adds save-specific settings, its dialog
 * factories and static Create overloads that all end in DynamicServiceSource.
 */
using System;
using System.ComponentModel;
using System.IO;
using CYMENEX.Utils.CommonDialogs;
using IWin32Window = System.Windows.Forms.IWin32Window;

namespace CYMENEX.Utils.MVVM.Services {
    /// <summary>
    /// Forwards each member unchanged to one FileInfo made from the path given to the constructor,
    /// so a null or malformed path fails in the FileInfo constructor rather than later.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class FileInfoWrapper {
        readonly FileInfo fileInfo;
        public FileInfoWrapper(string fileName) {
            this.fileInfo = new FileInfo(fileName);
        }
        public string Name { get { return fileInfo.Name; } }
        public string DirectoryName { get { return fileInfo.DirectoryName; } }
        public long Length { get { return fileInfo.Length; } }
        public bool Exists { get { return fileInfo.Exists; } }
        public StreamWriter AppendText() { return fileInfo.AppendText(); }
        public FileInfo CopyTo(string destFileName, bool overwrite) { return fileInfo.CopyTo(destFileName, overwrite); }
        public FileStream Create() { return fileInfo.Create(); }
        public StreamWriter CreateText() { return fileInfo.CreateText(); }
        public void Delete() { fileInfo.Delete(); }
        public void MoveTo(string destFileName) { fileInfo.MoveTo(destFileName); }
        public FileStream Open(FileMode mode, FileAccess access, FileShare share) { return fileInfo.Open(mode, access, share); }
        public FileStream OpenRead() { return fileInfo.OpenRead(); }
        public StreamReader OpenText() { return fileInfo.OpenText(); }
        public FileStream OpenWrite() { return fileInfo.OpenWrite(); }
        public FileAttributes Attributes { get { return fileInfo.Attributes; } set { fileInfo.Attributes = value; } }
        /// <summary>
        /// Does not call the constructor directly. It hands DynamicServiceSource the
        /// IFileSystemInfo and IFileInfo types resolved at runtime by MVVMTypesResolver, together
        /// with fileName.
        /// </summary>
        public static FileInfoWrapper Create(string fileName) {
            return DynamicServiceSource.Create<FileInfoWrapper, string>(new Type[] { MVVMTypesResolver.Instance.GetIFileSystemInfoType(), MVVMTypesResolver.Instance.GetIFileInfoType() }, fileName);
        }
        /// <summary>
        /// Cache shared by all calls to EnumerableCast; it starts null.
        /// </summary>
        static Func<System.Collections.IEnumerable, object> fileInfoConverter;
        /// <summary>
        /// The cache field is passed by ref so GetEnumerableCast can store the converter it builds.
        /// The IFileInfo type is supplied as a lambda, so it is resolved only when the helper asks
        /// for it.
        /// </summary>
        protected internal static object EnumerableCast(System.Collections.IEnumerable files) {
            return DynamicCastHelper.GetEnumerableCast(ref fileInfoConverter, () => MVVMTypesResolver.Instance.GetIFileInfoType()).Invoke(files);
        }
    }
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract partial class FileDialogService<TFileDialog, TEventDialog>
        where TFileDialog : IFileDialog
        where TEventDialog: System.Windows.Forms.FileDialog {
        /// <summary>
        /// Assigned only by the constructor that takes an existing CommonDialog; the options-based
        /// constructors leave it null.
        /// </summary>
        readonly System.Windows.Forms.CommonDialog dialog;
        [Browsable(false)]
        public Action<TEventDialog> FileDialogStyle;
        /// <summary>
        /// Non-null while FileDialogOkCallbackCore runs the caller's callback, or after
        /// CreateResults has stored the final selection; null otherwise, as File returns it.
        /// </summary>
        FileInfoWrapper fileCore;
        /// <summary>
        /// Caller's FileOk callback; while it is null, FileDialogOkCallback does nothing and File
        /// is not set during FileOk.
        /// </summary>
        Action<System.ComponentModel.CancelEventArgs> fileOKCore;
        protected abstract TEventDialog CreateCommonDialog();
        public abstract void Reset();
        protected abstract FileDialogProvider<TFileDialog, TEventDialog> CreateDialogProvider(TFileDialog dialog);
        protected abstract TFileDialog CreateDialogWrapper(TEventDialog dialog);
        protected abstract TFileDialog CreateDialog();
        /// <summary>
        /// Same as the next constructor with FileBrowserStyle.Default.
        /// </summary>
        protected FileDialogService(IWin32Window owner, FileDialogServiceOptions options) : this(owner, options, FileBrowserStyle.Default) { }
        /// <summary>
        /// Initialize runs before DialogStyle is assigned, so an override of Initialize still sees
        /// DialogStyle at its zero value.
        /// </summary>
        protected FileDialogService(IWin32Window owner, FileDialogServiceOptions options, FileBrowserStyle dialogStyle) {
            Owner = owner;
            Initialize(options);
            DialogStyle = dialogStyle;
        }
        /// <summary>
        /// Skips Initialize, so Title, Filter and FilterIndex keep their type defaults (null, null,
        /// 0); the DefaultValue(1) attribute on FilterIndex assigns nothing.
        /// </summary>
        protected FileDialogService(IWin32Window owner, System.Windows.Forms.CommonDialog dialog) {
            Owner = owner;
            this.dialog = dialog;
        }
        [Browsable(false)]
        public IWin32Window Owner { get; private set; }
        [DefaultValue(null)]
        public string Title { get; set; }
        [DefaultValue(null)]
        public string Filter { get; set; }
        [DefaultValue(1)]
        public int FilterIndex { get; set; }
        [DefaultValue(FileBrowserStyle.Default)]
        public FileBrowserStyle DialogStyle { get; set; }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object File { get { return fileCore; } }
        /// <summary>
        /// FileDialogOkCallback is added after the caller's FileOk handler, and multicast delegates
        /// run in subscription order, so it fires after that handler. UnsubscribeDialogEvents must
        /// receive the same handler instances for the removals to take effect.
        /// </summary>
        void SubscribeDialogEvents(TFileDialog fileDialog, EventHandler helpRequestEventHandler, CancelEventHandler fileOkEventHandler) {
            fileDialog.HelpRequest += helpRequestEventHandler;
            fileDialog.FileOk += fileOkEventHandler;
            fileDialog.FileOk += FileDialogOkCallback;
        }
        void UnsubscribeDialogEvents(TFileDialog fileDialog, EventHandler helpRequestEventHandler, CancelEventHandler fileOkEventHandler) {
            fileDialog.HelpRequest -= helpRequestEventHandler;
            fileDialog.FileOk -= fileOkEventHandler;
            fileDialog.FileOk -= FileDialogOkCallback;
        }
        /// <summary>
        /// Copies the filter the user last picked back into the service, so the next ApplyOptions
        /// starts the dialog on that filter.
        /// </summary>
        protected virtual void RestoreOptions(TFileDialog fileDialog) {
            FilterIndex = fileDialog.FilterIndex;
        }
        /// <summary>
        /// Keeps the final selection in File after the dialog closes, unlike the FileOk path, which
        /// clears it.
        /// </summary>
        protected virtual void CreateResults(TFileDialog fileDialog) {
            fileCore = FileInfoWrapper.Create(fileDialog.FileName);
        }
        void FileDialogOkCallback(object sender, CancelEventArgs e) {
            if(fileOKCore != null)
                FileDialogOkCallbackCore(sender, e);
        }
        /// <summary>
        /// Sets File only for the duration of the callback. For example, choosing report.txt makes
        /// File wrap that path while fileOKCore runs, and File is null again afterwards. The
        /// callback receives the FileOk CancelEventArgs, so setting e.Cancel there keeps the dialog
        /// open.
        /// </summary>
        protected virtual void FileDialogOkCallbackCore(object sender, CancelEventArgs e) {
            fileCore = FileInfoWrapper.Create(((TFileDialog)sender).FileName);
            fileOKCore(e);
            fileCore = null;
        }
        /// <summary>
        /// Copies only the three shared options; derived services override this to read their own
        /// fields.
        /// </summary>
        protected virtual void Initialize(FileDialogServiceOptions options) {
            Title = options.Title;
            Filter = options.Filter;
            FilterIndex = options.FilterIndex;
        }
        /// <summary>
        /// Writes the service's current property values, not the options object, so changes made
        /// after construction or Reset are what the dialog shows.
        /// </summary>
        protected virtual void ApplyOptions(TEventDialog fileDialog) {
            fileDialog.Title = Title;
            fileDialog.Filter = Filter;
            fileDialog.FilterIndex = FilterIndex;
        }
    }
    /// <summary>
    /// Pairs ISaveFileDialog with the WinForms SaveFileDialog and adds the default name, default
    /// extension and the two prompt flags.
    /// </summary>
    public class SaveFileDialogService : FileDialogService<ISaveFileDialog, System.Windows.Forms.SaveFileDialog> {
        protected SaveFileDialogService(IWin32Window owner, SaveFileDialogServiceOptions options)
            : this(owner, options, FileBrowserStyle.Default) { }
        /// <summary>
        /// Null options are replaced by the shared read-only SaveFileDialogServiceOptions.Default.
        /// </summary>
        protected SaveFileDialogService(IWin32Window owner, SaveFileDialogServiceOptions options, FileBrowserStyle dialogStyle) 
            : base(owner, options ?? SaveFileDialogServiceOptions.Default, dialogStyle) {
        }
        protected SaveFileDialogService(IWin32Window owner, System.Windows.Forms.CommonDialog dialog) : base(owner, dialog) { }
        [DefaultValue(null)]
        public string DefaultExt { get; set; }
        [DefaultValue(null)]
        public string DefaultFileName { get; set; }
        [DefaultValue(false)]
        public bool CreatePrompt { get; set; }
        [DefaultValue(true)]
        public bool OverwritePrompt { get; set; }
        /// <summary>
        /// Restores every property from the shared default options: null title, filter, extension
        /// and name, and FilterIndex 1.
        /// </summary>
        public override void Reset() {
            Initialize(SaveFileDialogServiceOptions.Default);
        }
        protected override FileDialogProvider<ISaveFileDialog, System.Windows.Forms.SaveFileDialog> CreateDialogProvider(ISaveFileDialog dialog) {
            return new SaveFileDialogProvider(dialog);
        }
        protected override ISaveFileDialog CreateDialogWrapper(System.Windows.Forms.SaveFileDialog dialog) {
            return CYMENEX.Utils.CommonDialogs.Internal.CommonDialogCreator.CreateSaveFileDialogWrapper(dialog);
        }
        protected override ISaveFileDialog CreateDialog() {
            return CYMENEX.Utils.CommonDialogs.Internal.CommonDialogCreator.CreateSaveFileDialog(DialogStyle);
        }
        /// <summary>
        /// Reads the save-specific fields from options cast to SaveFileDialogServiceOptions.
        /// FileDialogServicesHelper turns each DefaultBoolean prompt into a bool; the DefaultValue
        /// attributes record false for CreatePrompt and true for OverwritePrompt.
        /// </summary>
        protected override void Initialize(FileDialogServiceOptions options) {
            base.Initialize(options);
            SaveFileDialogServiceOptions saveFileDialogOptions = options as SaveFileDialogServiceOptions;
            DefaultExt = saveFileDialogOptions.DefaultExt;
            DefaultFileName = saveFileDialogOptions.DefaultFileName;
            CreatePrompt = Internal.FileDialogServicesHelper.FalseDefaultValue(saveFileDialogOptions.CreatePrompt);
            OverwritePrompt = Internal.FileDialogServicesHelper.TrueDefaultValue(saveFileDialogOptions.OverwritePrompt);
        }
        /// <summary>
        /// Base options go first; then DefaultFileName becomes the dialog's initial FileName.
        /// </summary>
        protected override void ApplyOptions(System.Windows.Forms.SaveFileDialog fileDialog) {
            base.ApplyOptions(fileDialog);
            fileDialog.FileName = DefaultFileName;
            fileDialog.DefaultExt = DefaultExt;
            fileDialog.CreatePrompt = CreatePrompt;
            fileDialog.OverwritePrompt = OverwritePrompt;
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowDialog(Action<System.ComponentModel.CancelEventArgs> fileOK, string directoryName, string fileName) {
            if (fileName != null) {
                DefaultFileName = fileName;
            }
            return ShowDialog(fileOK, directoryName);
        }
        /// <summary>
        /// Chains through Create(null, null) and then Create(null, null, Default), where the null
        /// options become SaveFileDialogServiceOptions.Default.
        /// </summary>
        public static SaveFileDialogService Create() {
            return Create(null, (SaveFileDialogServiceOptions)null);
        }
        public static SaveFileDialogService Create(SaveFileDialogServiceOptions options) {
            return Create(null, options);
        }
        public static SaveFileDialogService Create(FileBrowserStyle dialogStyle) {
            return Create(null, null, dialogStyle);
        }
        public static SaveFileDialogService Create(IWin32Window owner, SaveFileDialogServiceOptions options) {
            return Create(owner, options, FileBrowserStyle.Default);
        }
        public static SaveFileDialogService Create(System.Windows.Forms.CommonDialog dialog) {
            return Create(null, dialog);
        }
        /// <summary>
        /// Accepts either the ISaveFileDialog wrapper or a plain WinForms SaveFileDialog. Any other
        /// dialog is passed to WrongDialogTypeException.Mute, and the method then falls back to a
        /// service built from default options.
        /// </summary>
        public static SaveFileDialogService Create(IWin32Window owner, System.Windows.Forms.CommonDialog dialog) {
            if(dialog is ISaveFileDialog || dialog is System.Windows.Forms.SaveFileDialog)
                return DynamicServiceSource.Create<SaveFileDialogService, IWin32Window, System.Windows.Forms.CommonDialog>(GetSaveFileDialogServiceInterfaces(), owner, dialog);
            WrongDialogTypeException.Mute(dialog);
            return Create(owner, (SaveFileDialogServiceOptions)null);
        }
        /// <summary>
        /// The null-options check is repeated here because callers can reach this overload
        /// directly.
        /// </summary>
        public static SaveFileDialogService Create(IWin32Window owner, SaveFileDialogServiceOptions options, FileBrowserStyle dialogStyle) {
            var typesResolver = MVVMTypesResolver.Instance;
            return DynamicServiceSource.Create<SaveFileDialogService, IWin32Window, SaveFileDialogServiceOptions, FileBrowserStyle>(GetSaveFileDialogServiceInterfaces(), owner, options ?? SaveFileDialogServiceOptions.Default, dialogStyle);
        }
        /// <summary>
        /// The two service interface types are resolved at runtime through MVVMTypesResolver.
        /// </summary>
        static Type[] GetSaveFileDialogServiceInterfaces() {
            var typesResolver = (IMVVMServiceTypesResolver)MVVMTypesResolver.Instance;
            return new Type[] { typesResolver.GetIFileDialogServiceBaseType(), typesResolver.GetISaveFileDialogServiceType() };
        }
        /// <summary>
        /// Passes a factory rather than an instance, so each time the helper invokes it a new
        /// service is built through Create.
        /// </summary>
        internal static void RegisterService() {
            Internal.FileDialogServicesHelper.RegisterService(() => Create());
        }
        internal static void RegisterService(FileBrowserStyle dialogStyle) {
            Internal.FileDialogServicesHelper.RegisterService(() => Create(dialogStyle));
        }
        /// <summary>
        /// Supplies the concrete WinForms dialog that ApplyOptions configures.
        /// </summary>
        protected override System.Windows.Forms.SaveFileDialog CreateCommonDialog() {
            return new System.Windows.Forms.SaveFileDialog();
        }
    }
}
