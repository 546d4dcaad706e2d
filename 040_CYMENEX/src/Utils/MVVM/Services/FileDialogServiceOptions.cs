/*
 * Holds the option sets for the save, open and folder-browser dialog services. Each class has
 * writable virtual properties, a Clone that copies them onto a new instance, and an IsDefault that
 * reports whether every property still has its default value. Each also exposes a shared Default:
 * a private sealed subclass whose overrides return fixed values and ignore writes, whose Clone
 * returns itself and whose IsDefault is always true. The same object can therefore be handed out
 * to every caller without any of them changing it.
 */
using System;
using System.ComponentModel;
using CYMENEX.Utils.CommonDialogs;
using CYMENEX.Utils.MVVM.Services.Internal;

namespace CYMENEX.Utils.MVVM.Services {
    public class SaveFileDialogServiceOptions : FileDialogServiceOptions {
        /// <summary>
        /// The constructor chain assigns properties through virtual setters, which here are the
        /// no-op overrides. The instance therefore keeps no state, and every read comes from the
        /// fixed getters.
        /// </summary>
        sealed class SaveFileDialogServiceOptionsDefault : SaveFileDialogServiceOptions {
            SaveFileDialogServiceOptionsDefault() { }
            public override sealed bool IsDefault { get { return true; } }
            public override sealed string Title { get { return null; } set { } }
            public override sealed string Filter { get { return null; } set { } }
            /// <summary>
            /// WinForms file dialogs number filters from 1, hence 1 rather than 0.
            /// </summary>
            public override sealed int FilterIndex { get { return 1; } set { } }
            public override sealed string DefaultFileName { get { return null; } set { } }
            public override sealed string DefaultExt { get { return null; } set { } }
            public override sealed DefaultBoolean CreatePrompt { get { return DefaultBoolean.Default; } set { } }
            public override sealed DefaultBoolean OverwritePrompt { get { return DefaultBoolean.Default; } set { } }
            /// <summary>
            /// Returning this is allowed because the instance cannot change; a caller that writes
            /// to the "copy" changes nothing.
            /// </summary>
            public override sealed CommonDialogServiceOptions Clone() { return this; }
            /// <summary>
            /// Created once, when the nested type is initialized, and returned by every access to
            /// Default.
            /// </summary>
            internal static readonly SaveFileDialogServiceOptions Instance = new SaveFileDialogServiceOptionsDefault();
        }
        /// <summary>
        /// All-default values: null strings, filter index 1 and DefaultBoolean.Default for both
        /// prompts.
        /// </summary>
        public SaveFileDialogServiceOptions() : this(null, null, 1, null, null, DefaultBoolean.Default, DefaultBoolean.Default) { }
        public SaveFileDialogServiceOptions(string title, string filter, int filterIndex, string defaultFileName, string defaultExt, DefaultBoolean createPrompt, DefaultBoolean overwritePrompt) : this(title, filter, filterIndex, defaultFileName, defaultExt, createPrompt, overwritePrompt, FileBrowserStyle.Default) { }
        public SaveFileDialogServiceOptions(string title, string filter, int filterIndex, string defaultFileName, string defaultExt, DefaultBoolean createPrompt, DefaultBoolean overwritePrompt, FileBrowserStyle dialogStyle) : base(title, filter, filterIndex, dialogStyle) {
            DefaultFileName = defaultFileName;
            DefaultExt = defaultExt;
            CreatePrompt = createPrompt;
            OverwritePrompt = overwritePrompt;
        }
        [DefaultValue(null)]
        public virtual string DefaultFileName { get; set; }
        [DefaultValue(null)]
        public virtual string DefaultExt { get; set; }
        [DefaultValue(DefaultBoolean.Default)]
        public virtual DefaultBoolean CreatePrompt { get; set; }
        [DefaultValue(DefaultBoolean.Default)]
        public virtual DefaultBoolean OverwritePrompt { get; set; }
        /// <summary>
        /// Copies the save-specific fields onto the object from base.Clone and casts it to
        /// SaveFileDialogServiceOptions; Create supplies a fresh SaveFileDialogServiceOptions.
        /// </summary>
        public override CommonDialogServiceOptions Clone() {
            SaveFileDialogServiceOptions clone = base.Clone() as SaveFileDialogServiceOptions;
            clone.DefaultFileName = DefaultFileName;
            clone.DefaultExt = DefaultExt;
            clone.CreatePrompt = CreatePrompt;
            clone.OverwritePrompt = OverwritePrompt;
            return clone;
        }
        protected override FileDialogServiceOptions Create() {
            return new SaveFileDialogServiceOptions();
        }
        /// <summary>
        /// Requires the shared fields to be default as well. For example, an instance that differs
        /// only by DefaultExt "txt" reports false.
        /// </summary>
        public override bool IsDefault { get { return base.IsDefault && DefaultFileName == null && DefaultExt == null && CreatePrompt == DefaultBoolean.Default && OverwritePrompt == DefaultBoolean.Default; } }
        /// <summary>
        /// Read-only singleton; assignments to its properties are silently ignored.
        /// </summary>
        public static SaveFileDialogServiceOptions Default {
            get { return SaveFileDialogServiceOptionsDefault.Instance; }
        }
    }
    public class OpenFileDialogServiceOptions : FileDialogServiceOptions {
        /// <summary>
        /// Same pattern as the save default: no-op setters, Clone returns itself, and IsDefault is
        /// fixed at true.
        /// </summary>
        sealed class OpenFileDialogServiceOptionsDefault : OpenFileDialogServiceOptions {
            OpenFileDialogServiceOptionsDefault() { }
            public override sealed bool IsDefault { get { return true; } }
            public override sealed string Title { get { return null; } set { } }
            public override sealed string Filter { get { return null; } set { } }
            public override sealed int FilterIndex { get { return 1; } set { } }
            public override sealed DefaultBoolean ReadOnlyChecked { get { return DefaultBoolean.Default; } set { } }
            public override sealed DefaultBoolean ShowReadOnly { get { return DefaultBoolean.Default; } set { } }
            public override sealed DefaultBoolean MultiSelect { get { return DefaultBoolean.Default; } set { } }
            public override sealed CommonDialogServiceOptions Clone() { return this; }
            internal static readonly OpenFileDialogServiceOptions Instance = new OpenFileDialogServiceOptionsDefault();
        }
        /// <summary>
        /// The constructor parameters run multiSelect, showReadOnly, readOnlyChecked, which is the
        /// reverse of the property declaration order below.
        /// </summary>
        public OpenFileDialogServiceOptions() : this(null, null, 1, DefaultBoolean.Default, DefaultBoolean.Default, DefaultBoolean.Default) { }
        public OpenFileDialogServiceOptions(string title, string filter, int filterIndex, DefaultBoolean multiSelect, DefaultBoolean showReadOnly, DefaultBoolean readOnlyChecked) : this(title, filter, filterIndex, multiSelect, showReadOnly, readOnlyChecked, FileBrowserStyle.Default) { }
        public OpenFileDialogServiceOptions(string title, string filter, int filterIndex, DefaultBoolean multiSelect, DefaultBoolean showReadOnly, DefaultBoolean readOnlyChecked, FileBrowserStyle dialogStyle) : base(title, filter, filterIndex, dialogStyle) {
            MultiSelect = multiSelect;
            ShowReadOnly = showReadOnly;
            ReadOnlyChecked = readOnlyChecked;
        }
        [DefaultValue(DefaultBoolean.Default)]
        public virtual DefaultBoolean ReadOnlyChecked { get; set; }
        [DefaultValue(DefaultBoolean.Default)]
        public virtual DefaultBoolean ShowReadOnly { get; set; }
        [DefaultValue(DefaultBoolean.Default)]
        public virtual DefaultBoolean MultiSelect { get; set; }
        /// <summary>
        /// Adds the three open-specific flags to the clone produced by base.Clone.
        /// </summary>
        public override CommonDialogServiceOptions Clone() {
            OpenFileDialogServiceOptions clone = base.Clone() as OpenFileDialogServiceOptions;
            clone.ReadOnlyChecked = ReadOnlyChecked;
            clone.ShowReadOnly = ShowReadOnly;
            clone.MultiSelect = MultiSelect;
            return clone;
        }
        protected override FileDialogServiceOptions Create() {
            return new OpenFileDialogServiceOptions();
        }
        /// <summary>
        /// An instance reports true only when the base fields are default and all three flags are
        /// DefaultBoolean.Default.
        /// </summary>
        public override bool IsDefault { get { return base.IsDefault && ReadOnlyChecked == DefaultBoolean.Default && ShowReadOnly == DefaultBoolean.Default && MultiSelect == DefaultBoolean.Default; } }
        public static OpenFileDialogServiceOptions Default {
            get { return OpenFileDialogServiceOptionsDefault.Instance; }
        }
    }
    /// <summary>
    /// Derives from CommonDialogServiceOptions directly, not from FileDialogServiceOptions, so it
    /// has no title, filter or filter index.
    /// </summary>
    public class FolderBrowserDialogServiceOptions : CommonDialogServiceOptions {
        sealed class FolderBrowserDialogServiceOptionsDefault : FolderBrowserDialogServiceOptions {
            FolderBrowserDialogServiceOptionsDefault() { }
            public override sealed bool IsDefault { get { return true; } }
            public override sealed string Description { get { return null; } set { } }
            public override sealed string StartPath { get { return null; } set { } }
            /// <summary>
            /// Desktop is the fixed root, matching the parameterless constructor and the
            /// DefaultValue attribute.
            /// </summary>
            public override sealed Environment.SpecialFolder RootFolder { get { return Environment.SpecialFolder.Desktop; } set { } }
            public override sealed DefaultBoolean ShowNewFolderButton { get { return DefaultBoolean.Default; } set { } }
            public override sealed DefaultBoolean RestorePreviouslySelectedDirectory { get { return DefaultBoolean.Default; } set { } }
            public override sealed CommonDialogServiceOptions Clone() { return this; }
            internal static readonly FolderBrowserDialogServiceOptions Instance = new FolderBrowserDialogServiceOptionsDefault();
        }
        /// <summary>
        /// Parameter order is rootFolder, startPath, showNewFolderButton, description,
        /// restorePreviouslySelectedDirectory, which differs from the property declaration order.
        /// </summary>
        public FolderBrowserDialogServiceOptions() : this(Environment.SpecialFolder.Desktop, null, DefaultBoolean.Default, null, DefaultBoolean.Default) { }
        public FolderBrowserDialogServiceOptions(Environment.SpecialFolder rootFolder, string startPath, DefaultBoolean showNewFolderButton, string description, DefaultBoolean restorePreviouslySelectedDirectory) {
            RootFolder = rootFolder;
            StartPath = startPath;
            ShowNewFolderButton = showNewFolderButton;
            Description = description;
            RestorePreviouslySelectedDirectory = restorePreviouslySelectedDirectory;
        }
        [DefaultValue(null)]
        public virtual string Description { get; set; }
        [DefaultValue(null)]
        public virtual string StartPath { get; set; }
        [DefaultValue(Environment.SpecialFolder.Desktop)]
        public virtual Environment.SpecialFolder RootFolder { get; set; }
        [DefaultValue(DefaultBoolean.Default)]
        public virtual DefaultBoolean ShowNewFolderButton { get; set; }
        [DefaultValue(DefaultBoolean.Default)]
        public virtual DefaultBoolean RestorePreviouslySelectedDirectory { get; set; }
        /// <summary>
        /// Builds the copy through the virtual Create, so a subclass that overrides Create gets a
        /// clone of its own type.
        /// </summary>
        public override CommonDialogServiceOptions Clone() {
            FolderBrowserDialogServiceOptions clone = Create();
            clone.Description = Description;
            clone.StartPath = StartPath;
            clone.RootFolder = RootFolder;
            clone.ShowNewFolderButton = ShowNewFolderButton;
            clone.RestorePreviouslySelectedDirectory = RestorePreviouslySelectedDirectory;
            return clone;
        }
        protected virtual FolderBrowserDialogServiceOptions Create() {
            return new FolderBrowserDialogServiceOptions();
        }
        /// <summary>
        /// Does not call base.IsDefault; only these five properties decide the result, with
        /// RootFolder required to be Desktop.
        /// </summary>
        public override bool IsDefault { get { return Description == null && StartPath == null&& RootFolder == Environment.SpecialFolder.Desktop && ShowNewFolderButton == DefaultBoolean.Default && RestorePreviouslySelectedDirectory == DefaultBoolean.Default; } }
        public static FolderBrowserDialogServiceOptions Default {
            get { return FolderBrowserDialogServiceOptionsDefault.Instance; }
        }
    }
}
