/*
 * Defines registration expressions for a splash screen service, a layout serialization service and
 * file and folder dialog services, each set up through designer-editable properties. Each concrete
 * class overrides CreateService to pass its settings to the matching service's static Create. It
 * overrides GetSerializerParameters to list the values used for persistence, and Clone to build a
 * new expression from them. The dialog expressions keep most of their settings in one options
 * object. The base constructor sets that object before InitExpression runs, and their properties
 * read and write it.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.CommonDialogs;
using CYMENEX.Utils.MVVM.Services;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CYMENEX.Utils.MVVM
{
    /// <summary>
    /// Builds a splash screen service from the Target provider and a tri-state ThrowExceptions
    /// setting.
    /// </summary>
    [TypeConverter("CYMENEX.Utils.MVVM.Design.SplashScreenServiceRegistrationExpressionConverter, CYMENEX.Design, Culture=neutral")]
    public class SplashScreenServiceRegistrationExpression : ServiceRegistrationExpression
    {
        #region Properties

        [DefaultValue(null)]
        [Category("Behavior")]
        public ISplashScreenServiceProvider Target { get; set; }
        [DefaultValue(DefaultBoolean.Default)]
        [Category("Behavior")]
        public DefaultBoolean ThrowExceptions { get; set; }

        #endregion

        #region Init

        internal SplashScreenServiceRegistrationExpression(string key, bool defaultService)
            : base(key, defaultService)
        {
            // Matches the DefaultValue attribute, so a designer treats a new expression's
            // ThrowExceptions as unchanged.
            ThrowExceptions = DefaultBoolean.Default;
        }

        #endregion

        #region GetServiceCore

        protected override object CreateService()
        {
            // Both properties are passed unchanged to SplashScreenService.Create.
            return SplashScreenService.Create(Target, ThrowExceptions);
        }

        #endregion

        #region Persistence

        public override object[] GetSerializerParameters()
        {
            // Target and ThrowExceptions come after the two constructor arguments, and Clone sets
            // them through property initializers after construction.
            return new object[] { Key, DefaultService, Target, ThrowExceptions };
        }

        #endregion

        #region ICloneable implementation
        protected override RegistrationExpression Clone()
        {
            // Key, DefaultService, Target and ThrowExceptions are all carried to the new instance.
            return new SplashScreenServiceRegistrationExpression(Key, DefaultService) { Target = Target, ThrowExceptions = ThrowExceptions };
        }
        #endregion
    }

    /// <summary>
    /// Builds a layout serialization service for Target. AcceptNestedObjects is tri-state on the
    /// expression but is reduced to a bool when the service is created.
    /// </summary>
    [TypeConverter("CYMENEX.Utils.MVVM.Design.LayoutSerializationServiceRegistrationExpressionConverter, CYMENEX.Design, Culture=neutral")]
    public class LayoutSerializationServiceRegistrationExpression : ServiceRegistrationExpression
    {
        #region Properties

        [DefaultValue(null)]
        [Category("Behavior")]
        public IComponent Target { get; set; }
        [DefaultValue(DefaultBoolean.Default)]
        [Category("Behavior")]
        public DefaultBoolean AcceptNestedObjects { get; set; }

        #endregion

        #region Init

        internal LayoutSerializationServiceRegistrationExpression(string key, bool defaultService, DefaultBoolean acceptNestedObjects, 
            IComponent target)
            : base(key, defaultService)
        {
            AcceptNestedObjects = acceptNestedObjects;
            Target = target;
        }

        #endregion

        #region GetServiceCore

        protected override object CreateService()
        {
            // Only an explicit DefaultBoolean.False turns nested objects off.
            // DefaultBoolean.Default and True both pass true.
            return LayoutSerializationService.Create(Target, AcceptNestedObjects != DefaultBoolean.False);
        }

        #endregion

        #region Persistence

        public override object[] GetSerializerParameters()
        {
            // The order matches the constructor's parameters: key, defaultService,
            // acceptNestedObjects, target.
            return new object[] { Key, DefaultService, AcceptNestedObjects, Target };
        }

        #endregion

        #region ICloneable implementation

        protected override RegistrationExpression Clone()
        {
            // All four values go through the constructor, so the clone refers to the same Target
            // component.
            return new LayoutSerializationServiceRegistrationExpression(Key, DefaultService, AcceptNestedObjects, Target);
        }

        #endregion
    }
    /// <summary>
    /// Base for the dialog service expressions. It holds one options object that subclasses expose
    /// as designer properties, and an Owner window that is passed to the service separately.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class CommonDialogServiceRegistrationExpression<TServiceOptions> : ServiceRegistrationExpression
        where TServiceOptions : CommonDialogServiceOptions
    {
        #region Fields

        /// <summary>
        /// Assigned only in the constructor, from either the caller's options or
        /// CreateServiceOptions.
        /// </summary>
        protected readonly TServiceOptions DialogServiceOptions;

        #endregion

        #region Init

        protected abstract void InitExpression(TServiceOptions options);
        protected abstract TServiceOptions CreateServiceOptions();

        #endregion

        #region Properties

        [DefaultValue(null)]
        [Category("Behavior")]
        public IWin32Window Owner { get; set; }

        #endregion

        internal CommonDialogServiceRegistrationExpression(string key, bool defaultService, TServiceOptions options)
            : base(key, defaultService)
        {
            // When options is null, the derived CreateServiceOptions override runs from inside
            // this base constructor, before any derived constructor body. An override must not
            // rely on state set there.
            DialogServiceOptions = options ?? CreateServiceOptions();
            // InitExpression gets the same object the properties write to, so its copies read and
            // store values on one options instance.
            InitExpression(DialogServiceOptions);
        }

        public override object[] GetSerializerParameters()
        {
            // When IsDefault is true the options are written as null. On reload the constructor
            // then gets null and falls back to CreateServiceOptions.
            return new object[] { Key, DefaultService, Owner, !DialogServiceOptions.IsDefault ? DialogServiceOptions : null };
        }
    }
    /// <summary>
    /// Adds the title, filter and filter index, which are stored in the options. It also adds
    /// DialogStyle, which is held on the expression itself.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class FileDialogServiceRegistrationExpression<TServiceOptions> : CommonDialogServiceRegistrationExpression<TServiceOptions>
        where TServiceOptions : FileDialogServiceOptions
    {
        #region Properties

        [DefaultValue(null)]
        [Category("Appearance")]
        public string Title
        {
            get { return DialogServiceOptions.Title; }
            set { DialogServiceOptions.Title = value; }
        }
        [DefaultValue(null)]
        [Category("Behavior")]
        public string Filter
        {
            get { return DialogServiceOptions.Filter; }
            set { DialogServiceOptions.Filter = value; }
        }
        /// <summary>
        /// FilterIndex is read from and written to the options. Its designer default is 1.
        /// </summary>
        [DefaultValue(1)]
        [Category("Behavior")]
        public int FilterIndex
        {
            get { return DialogServiceOptions.FilterIndex; }
            set { DialogServiceOptions.FilterIndex = value; }
        }
        /// <summary>
        /// Unlike the option-backed properties, DialogStyle lives only on the expression. It
        /// reaches the service as a separate argument to Create.
        /// </summary>
        [DefaultValue(FileBrowserStyle.Default)]
        [Category("Appearance")]
        public FileBrowserStyle DialogStyle { get; set; }

        #endregion

        internal FileDialogServiceRegistrationExpression(string key, bool defaultService, TServiceOptions options)
            : base(key, defaultService, options)
        {
        }
        /// <summary>
        /// Copies the settings shared by file dialogs. The open and save subclasses call this first
        /// and then copy their own settings.
        /// </summary>
        protected override void InitExpression(TServiceOptions options)
        {
            Title = options.Title;
            Filter = options.Filter;
            FilterIndex = options.FilterIndex;
        }
        public override object[] GetSerializerParameters()
        {
            // DialogStyle is appended after the base list because it is not part of the options
            // object.
            return new object[] { Key, DefaultService, Owner, !DialogServiceOptions.IsDefault ? DialogServiceOptions : null, DialogStyle};
        }

    }
    /// <summary>
    /// Open file dialog expression that adds multi-select and read-only settings to the shared file
    /// dialog options.
    /// </summary>
    [TypeConverter("CYMENEX.Utils.MVVM.Design.OpenFileDialogServiceRegistrationExpressionConverter, CYMENEX.Design, Culture=neutral")]
    public class OpenFileDialogServiceRegistrationExpression : FileDialogServiceRegistrationExpression<OpenFileDialogServiceOptions>
    {
        #region Properties

        [DefaultValue(DefaultBoolean.Default)]
        [Category("Behavior")]
        public DefaultBoolean MultiSelect
        {
            get { return DialogServiceOptions.MultiSelect; }
            set { DialogServiceOptions.MultiSelect = value; }
        }
        [DefaultValue(DefaultBoolean.Default)]
        [Category("Behavior")]
        public DefaultBoolean ShowReadOnly
        {
            get { return DialogServiceOptions.ShowReadOnly; }
            set { DialogServiceOptions.ShowReadOnly = value; }
        }
        [DefaultValue(DefaultBoolean.Default)]
        [Category("Behavior")]
        public DefaultBoolean ReadOnlyChecked
        {
            get { return DialogServiceOptions.ReadOnlyChecked; }
            set { DialogServiceOptions.ReadOnlyChecked = value; }
        }

        #endregion

        #region Init

        internal OpenFileDialogServiceRegistrationExpression(string key, bool defaultService, OpenFileDialogServiceOptions options)
            : base(key, defaultService, options)
        {
        }

        protected override void InitExpression(OpenFileDialogServiceOptions options)
        {
            // The base copy must run so that the title, filter and filter index are also set.
            base.InitExpression(options);
            MultiSelect = options.MultiSelect;
            ShowReadOnly = options.ShowReadOnly;
            ReadOnlyChecked = options.ReadOnlyChecked;
        }

        #endregion

        #region GetService

        protected override object CreateService()
        {
            // Every option-backed property has already been written into DialogServiceOptions, so
            // only Owner and DialogStyle are passed beside it.
            return OpenFileDialogService.Create(Owner, DialogServiceOptions, DialogStyle);
        }

        #endregion

        #region ICloneable implementation
        protected override RegistrationExpression Clone()
        {
            // The clone gets this same options instance, not a copy. Later edits through either
            // expression's option-backed properties show up in both.
            return new OpenFileDialogServiceRegistrationExpression(Key, DefaultService, DialogServiceOptions);
        }

        /// <summary>
        /// Called from the base constructor only when no options were passed in.
        /// </summary>
        protected override OpenFileDialogServiceOptions CreateServiceOptions()
        {
            return new OpenFileDialogServiceOptions();
        }

        #endregion
    }
    /// <summary>
    /// Save file dialog expression that adds default file name, default extension, create prompt
    /// and overwrite prompt settings to the options.
    /// </summary>
    [TypeConverter("CYMENEX.Utils.MVVM.Design.SaveFileDialogServiceRegistrationExpressionConverter, CYMENEX.Design, Culture=neutral")]
    public class SaveFileDialogServiceRegistrationExpression : FileDialogServiceRegistrationExpression<SaveFileDialogServiceOptions>
    {
        #region Properties

        [DefaultValue(null)]
        [Category("Behavior")]
        public string DefaultFileName
        {
            get { return DialogServiceOptions.DefaultFileName; }
            set { DialogServiceOptions.DefaultFileName = value; }
        }
        [DefaultValue(null)]
        [Category("Behavior")]
        public string DefaultExt
        {
            get { return DialogServiceOptions.DefaultExt; }
            set { DialogServiceOptions.DefaultExt = value; }
        }
        [DefaultValue(DefaultBoolean.Default)]
        [Category("Behavior")]
        public DefaultBoolean CreatePrompt
        {
            get { return DialogServiceOptions.CreatePrompt; }
            set { DialogServiceOptions.CreatePrompt = value; }
        }
        [DefaultValue(DefaultBoolean.Default)]
        [Category("Behavior")]
        public DefaultBoolean OverwritePrompt
        {
            get { return DialogServiceOptions.OverwritePrompt; }
            set { DialogServiceOptions.OverwritePrompt = value; }
        }

        #endregion

        #region Init

        internal SaveFileDialogServiceRegistrationExpression(string key, bool defaultService, SaveFileDialogServiceOptions options)
            : base(key, defaultService, options)
        {
        }

        protected override void InitExpression(SaveFileDialogServiceOptions options)
        {
            // The base copy runs first so that the title, filter and filter index are set along
            // with the save settings.
            base.InitExpression(options);
            DefaultFileName = options.DefaultFileName;
            DefaultExt = options.DefaultExt;
            CreatePrompt = options.CreatePrompt;
            OverwritePrompt = options.OverwritePrompt;
        }

        #endregion

        #region GetService

        protected override object CreateService()
        {
            return SaveFileDialogService.Create(Owner, DialogServiceOptions, DialogStyle);
        }

        #endregion

        #region ICloneable implementation
        protected override RegistrationExpression Clone()
        {
            // As with the open dialog, the clone shares this options instance rather than copying
            // it.
            return new SaveFileDialogServiceRegistrationExpression(Key, DefaultService, DialogServiceOptions);
        }

        protected override SaveFileDialogServiceOptions CreateServiceOptions()
        {
            return new SaveFileDialogServiceOptions();
        }

        #endregion
    }
    /// <summary>
    /// Folder browser expression built directly on the common base. It has no Title, Filter or
    /// FilterIndex, and it declares its own DialogStyle of type FolderBrowserStyle.
    /// </summary>
    [TypeConverter("CYMENEX.Utils.MVVM.Design.FolderBrowserDialogServiceRegistrationExpressionConverter, CYMENEX.Design, Culture=neutral")]
    public class FolderBrowserDialogServiceRegistrationExpression : CommonDialogServiceRegistrationExpression<FolderBrowserDialogServiceOptions>
    {
        #region Properties

        [DefaultValue(FolderBrowserStyle.Default)]
        [Category("Appearance")]
        public FolderBrowserStyle DialogStyle { get; set; }
        [DefaultValue(null)]
        [Category("Appearance")]
        public string Description
        {
            get { return DialogServiceOptions.Description; }
            set { DialogServiceOptions.Description = value; }
        }
        /// <summary>
        /// Desktop is only the designer default. The value actually used is whatever the options
        /// object holds.
        /// </summary>
        [DefaultValue(System.Environment.SpecialFolder.Desktop)]
        [Category("Behavior")]
        public Environment.SpecialFolder RootFolder
        {
            get { return DialogServiceOptions.RootFolder; }
            set { DialogServiceOptions.RootFolder = value; }
        }
        [DefaultValue(DefaultBoolean.Default)]
        [Category("Behavior")]
        public DefaultBoolean ShowNewFolderButton
        {
            get { return DialogServiceOptions.ShowNewFolderButton; }
            set { DialogServiceOptions.ShowNewFolderButton = value; }
        }
        [DefaultValue(null)]
        [Category("Behavior")]
        public string StartPath
        {
            get { return DialogServiceOptions.StartPath; }
            set { DialogServiceOptions.StartPath = value; }
        }
        [DefaultValue(DefaultBoolean.Default)]
        [Category("Behavior")]
        public DefaultBoolean RestorePreviouslySelectedDirectory
        {
            get { return DialogServiceOptions.RestorePreviouslySelectedDirectory; }
            set { DialogServiceOptions.RestorePreviouslySelectedDirectory = value; }
        }

        #endregion

        #region Init

        /// <summary>
        /// Unlike the other constructors, this one names its options parameter serviceOptions. It
        /// still passes the value straight to the base, where null leads to CreateServiceOptions.
        /// </summary>
        internal FolderBrowserDialogServiceRegistrationExpression(string key, bool defaultService, 
            FolderBrowserDialogServiceOptions serviceOptions)
            : base(key, defaultService, serviceOptions)
        {
        }

        /// <summary>
        /// No base call is made here because the common base declares InitExpression abstract.
        /// Every folder setting is copied in this method.
        /// </summary>
        protected override void InitExpression(FolderBrowserDialogServiceOptions options)
        {
            RootFolder = options.RootFolder;
            StartPath = options.StartPath;
            ShowNewFolderButton = options.ShowNewFolderButton;
            Description = options.Description;
            RestorePreviouslySelectedDirectory = options.RestorePreviouslySelectedDirectory;
        }

        #endregion

        #region GetService

        protected override object CreateService()
        {
            // As with the file dialogs, the options object carries the folder settings, and Owner
            // and DialogStyle are passed separately.
            return FolderBrowserDialogService.Create(Owner, DialogServiceOptions, DialogStyle);
        }

        #endregion

        #region ICloneable implementation
        protected override RegistrationExpression Clone()
        {
            // The clone shares this options instance with the original expression.
            return new FolderBrowserDialogServiceRegistrationExpression(Key, DefaultService, DialogServiceOptions);
        }

        protected override FolderBrowserDialogServiceOptions CreateServiceOptions()
        {
            return new FolderBrowserDialogServiceOptions();
        }

        #endregion

        #region Persistence
        /// <summary>
        /// Uses the same layout as the file dialog list, with DialogStyle appended after the
        /// options or null.
        /// </summary>
        public override object[] GetSerializerParameters()
        {
            return new object[] { Key, DefaultService, Owner, !DialogServiceOptions.IsDefault ? DialogServiceOptions : null, DialogStyle };
        }
        #endregion
    }
}
