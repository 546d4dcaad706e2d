/*
 * Adapts a text editor's mask properties object and its repository item to the generic mask
 * settings base keyed by MaskType. A static constructor registers which mask manager class serves
 * each MaskType. An event handler on the mask properties resets stored state when the mask or its
 * type changes. GetParameters supplies each named mask parameter, and the private getters fall
 * back from the explicit properties to data annotation attributes and then to repository defaults.
 * Change notifications flow out through both the mask properties and the repository, and the
 * string constants at the end are the parameter keys every path shares.
 */
namespace CYMENEX.XtraEditors.Mask {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Data.Common;
    using System.Data.Linq.Mapping;
    using System.Globalization;
    using CYMENEX.Data;
    using CYMENEX.Data.Internal;
    using CYMENEX.Data.Mask;
    using CYMENEX.Data.Mask.Internal;
    using CYMENEX.Data.Utils;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.Repository;

    public class MaskSettings : CYMENEX.Data.Mask.Internal.MaskSettings<MaskType> {
        /// <summary>
        /// Runs once before the first instance is built or any static member is used, so the
        /// registrations exist before any manager type is chosen. Each advancing-caret MaskType
        /// maps to the same manager as its plain variant, and GetUseAdvancingCaret carries the
        /// difference. None and Custom both map to the base MaskManager.
        /// </summary>
        static MaskSettings() {
            MaskManager.RegisterMaskManagerType(MaskType.None, typeof(MaskManager));
            MaskManager.RegisterMaskManagerType(MaskType.Numeric, typeof(NumericMaskManager));
            MaskManager.RegisterMaskManagerType(MaskType.DateTime, typeof(DateTimeMaskManager));
            MaskManager.RegisterMaskManagerType(MaskType.DateTimeAdvancingCaret, typeof(DateTimeMaskManager));
            MaskManager.RegisterMaskManagerType(MaskType.TimeSpan, typeof(TimeSpanMaskManager));
            MaskManager.RegisterMaskManagerType(MaskType.TimeSpanAdvancingCaret, typeof(TimeSpanMaskManager));
            MaskManager.RegisterMaskManagerType(MaskType.Simple, typeof(SimpleMaskManager));
            MaskManager.RegisterMaskManagerType(MaskType.Regular, typeof(RegularMaskManager));
            MaskManager.RegisterMaskManagerType(MaskType.RegEx, typeof(RegExpMaskManager));
            MaskManager.RegisterMaskManagerType(MaskType.Custom, typeof(MaskManager));
        }
        /// <summary>
        /// The base receives a lambda instead of the current value, so the repository's annotation
        /// attributes are read at each use. Both arguments may be null, as the User subclass
        /// passes. The BeforeChange subscription made here stays until Release removes it.
        /// </summary>
        public MaskSettings(MaskProperties maskProperties, RepositoryItemTextEdit repository)
            : base(() => repository.AnnotationAttributes) {
            this.maskProperties = maskProperties;
            if(this.maskProperties != null)
                this.maskProperties.BeforeChange += new ChangeEventHandler(MaskProperties_BeforeChange);
            this.repository = repository;
        }
        /// <summary>
        /// A new delegate for the same target and method compares equal to the one added in the
        /// constructor, so this removes that subscription. Without this call the mask properties
        /// keep a reference to this instance.
        /// </summary>
        protected internal virtual void Release() {
            if(maskProperties != null)
                maskProperties.BeforeChange -= new ChangeEventHandler(MaskProperties_BeforeChange);
        }
        /// <summary>
        /// An EditMask change resets the stored mask only when one is stored, so the next read
        /// recomputes it through GetEditMask. A MaskType change resets the chosen manager type. Any
        /// other property name is ignored.
        /// </summary>
        void MaskProperties_BeforeChange(object sender, ChangeEventArgs e) {
            if(e.Name == "EditMask") {
                if(ShouldSerialize(mask)) {
                    Reset(mask);
                    return;
                }
                return;
            }
            if(e.Name == "MaskType") {
                ResetMaskManagerType();
                return;
            }
        }
        /// <summary>
        /// Annotation attributes feed TypeKey fallbacks and every attribute lookup, so the manager
        /// type is reset once they are loaded.
        /// </summary>
        protected internal void OnAnnotationAttributesLoad() {
            ResetMaskManagerType();
        }
        /// <summary>
        /// While the properties are in their default version, the MaskType set on them is ignored
        /// and None is reported.
        /// </summary>
        protected sealed override MaskType TypeKey {
            get {
                if(maskProperties.IsDefaultVersion) return MaskType.None;
                return maskProperties.MaskType;
            }
        }
        /// <summary>
        /// Without a repository no default manager type exists and null is returned; the next
        /// override behaves the same way.
        /// </summary>
        protected override Type GetDefaultMaskManagerType() {
            if(repository == null) return null;
            return repository.GetDefaultMaskManagerType();
        }
        protected override HashSet<Type> GetDefaultMaskManagerTypes() {
            if(repository == null) return null;
            return repository.GetDefaultMaskManagerTypes();
        }
        /// <summary>
        /// When a repository exists it alone decides, and the base rule applies only when there is
        /// none.
        /// </summary>
        protected override bool AllowMaskManagerType(Type maskManagerType) {
            if(repository != null)
                return repository.AllowMaskManagerType(maskManagerType);
            return base.AllowMaskManagerType(maskManagerType);
        }
        /// <summary>
        /// The base's restricted visibility is used only in design mode; at run time every
        /// parameter is visible.
        /// </summary>
        protected override MaskManager.ParameterVisibility GetPropertiesVisibility() {
            if(repository != null && repository.IsDesignMode)
                return base.GetPropertiesVisibility();
            return MaskManager.ParameterVisibility.All;
        }
        /// <summary>
        /// Returns the stored mask when present and otherwise the value computed by GetEditMask.
        /// </summary>
        protected internal string EditMask { get { return GetValueOrDefault<string>(mask, GetEditMask); } }
        protected internal Type GetMaskManagerType() {
            return base.GetMaskManagerType(AnnotationAttributes);
        }
        /// <summary>
        /// Turns a null set from GetDefaultMaskManagerTypes into an empty set, so callers can
        /// enumerate it without a check.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected internal HashSet<Type> DefaultMaskManagerTypes { get { return GetDefaultMaskManagerTypes() ?? new HashSet<Type>(); } }
        /// <summary>
        /// The lambda calls the virtual method when invoked, so overrides in derived classes are
        /// honoured.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected internal Predicate<Type> AllowMaskManagerTypePredicate { get { return new Predicate<Type>(x => AllowMaskManagerType(x)); } }
        /// <summary>
        /// The repository computes the default from the culture resolved by GetCultureInfo, not
        /// from the raw culture name.
        /// </summary>
        protected internal string DefaultEditMask {
            get {
                if(repository == null) return null;
                return repository.GetDefaultEditMask(GetCultureInfo());
            }
        }
        /// <summary>
        /// True when there is no repository to ask.
        /// </summary>
        protected internal bool CanEditNumericValueType { get { return repository == null || repository.CanEditNumericValueType(); } }
        /// <summary>
        /// Wraps the constant default in a factory for the base overload, which takes a function.
        /// </summary>
        protected internal TValue GetValueOrDefault<TValue>(string name, TValue defaultValue) {
            return (TValue)GetValueOrDefault<TValue>(name, () => defaultValue);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal MaskSettings CloneForEditing(ref RepositoryItemTextEdit repositoryForEditing) {
            repositoryForEditing = repository.Clone() as RepositoryItemTextEdit;
            return repositoryForEditing.MaskSettings;
        }
        /// <summary>
        /// The mask properties are told first, then the owning editor, when a repository with an
        /// owner exists.
        /// </summary>
        protected sealed override void OnEnableNonMaskedInput() {
            maskProperties.EnableNonMaskedInput();
            if(repository != null && repository.OwnerEdit != null)
                repository.OwnerEdit.OnEnableNonMaskedInput();
        }
        /// <summary>
        /// Yields only the names that hasParameter accepts, each as name, declared type and value,
        /// where the value is the stored one or the matching getter's result. The declared type of
        /// cultureInfo depends on the chosen manager: TimeSpan managers receive a
        /// TimeSpanCultureInfoBase, and all others a plain CultureInfo.
        /// </summary>
        protected override IEnumerable<Tuple<string, Type, object>> GetParameters(Func<string, bool> hasParameter) {
            if(hasParameter(mask))
                yield return Tuple.Create(mask, typeof(string), (object)GetValueOrDefault(mask, GetEditMask));
            if(hasParameter(cultureInfo)) {
                if(IsTimeSpanCultureInfoRequred)
                    yield return Tuple.Create(cultureInfo, typeof(TimeSpanCultureInfoBase), (object)GetValueOrDefault(cultureInfo, GetTimeSpanCultureInfo));
                else
                    yield return Tuple.Create(cultureInfo, typeof(CultureInfo), (object)GetValueOrDefault(cultureInfo, GetCultureInfo));
            }
            if(hasParameter(culture))
                yield return Tuple.Create(culture, typeof(string), (object)GetValueOrDefault(culture, GetCultureName));
            if(hasParameter(valueType))
                yield return Tuple.Create(valueType, typeof(Type), (object)GetValueOrDefault(valueType, GetValueType));
            if(hasParameter(allowNull))
                yield return Tuple.Create(allowNull, typeof(bool), (object)GetValueOrDefault(allowNull, GetAllowNull));
            if(hasParameter(useAdvancingCaret))
                yield return Tuple.Create(useAdvancingCaret, typeof(bool?), (object)GetValueOrDefault(useAdvancingCaret, GetUseAdvancingCaret));
            if(hasParameter(ignoreMaskBlank))
                yield return Tuple.Create(ignoreMaskBlank, typeof(bool), (object)GetValueOrDefault(ignoreMaskBlank, GetIgnoreMaskBlank));
            if(hasParameter(allowBlankInput))
                yield return Tuple.Create(allowBlankInput, typeof(bool?), (object)GetValueOrDefault(allowBlankInput, GetAllowBlankInput));
            if(hasParameter(placeholder))
                yield return Tuple.Create(placeholder, typeof(char), (object)GetValueOrDefault(placeholder, GetPlaceholder));
            if(hasParameter(showPlaceholders))
                yield return Tuple.Create(showPlaceholders, typeof(bool), (object)GetValueOrDefault(showPlaceholders, GetShowPlaceholders));
            if(hasParameter(saveLiterals))
                yield return Tuple.Create(saveLiterals, typeof(bool), (object)GetValueOrDefault(saveLiterals, GetSaveLiterals));
            if(hasParameter(isAutoComplete))
                yield return Tuple.Create(isAutoComplete, typeof(bool), (object)GetValueOrDefault(isAutoComplete, GetIsAutoComplete));
            if(hasParameter(isOptimistic))
                yield return Tuple.Create(isOptimistic, typeof(bool), (object)GetValueOrDefault(isOptimistic, GetIsOptimistic));
            if(hasParameter(tag))
                yield return Tuple.Create(tag, typeof(object), (object)GetValueOrDefault(tag, GetTag));
        }
        /// <summary>
        /// Resolution order is the explicit mask, then the EditMask attribute, then the repository
        /// default, and the result is never null. For example, a RegEx mask "\d+" with
        /// IgnoreMaskBlank set becomes "(\d+)?", so an empty input matches the whole pattern.
        /// </summary>
        string GetEditMask() {
            var result = maskProperties.EditMask;
            if(!maskProperties.IsDefaultVersion && maskProperties.MaskType == MaskType.RegEx && maskProperties.IgnoreMaskBlank && !string.IsNullOrEmpty(result)) {
                 result = "(" + result + ")?";
            }
            // In the default version the attribute is consulted even when a mask is already set;
            // the current value is passed as its fallback.
            if(string.IsNullOrEmpty(result) || maskProperties.IsDefaultVersion)
                result = GetValueFromMaskAttribute<EditMaskAttribute, string>(x => x.Mask, result);
            if(string.IsNullOrEmpty(result)) {
                var defaultMask = DefaultEditMask;
                if(!string.IsNullOrEmpty(defaultMask))
                    result = defaultMask;
            }
            return result ?? string.Empty;
        }
        bool GetAllowNull() {
            return maskProperties.AllowNullInput;
        }
        /// <summary>
        /// Null means no preference. Both advancing-caret mask types force true, and in the default
        /// version the attribute value replaces that result.
        /// </summary>
        bool? GetUseAdvancingCaret() {
            bool? result = null;
            if(maskProperties.MaskType == MaskType.DateTimeAdvancingCaret ||
                maskProperties.MaskType == MaskType.TimeSpanAdvancingCaret)
                result = true;
            if(maskProperties.IsDefaultVersion) {
                result = GetValueFromMaskAttribute<EditMaskWithAdvancingCaretAttribute, bool?>(x => x.UseAdvancingCaret, result);
            }
            return result;
        }
        char GetPlaceholder() {
            char result = maskProperties.PlaceHolder;
            if(maskProperties.IsDefaultVersion) {
                result = GetValueFromMaskAttribute<LegacyEditMaskAttribute, char>(x => x.Placeholder, result);
            }
            return result;
        }
        bool GetIgnoreMaskBlank() {
            var result = maskProperties.IgnoreMaskBlank;
            if(maskProperties.IsDefaultVersion) {
                result = GetValueFromMaskAttribute<LegacyEditMaskAttribute, bool>(x => x.IgnoreMaskBlank, result);
            }
            return result;
        }
        /// <summary>
        /// Outside the default version, only RegEx masks give a value, and that value is
        /// IgnoreMaskBlank. It becomes null when IgnoreMaskBlank is set and the mask is non-empty,
        /// because GetEditMask has already made that pattern optional. Examples: flag false gives
        /// false, flag true with an empty mask gives true, and flag true with "\d+" gives null.
        /// </summary>
        bool? GetAllowBlankInput() {
            bool? result = null;
            if(!maskProperties.IsDefaultVersion && maskProperties.MaskType == MaskType.RegEx) {
                result = maskProperties.IgnoreMaskBlank;
                if(maskProperties.IgnoreMaskBlank && !string.IsNullOrEmpty(maskProperties.EditMask)) {
                    result = null;
                }
            }
            if(maskProperties.IsDefaultVersion) {
                result = GetValueFromMaskAttribute<RegExEditMaskAttribute, bool?>(x => x.AllowBlankInputNullable, result);
            }
            return result;
        }
        bool GetSaveLiterals() {
            var result = maskProperties.SaveLiteral;
            if(maskProperties.IsDefaultVersion) {
                result = GetValueFromMaskAttribute<LegacyEditMaskAttribute, bool>(x => x.SaveLiterals, result);
            }
            return result;
        }
        bool GetShowPlaceholders() {
            var result = maskProperties.ShowPlaceHolders;
            if(maskProperties.IsDefaultVersion) {
                result = GetValueFromMaskAttribute<RegExEditMaskAttribute, bool>(x => x.ShowPlaceholders, result);
            }
            return result;
        }
        /// <summary>
        /// AutoComplete None gives false here; every other value gives true.
        /// </summary>
        bool GetIsAutoComplete() {
            var result = maskProperties.AutoComplete != AutoCompleteType.None;
            if(maskProperties.IsDefaultVersion) {
                result = GetValueFromMaskAttribute<RegExEditMaskAttribute, bool>(x => x.IsAutoComplete, result);
            }
            return result;
        }
        /// <summary>
        /// Only AutoComplete Optimistic gives true. Together with GetIsAutoComplete, a value other
        /// than None or Optimistic yields auto-complete without optimism.
        /// </summary>
        bool GetIsOptimistic() {
            var result = maskProperties.AutoComplete == AutoCompleteType.Optimistic;
            if(maskProperties.IsDefaultVersion) {
                result = GetValueFromMaskAttribute<RegExEditMaskAttribute, bool>(x => x.IsOptimistic, result);
            }
            return result;
        }
        /// <summary>
        /// Lets GetParameters choose which culture type to report for the current manager.
        /// </summary>
        bool IsTimeSpanCultureInfoRequred {
            get {
                var maskManagerType = GetMaskManagerType(AnnotationAttributes);
                // The check holds for TimeSpanMaskManager itself and for its subclasses, not for
                // its base types.
                return maskManagerType != null && typeof(TimeSpanMaskManager).IsAssignableFrom(maskManagerType);
            }
        }
        /// <summary>
        /// An explicit Culture wins. Otherwise the culture name is used, and "invariant" in any
        /// letter case gives InvariantCulture. Any other non-empty name goes through the shared
        /// converter. A null result, or a conversion that gives no CultureInfo, falls back to
        /// CurrentCulture.
        /// </summary>
        internal CultureInfo GetCultureInfo() {
            var result = maskProperties.Culture;
            if(result == null) {
                var cultureName = GetCultureName();
                if(string.Equals(cultureName, "invariant", StringComparison.OrdinalIgnoreCase))
                    return CultureInfo.InvariantCulture;
                if(!string.IsNullOrEmpty(cultureName))
                    result = CultureInfoConverter.ConvertFrom(cultureName) as CultureInfo;
            }
            return result ?? CultureInfo.CurrentCulture;
        }
        /// <summary>
        /// A culture that is not already a TimeSpanCultureInfoBase is rebuilt as a
        /// TimeSpanCultureInfo from its name.
        /// </summary>
        CultureInfo GetTimeSpanCultureInfo() {
            var result = GetCultureInfo();
            if(!(result is TimeSpanCultureInfoBase))
                result = new TimeSpanCultureInfo(result.Name);
            return result;
        }
        /// <summary>
        /// Unlike most getters, this one consults the attribute whatever the version, with the
        /// stored name passed as its fallback.
        /// </summary>
        string GetCultureName() {
            string value = GetValueOrDefault<string>(culture, null);
            return GetValueFromMaskAttribute<EditMaskWithCultureAttribute, string>(x => x.Culture, value);
        }
        /// <summary>
        /// The fallback is the annotated property's type; the null-conditional chain yields null
        /// when there are no attributes or no key.
        /// </summary>
        Type GetValueType() {
            var value = GetValueOrDefault<Type>(valueType, AnnotationAttributes?.Key?.PropertyType);
            return GetValueFromMaskAttribute<NumericEditMaskAttribute, Type>(x => x.ValueType, value);
        }
        object GetTag() { return maskProperties.Tag; }
        /// <summary>
        /// A ThreadStatic field cannot rely on an initializer, which would run on one thread only,
        /// so the getter below creates one converter per thread on first use.
        /// </summary>
        [ThreadStatic]
        static CultureInfoConverter cultureInfoConverterCore;
        readonly MaskProperties maskProperties;
        internal static CultureInfoConverter CultureInfoConverter {
            get {
                return cultureInfoConverterCore ?? (cultureInfoConverterCore = new CultureInfoConverter());
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal bool GetUseMaskAsDisplayFormatValue() {
            bool useMaskAsDisplayFormat = maskProperties.UseMaskAsDisplayFormat;
            if(maskProperties.IsDefaultVersion) {
                useMaskAsDisplayFormat = GetValueFromMaskAttribute<EditMaskAttribute, bool>(x => x.UseMaskAsDisplayFormat, useMaskAsDisplayFormat);
            }
            return useMaskAsDisplayFormat;
        }
        /// <summary>
        /// Returns defaultValue when there is no repository or it has no annotation attributes;
        /// otherwise the attribute lookup receives the same default.
        /// </summary>
        protected TValue GetValueFromMaskAttribute<TEditMask, TValue>(Func<TEditMask, TValue> getValue, TValue defaultValue = default(TValue))
            where TEditMask : EditMaskAttribute {
            if(repository == null || repository.AnnotationAttributes == null)
                return defaultValue;
            return MaskAttributes.GetMaskProperty(AnnotationAttributes, getValue, defaultValue);
        }
        /// <summary>
        /// Refreshing the type descriptor makes property grids re-read the repository's properties
        /// after the show mode changes.
        /// </summary>
        protected override void OnShowModeChanged() {
            base.OnShowModeChanged();
            TypeDescriptor.Refresh(repository);
        }
        /// <summary>
        /// Raises the event on the mask properties, where AddPropertyChanged stores subscribers,
        /// and then notifies the repository.
        /// </summary>
        protected override void RaisePropertyChanged(string propertyName) {
            maskProperties.OnSettingsPropertyChanged(this, propertyName);
            repository.OnMaskSettingsChanged(this, propertyName);
        }
        /// <summary>
        /// Subscribers are held by the mask properties' event, not by this instance.
        /// </summary>
        protected override void AddPropertyChanged(PropertyChangedEventHandler handler) {
            maskProperties.SettingsPropertyChanged += handler;
        }
        protected override void RemovePropertyChanged(PropertyChangedEventHandler handler) {
            maskProperties.SettingsPropertyChanged -= handler;
        }
        /// <summary>
        /// This property and BeepOnError only forward to the repository; they are hidden from
        /// designers and serialization because the repository holds the values.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DXCategory("Format")]
        [DisplayName("Use Mask as Display Format")]
        public bool UseMaskAsDisplayFormat {
            get { return repository.UseMaskAsDisplayFormat; }
            set { repository.UseMaskAsDisplayFormat = value; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DXCategory("Format")]
        [DisplayName("Beep on Invalid Input")]
        public bool BeepOnError {
            get { return repository.BeepOnError; }
            set { repository.BeepOnError = value; }
        }
        /// <summary>
        /// The change is detected before the values are written, since comparing afterwards would
        /// always find them equal. The repository is notified with an empty property name, and only
        /// when either flag changed.
        /// </summary>
        internal void Assign(MaskSettings settings, bool useMaskAsDisplayFormat, bool beepOnErrors) {
            base.Assign(settings);
            var needRepeatOnChange = UseMaskAsDisplayFormat != useMaskAsDisplayFormat || BeepOnError != beepOnErrors; 
            UseMaskAsDisplayFormat = useMaskAsDisplayFormat;
            BeepOnError = beepOnErrors;
            if(needRepeatOnChange) 
                repository.OnMaskSettingsChanged(this, string.Empty);
        }
        /// <summary>
        /// Passes true for noCustomTypeDesc, so custom type descriptors are bypassed, and looks the
        /// property up by its exact name; the next method works the same way.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal PropertyDescriptor GetUseMaskAsDisplayFormatDescriptor() {
            return TypeDescriptor.GetProperties(this, true)["UseMaskAsDisplayFormat"];
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal PropertyDescriptor GetBeepOnErrorsDescriptor() {
            return TypeDescriptor.GetProperties(this, true)["BeepOnError"];
        }
        /// <summary>
        /// Dispatches on the runtime type of context; any other context, including null, gives
        /// null.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static HashSet<Type> GetDefaultMaskManagerTypes(object context) {
            if(context is MaskSettings)
                return ((MaskSettings)context).GetDefaultMaskManagerTypes();
            if(context is RepositoryItemTextEdit)
                return ((RepositoryItemTextEdit)context).GetDefaultMaskManagerTypes();
            if(context is TextEdit)
                return ((TextEdit)context).Properties.GetDefaultMaskManagerTypes();
            return null;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool CanLoadMaskProperties() {
            return maskProperties.CanConvertToMaskSettings();
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void LoadMaskProperties() {
            var state = new Dictionary<string, object>();
            if(maskProperties.Convert(state))
                Restore(new MaskSettingsState(state));
        }
        /// <summary>
        /// Static and shared by all instances. Null and false behave alike in
        /// IsRtlArrowsLeftMeansFarAndRightMeansNear.
        /// </summary>
        [DXHelpExclude(true)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static bool? RtlTextInvertedNavigation;
        /// <summary>
        /// Left-to-right text gives false. Right-to-left text gives true, unless
        /// RtlTextInvertedNavigation is true, which gives false.
        /// </summary>
        internal static bool IsRtlArrowsLeftMeansFarAndRightMeansNear(bool isRtl) {
            if(!isRtl) return false;
            if(RtlTextInvertedNavigation == true) return false;
            return true;
        }
        /// <summary>
        /// Being abstract, it is instantiated only through derived types, which inherit the null
        /// properties and repository.
        /// </summary>
        public abstract class User : MaskSettings {
            /// <summary>
            /// User subclasses have no properties or repository, so members that use them directly
            /// cannot be used from here.
            /// </summary>
            protected User() : base(null, null) { }
        }
        /// <summary>
        /// Parameter names used as keys by GetParameters, GetValueOrDefault, ShouldSerialize and
        /// Reset. Changing a value changes the key under which that parameter is stored and looked
        /// up.
        /// </summary>
        internal const string mask = "mask";
        internal const string cultureInfo = "cultureInfo";
        internal const string culture = "culture";
        internal const string allowNull = "allowNull";
        internal const string isAutoComplete = "isAutoComplete";
        internal const string isOptimistic = "isOptimistic";
        internal const string showPlaceholders = "showPlaceholders";
        internal const string placeholder = "placeholder";
        internal const string ignoreMaskBlank = "ignoreMaskBlank";
        internal const string allowBlankInput = "allowBlankInput";
        internal const string saveLiterals = "saveLiterals";
        internal const string useAdvancingCaret = "useAdvancingCaret";
        internal const string valueType = "valueType";
        internal const string tag = "tag";
        /// <summary>
        /// May be null, as in the User subclass; many members check for that before using it.
        /// </summary>
        readonly RepositoryItemTextEdit repository;
    }
}
