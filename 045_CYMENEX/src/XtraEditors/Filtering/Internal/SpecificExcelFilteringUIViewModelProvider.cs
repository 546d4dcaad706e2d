/*
 * Supplies an Excel-style filter UI with per-column data and filter state. Column data arrives
 * through Initialize and is stored in three dictionaries keyed by field name: lookups, unique
 * values and display texts. The Raise...MetricAttributesQuery overrides later read those caches to
 * fill the results of lookup, range, enum, boolean and group queries. Subclasses supply column
 * metadata, the data controller and group lookups through the abstract members. A lazily created
 * client view-model provider shares this provider's settings, properties and values, and its data
 * context calls back into Initialize and SetFilterCriteria, so data must be bound before queries
 * read the caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

using CYMENEX.Data;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Filtering;
using CYMENEX.Utils.Filtering.Internal;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
namespace CYMENEX.XtraEditors.Filtering.Internal
{
    public abstract partial class SpecificExcelFilteringUIViewModelProvider : ExcelFilteringUIViewModelProvider {
        /// <summary>
        /// Describes one column to the provider. Every public overload that takes it passes on
        /// FieldName, and CheckFilterType also passes on the type and filter settings.
        /// </summary>
        public interface IFilterColumnInfo {
            string FieldName { get; }
            Type ColumnType { get; }
            AnnotationAttributes ColumnFilterAnnotationAttributes { get; }
            bool SortedByDisplayText { get; }
            FilterType FilterType { get; }
            FilterValuesType FilterValuesType { get; }
            FilterGroupType FilterGroupType { get; }
        }
        /// <summary>
        /// Unique values per field name. A missing key reads as an empty array, not null.
        /// </summary>
        readonly IDictionary<string, object[]> uniqueValuesCache = new Dictionary<string, object[]>();
        /// <summary>
        /// Display texts per field name. Unlike the unique-values cache, a missing key reads as
        /// null, so consumers of SetDisplayTexts must accept null.
        /// </summary>
        readonly IDictionary<string, string[]> displayTextsCache = new Dictionary<string, string[]>();
        /// <summary>
        /// Data-item lookups per field name. A missing key reads as
        /// ExcelFilterDataItem.EmptyLookup.
        /// </summary>
        readonly IDictionary<string, IExcelFilterDataItemLookup> dataItemLookupsCache = new Dictionary<string, IExcelFilterDataItemLookup>();

        /// <summary>
        /// Registers services by calling virtual factory methods from the constructor. A derived
        /// override therefore runs before the derived constructor body and must not depend on
        /// fields that body sets.
        /// </summary>
        public SpecificExcelFilteringUIViewModelProvider() : base(new POCOExcelFilteringUIServiceProvider()) {
            RegisterService(CreateCustomUIFilterDialogService());
            RegisterService(CreateCustomUIFilterDialogDispatcherService());
            RegisterService(CreateFilterPanelDisplayOptions());
            RegisterService(CreateDisplayNamesSource());
            RegisterService(CreateLocalaizableCriteriaToStringProcessorOpNamesSource());
        }
        
        /// <summary>
        /// Clears base state first, then resets the client view-model provider, but only when one
        /// exists and has a view model.
        /// </summary>
        protected override void ResetCore() {
            base.ResetCore();
            ResetClientViewModelProviderCore();
        }
        protected ICustomUIFilterDialogService CreateCustomUIFilterDialogService() {
            return new CustomUIFilterDialogService();
        } 
        protected ICustomUIFilterDialogDispatcherService CreateCustomUIFilterDialogDispatcherService() {
            return new CustomUIFilterDialogDispatcherService();
        }
        protected virtual CYMENEX.Data.Filtering.Helpers.ILocalaizableCriteriaToStringProcessorOpNamesSource CreateLocalaizableCriteriaToStringProcessorOpNamesSource() {
            // Takes Localizer.Active once, at construction, so a later change of active localizer
            // does not reach this provider.
            return new LocalaizableCriteriaToStringProcessor.LocalaizableCriteriaToStringProcessorLocalizerWrapper(Localizer.Active);
        }
        protected virtual CYMENEX.XtraEditors.IDisplayNamesSource CreateDisplayNamesSource() {
            return DefaultDisplayNamesSource.Instance;
        }
        protected virtual CYMENEX.XtraEditors.IFilterPanelDisplayOptions CreateFilterPanelDisplayOptions() {
            return DefaultFilterPanelDisplayOptions.Instance;
        }
        public virtual void CheckFilterType(IFilterColumnInfo column) {
            CheckFilterType(column.FieldName, column.ColumnType, 
                column.FilterType, column.FilterValuesType,
                column.FilterGroupType, column.SortedByDisplayText);
        }
        /// <summary>
        /// Returns early for uninitialized args, leaving any earlier cache entries for the field in
        /// place. The three caches are filled before member bindings and user-defined filters are
        /// set up for the field. Calling again for the same field replaces its entries, so the last
        /// data wins.
        /// </summary>
        public virtual void Initialize(IFilterColumnInfo column, ExcelFilteringDataEventArgs dataArgs) {
            if (!dataArgs.IsInitialized)
                return;
            InitializeDataItemLookupsCache(column.FieldName, dataArgs);
            InitializeUniqueValuesCache(column.FieldName, dataArgs.GetValues());
            InitializeDisplayTextsCache(column.FieldName, dataArgs.GetDisplayTexts());
            InitializeMemberBindings(column.FieldName);
            SetUserDefinedFilters(column.FieldName, dataArgs.GetFilterItems());
        }
        public IValueViewModel InitializeUIEditorValue(IFilterColumnInfo column, IFilterUIEditorProperties properties) {
            return InitializeUIEditorValue(column.FieldName, properties);
        }
        public ICustomUIFilters InitializeCustomUIFiltersValue(IFilterColumnInfo column, ICustomUIFiltersProperties properties) {
            return InitializeCustomUIFiltersValue(column.FieldName, properties);
        }
        public void ResetUIEditorValue(IFilterColumnInfo column) {
            ResetUIEditorValue(column.FieldName);
        }
        public void ResetCustomUIFiltersValue(IFilterColumnInfo column) {
            ResetCustomUIFiltersValue(column.FieldName);
        }
        /// <summary>
        /// Runs the base handling first, then adds blanks, radio mode, lookup, controller and texts
        /// from the caches. The cast requires the result to be UniqueValuesLookupData, otherwise it
        /// throws InvalidCastException.
        /// </summary>
        protected override void RaiseLookupMetricAttributesQuery(QueryLookupDataEventArgs e) {
            base.RaiseLookupMetricAttributesQuery(e);
            IFilterColumnInfo column = CreateFilterColumnInfo(e.PropertyPath);
            SetupDisplayBlanks(e.Result, column);
            SetupDisplayRadio(e.Result, column);
            SetupDataItemsLookup(e.Result, column);
            object[] uniqueValues = SetupUniqueValuesAndDataController(e.Result, column);
            ((UniqueValuesLookupData)e.Result).UniqueValues = uniqueValues;
        }
        /// <summary>
        /// Like the lookup query but without radio mode. Minimum, maximum and average are taken
        /// from indexes 0, 1 and 2 of the array that GetAggregateValues computes from the cached
        /// unique values for the column type.
        /// </summary>
        protected override void RaiseRangeMetricAttributesQuery(QueryRangeDataEventArgs e) {
            base.RaiseRangeMetricAttributesQuery(e);
            IFilterColumnInfo column = CreateFilterColumnInfo(e.PropertyPath);
            SetupDisplayBlanks(e.Result, column);
            SetupDataItemsLookup(e.Result, column);
            object[] uniqueValues = SetupUniqueValuesAndDataController(e.Result, column);
            var values = GetAggregateValues(column.ColumnType, uniqueValues);
            ((UniqueValuesRangeData)e.Result).UniqueValues = uniqueValues;
            e.Result.Minimum = values[0];
            e.Result.Maximum = values[1];
            e.Result.Average = values[2];
        }
        /// <summary>
        /// Enum choices get radio display but no blanks option. The result must be
        /// UniqueValuesEnumChoiceData for the cast to succeed.
        /// </summary>
        protected override void RaiseEnumChoiceMetricAttributesQuery(QueryEnumChoiceDataEventArgs e) {
            base.RaiseEnumChoiceMetricAttributesQuery(e);
            IFilterColumnInfo column = CreateFilterColumnInfo(e.PropertyPath);
            SetupDisplayRadio(e.Result, column);
            SetupDataItemsLookup(e.Result, column);
            object[] uniqueValues = SetupUniqueValuesAndDataController(e.Result, column);
            ((UniqueValuesEnumChoiceData)e.Result).UniqueValues = uniqueValues;
        }
        /// <summary>
        /// Boolean choices get neither blanks nor radio, only the lookup, controller, texts and
        /// unique values.
        /// </summary>
        protected override void RaiseBooleanChoiceMetricAttributesQuery(QueryBooleanChoiceDataEventArgs e) {
            base.RaiseBooleanChoiceMetricAttributesQuery(e);
            IFilterColumnInfo column = CreateFilterColumnInfo(e.PropertyPath);
            SetupDataItemsLookup(e.Result, column);
            object[] uniqueValues = SetupUniqueValuesAndDataController(e.Result, column);
            ((UniqueValuesBooleanChoiceData)e.Result).UniqueValues = uniqueValues;
        }
        /// <summary>
        /// Group data is filled for every group query, but group filters are set up only for the
        /// root query, using the root PropertyPath.
        /// </summary>
        protected override void RaiseGroupMetricAttributesQuery(QueryGroupDataEventArgs e) {
            base.RaiseGroupMetricAttributesQuery(e);
            SetupGroupData(e.Result, GetGroupDataArgs(e));
            if (e.RootQuery) {
                SetupGroupFilters(e.Result, e.PropertyPath);
            }
        }
        /// <summary>
        /// Maps a path to column info. It is called on every query and data-binding step, so it
        /// should be cheap and must accept every path the UI queries.
        /// </summary>
        protected abstract IFilterColumnInfo CreateFilterColumnInfo(string path);
        protected abstract object GetDataController();
        protected abstract object GetDataItemsLookup(string path, QueryGroupDataEventArgs args);

        /// <summary>
        /// Returns the unique values instead of storing them, because each caller casts its result
        /// to a concrete type to assign them. Display texts may be null when the field was never
        /// initialized.
        /// </summary>
        protected object[] SetupUniqueValuesAndDataController(MetricAttributesData data, IFilterColumnInfo column) {
            object[] uniqueValues = GetUniqueValues(column.FieldName);
            data.SetDataController(GetDataController());
            data.SetDisplayTexts(GetDisplayTexts(column.FieldName));
            return uniqueValues;
        }
        protected void SetupDataItemsLookup(MetricAttributesData data, IFilterColumnInfo column) {
            data.SetDataItemsLookup(GetDataItemsLookup(column.FieldName));
        }
        protected void SetupDisplayBlanks(MetricAttributesData data, IFilterColumnInfo column) {
            SetupDisplayBlanks(data, column.FieldName);
        }
        protected void SetupDisplayRadio(MetricAttributesData data, IFilterColumnInfo column) {
            SetupDisplayRadio(data, column.FieldName);
        }
        /// <summary>
        /// dataArgs may be null. In that case the lookup is set to null and both group values and
        /// group texts are null.
        /// </summary>
        protected void SetupGroupData(GroupData data, ExcelFilteringDataEventArgs dataArgs) {
            data.SetDataItemsLookup(dataArgs);
            data.SetGroupValues(dataArgs == null ? null : dataArgs.GetValues());
            data.SetGroupTexts(dataArgs == null ? null : dataArgs.GetDisplayTexts());
        }
        /// <summary>
        /// Passes this provider with the cached values and texts for path. An uncached path yields
        /// an empty values array and null texts.
        /// </summary>
        protected void SetupGroupFilters(GroupData data, string path) {
            data.SetDataController(GetDataController());
            data.SetupGroupFilters(this, path, GetUniqueValues(path), GetDisplayTexts(path));
        }
        /// <summary>
        /// Picks the group's data args. For a root query the cached lookup for PropertyPath is
        /// checked first. If it is not loaded, NotLoaded is used. If the group path equals
        /// PropertyPath (ordinal comparison), the cached args are used as they are. Otherwise the
        /// subclass is asked for GroupPropertyPath. Example: with PropertyPath "A",
        /// GroupPropertyPath "B" and loaded args for "A", dataArgs stays null and the subclass is
        /// asked for "B". With unloaded args for "A", NotLoaded is returned and the subclass is not
        /// asked.
        /// </summary>
        private ExcelFilteringDataEventArgs GetGroupDataArgs(QueryGroupDataEventArgs e) {
            ExcelFilteringDataEventArgs dataArgs = null;
            if (e.RootQuery) {
                var args = GetDataItemsLookup(e.PropertyPath) as ExcelFilteringDataEventArgs;
                if (args != null && args.IsNotLoaded)
                    dataArgs = ExcelFilteringDataEventArgs.NotLoaded;
                if (String.Equals(e.GroupPropertyPath, e.PropertyPath, StringComparison.Ordinal))
                    dataArgs = args;
            }
            return dataArgs ?? GetDataItemsLookup(e.GroupPropertyPath, e) as ExcelFilteringDataEventArgs;
        }       
        /// <summary>
        /// These overloads forward only FieldName to the path-based base methods.
        /// </summary>
        public bool HasDelayedFilter(IFilterColumnInfo column) {
            return HasDelayedFilter(column.FieldName);
        } 
        public bool HasFilter(IFilterColumnInfo column) {
            return HasFilter(column.FieldName);
        }
        public void ApplyDelayedFilter(IFilterColumnInfo column) {
            ApplyDelayedFilter(column.FieldName);
        }
        public bool ShouldUpdateImmediately(IFilterColumnInfo column) {
            return ShouldUpdateImmediately(column.FieldName);
        }
        /// <summary>
        /// Ignores path. Support for custom functions comes from the single FilterControl setting
        /// for every column.
        /// </summary>
        protected override bool SupportCustomFunctions(string path) {
            return FilterControl.SupportCustomFunctions;
        }
        /// <summary>
        /// Clears all three caches together so they stay consistent. It does not touch the client
        /// view model or filters already set.
        /// </summary>
        public void ResetUniqueValues() {
            uniqueValuesCache.Clear();
            displayTextsCache.Clear();
            dataItemLookupsCache.Clear();
        }
        /// <summary>
        /// An uncached path returns the shared empty array, so callers never need a null check
        /// here.
        /// </summary>
        object[] GetUniqueValues(string path) {
            object[] uniqueValues;
            if(!uniqueValuesCache.TryGetValue(path, out uniqueValues))
                return global::EmptyArray<object>.Instance;
            return uniqueValues;
        }
        /// <summary>
        /// Adds on the first call for a path and replaces the entry afterwards.
        /// </summary>
        void InitializeUniqueValuesCache(string path, object[] uniqueValues) {
            if(!uniqueValuesCache.ContainsKey(path)) {
                uniqueValuesCache.Add(path, uniqueValues);
                return;
            }
            uniqueValuesCache[path] = uniqueValues;
        }
        /// <summary>
        /// Returns null, not an empty array, for an uncached path.
        /// </summary>
        string[] GetDisplayTexts(string path) {
            string[] displayTexts;
            if(!displayTextsCache.TryGetValue(path, out displayTexts))
                return null;
            return displayTexts;
        }
        void InitializeDisplayTextsCache(string path, string[] displayTexts) {
            if(!displayTextsCache.ContainsKey(path)) {
                displayTextsCache.Add(path, displayTexts);
                return;
            }
            displayTextsCache[path] = displayTexts;
        }
        /// <summary>
        /// Private overload keyed by path. It differs from the abstract overload, which also takes
        /// the group query args and is implemented by subclasses.
        /// </summary>
        IExcelFilterDataItemLookup GetDataItemsLookup(string path) {
            IExcelFilterDataItemLookup lookup;
            if(!dataItemLookupsCache.TryGetValue(path, out lookup))
                return ExcelFilterDataItem.EmptyLookup;
            return lookup;
        }
        void InitializeDataItemLookupsCache(string path, IExcelFilterDataItemLookup lookup) {
            if(!dataItemLookupsCache.ContainsKey(path)) {
                dataItemLookupsCache.Add(path, lookup);
                return;
            }
            dataItemLookupsCache[path] = lookup;
        }
        /// <summary>
        /// The created view model resolves its real view model through this provider's
        /// ClientViewModel.
        /// </summary>
        protected override ExcelFilteringUIViewModel CreateViewModel() {
            return new SpecificExcelFilteringUIViewModel(this);
        }
        public class SpecificExcelFilteringUIViewModel : ExcelFilteringUIViewModel {
            public SpecificExcelFilteringUIViewModel(SpecificExcelFilteringUIViewModelProvider provider) : base(provider) {
            }
            /// <summary>
            /// Returns null when the provider is not a SpecificExcelFilteringUIViewModelProvider or
            /// the client view model has not been created yet.
            /// </summary>
            protected override IEndUserFilteringViewModel GetRealViewModel(ExcelFilteringUIViewModelProvider provider) {
                var owner = provider as SpecificExcelFilteringUIViewModelProvider;
                if(owner == null)
                    return null;
                return owner.ClientViewModel;
            }
        }

        #region FactoryProviders
        /// <summary>
        /// Backing field for the lazily created client provider. Other members test this field
        /// instead of the property, so that a simple check never creates the provider.
        /// </summary>
        IEndUserFilteringViewModelProvider clientViewModelProviderCore;
        public IEndUserFilteringViewModelProvider ClientViewModelProvider {
            // The first read creates the provider through the virtual
            // CreateClientViewModelProvider. Later reads return the same instance.
            get {
                if(clientViewModelProviderCore == null)
                    clientViewModelProviderCore = CreateClientViewModelProvider();
                return clientViewModelProviderCore;
            }
        }
        /// <summary>
        /// Does nothing in design mode, before the client provider exists, or before it has created
        /// a view model.
        /// </summary>
        protected virtual void ResetClientViewModelProviderCore() {
            if(clientViewModelProviderCore == null || IsDesignMode)
                return;
            if(!ClientViewModelProvider.IsViewModelCreated)
                return;
            ClientViewModelProvider.Reset();
        }
        protected virtual bool IsDesignMode {
            get { return false; }
        }
        /// <summary>
        /// Null in design mode, before the client provider exists, or before its view model exists.
        /// The value is also null if that view model is not an IEndUserFilteringViewModel.
        /// </summary>
        public IEndUserFilteringViewModel ClientViewModel {
            get {
                if(clientViewModelProviderCore == null || IsDesignMode)
                    return null;
                if(!ClientViewModelProvider.IsViewModelCreated)
                    return null;
                return ClientViewModelProvider.ViewModel as IEndUserFilteringViewModel;
            }
        }
        /// <summary>
        /// Binds property values against the client provider as a service provider. When asked, it
        /// also raises a change notification on BindableProperties. Does nothing in design mode or
        /// before the client provider exists.
        /// </summary>
        public void EnsureFilteringClientDataBinding(bool fireBindablePropertiesChanged = false) {
            if(clientViewModelProviderCore == null || IsDesignMode)
                return;
            PropertyValues.EnsureDataBinding(ClientViewModelProvider as IServiceProvider);
            if(fireBindablePropertiesChanged)
                NotifyHelper.RaisePropertyChanged(BindableProperties, string.Empty);
        }
        /// <summary>
        /// True only outside design mode, once the client provider exists and has created its view
        /// model.
        /// </summary>
        public bool IsFilteringUIClient {
            get {
                if(IsDesignMode || clientViewModelProviderCore == null) 
                    return false;
                return ClientViewModelProvider.IsViewModelCreated;
            }
        }
        /// <summary>
        /// Calls the path-based CheckFilterType directly, so an override of
        /// CheckFilterType(IFilterColumnInfo) is not used on this path.
        /// </summary>
        protected override void CheckBindableProperty(string path) {
            IFilterColumnInfo column = CreateFilterColumnInfo(path);
            CheckFilterType(column.FieldName, column.ColumnType,
                column.FilterType, column.FilterValuesType,
                column.FilterGroupType, column.SortedByDisplayText);
        }
        /// <summary>
        /// Bindable properties bind to the client view model. Until that exists this returns null.
        /// </summary>
        protected override object GetViewModelForBindableProperties() {
            return ClientViewModel;
        }
        protected virtual IEndUserFilteringViewModelProvider CreateClientViewModelProvider() {
            return new FilteringUIClientViewModelProvider(this);
        }
        /// <summary>
        /// Context queries are allowed only under the same conditions as IsFilteringUIClient.
        /// </summary>
        protected override bool CanRaiseContextQuery {
            get {
                if(clientViewModelProviderCore == null || IsDesignMode)
                    return false;
                return ClientViewModelProvider.IsViewModelCreated;
            }
        }
        protected partial class FilteringUIClientViewModelProvider : FilteringUIViewModelProvider {
            /// <summary>
            /// The provider that owns this client, and the source of all shared state below.
            /// </summary>
            readonly SpecificExcelFilteringUIViewModelProvider owner;
            /// <summary>
            /// Builds the client's service provider from the owner before calling the protected
            /// constructor.
            /// </summary>
            internal FilteringUIClientViewModelProvider(SpecificExcelFilteringUIViewModelProvider owner) : this(owner, new FilteringUIClientServiceProvider(owner)) { }
            protected FilteringUIClientViewModelProvider(SpecificExcelFilteringUIViewModelProvider owner, IServiceProvider serviceProvider) : base(serviceProvider) {
                this.owner = owner;
            }  
            /// <summary>
            /// These sealed overrides delegate to the owner, so the client and the owner share one
            /// set of settings, properties, bindable properties and values. CreateSettings ignores
            /// its arguments.
            /// </summary>
            protected sealed override bool IsInitializingBindableProperties { get { return owner.IsInitializingBindableProperties; } }
            protected sealed override IEnumerable<string> BindablePaths { get { return owner.BindablePaths; } }
            protected sealed override IEndUserFilteringSettings CreateSettings(Type sourceType, IEnumerable<IEndUserFilteringMetricAttributes> attributes) {
                return owner.Settings;
            }
            protected sealed override IEndUserFilteringViewModelProperties CreateProperties(IEndUserFilteringSettings settings) {
                return owner.Properties;
            }
            protected sealed override IEndUserFilteringViewModelBindableProperties CreateBindableProperties() {
                return owner.BindableProperties;
            }
            protected sealed override IEndUserFilteringViewModelPropertyValues CreatePropertyValues(IStorage<IEndUserFilteringMetricViewModel> storage) {
                return owner.PropertyValues;
            }
            protected sealed override void CheckBindableProperty(string path) {
                owner.CheckBindableProperty(path);
            }
            /// <summary>
            /// Query context registration, criteria queries and criteria parsing are all handled by
            /// the owner.
            /// </summary>
            protected sealed override void RegisterQueryContext(IMetricAttributesQueryOwner context) {
                owner.RegisterQueryContext(context);
            }
            protected sealed override void UnregisterQueryContext() {
                owner.UnregisterQueryContext();
            }
            protected sealed override CriteriaOperator QueryFilterCriteria(QueryFilterCriteriaEventArgs args) {
                return owner.QueryFilterCriteria(args);
            }
            protected sealed override bool ParseFilterCriteria(ParseFilterCriteriaEventArgs args) {
                return owner.ParseFilterCriteria(args);
            }
            protected partial class FilteringUIClientServiceProvider : POCOFilteringUIServiceProvider {
                /// <summary>
                /// Copies the owner's factories so that both providers resolve the same instances.
                /// The data context and both template factories are chosen by virtual hooks called
                /// from this constructor.
                /// </summary>
                public FilteringUIClientServiceProvider(SpecificExcelFilteringUIViewModelProvider owner, IServiceProvider ownerProvider) {
                    RegisterService(ownerProvider.GetService<IEndUserFilteringSettingsFactory>());
                    RegisterService(ownerProvider.GetService<IMetricAttributesQueryFactory>());
                    RegisterService(ownerProvider.GetService<IFilterCriteriaQueryFactory>());
                    RegisterService(ownerProvider.GetService<IFilterCriteriaParseFactory>());
                    RegisterService(ownerProvider.GetService<IFilterUIEditorPropertiesFactory>());
                    RegisterService(ownerProvider.GetService<IDisplayTextServiceFactory>());
                    RegisterService(GetViewModelDataContext(owner, ownerProvider));
                    RegisterService(GetDisplayTemplatesServiceFactory(ownerProvider));
                    RegisterService(GetDisplayTemplatesCustomizationServiceFactory(owner, ownerProvider));
                }
                protected virtual IEndUserFilteringViewModelDataContext GetViewModelDataContext(ExcelFilteringUIViewModelProvider owner, IServiceProvider ownerProvider) {
                    return ownerProvider.GetService<IEndUserFilteringViewModelDataContext>();
                }
                protected virtual IDisplayTemplatesServiceFactory GetDisplayTemplatesServiceFactory(IServiceProvider ownerProvider) {
                    return ownerProvider.GetService<IDisplayTemplatesServiceFactory>();
                }
                protected virtual IDisplayTemplatesCustomizationServiceFactory GetDisplayTemplatesCustomizationServiceFactory(SpecificExcelFilteringUIViewModelProvider owner, IServiceProvider ownerProvider) {
                    // Wraps the owner's customization factory together with the owner's context
                    // service provider.
                    return new ContextDisplayTemplatesCustomizationServiceFactory(ownerProvider.GetService<IDisplayTemplatesCustomizationServiceFactory>(), owner.GetGetContextServiceProvider());
                }
            }
            /// <summary>
            /// Data context that tracks which paths were initialized. DataBind and Complete ignore
            /// any path that was never passed to Initialize.
            /// </summary>
            protected abstract class FilteringUIClientViewModelDataContext : IEndUserFilteringViewModelDataContext {
                protected readonly SpecificExcelFilteringUIViewModelProvider owner;
                /// <summary>
                /// Paths registered through Initialize. A HashSet, so registering a path twice has
                /// no effect.
                /// </summary>
                readonly HashSet<string> dataMembers = new HashSet<string>();
                public FilteringUIClientViewModelDataContext(SpecificExcelFilteringUIViewModelProvider owner) {
                    this.owner = owner;
                }
                void IEndUserFilteringViewModelDataContext.Initialize(string path) {
                    dataMembers.Add(path);
                }
                /// <summary>
                /// Builds column info and asks the subclass for data args. Null args skip the
                /// owner. The owner's Initialize also skips args that are not initialized.
                /// </summary>
                void IEndUserFilteringViewModelDataContext.DataBind(string path) {
                    if(!dataMembers.Contains(path))
                        return;
                    var column = owner.CreateFilterColumnInfo(path);
                    var dataArgs = CreateDataArgs(column);
                    if(dataArgs != null)
                        owner.Initialize(column, dataArgs);
                }
                /// <summary>
                /// Reads the subclass's criteria for the column and applies it under FieldName only
                /// when it is not null. A null result leaves the existing filter unchanged.
                /// </summary>
                void IEndUserFilteringViewModelDataContext.Complete(string path) {
                    if(!dataMembers.Contains(path))
                        return;
                    var column = owner.CreateFilterColumnInfo(path);
                    var filterCriteria = GetCriteria(column);
                    if(!ReferenceEquals(filterCriteria, null))
                        owner.SetFilterCriteria(column.FieldName, filterCriteria);
                }
                protected abstract ExcelFilteringDataEventArgs CreateDataArgs(IFilterColumnInfo column);
                protected abstract CriteriaOperator GetCriteria(IFilterColumnInfo column);
            }
        }
        #endregion
    }
}
