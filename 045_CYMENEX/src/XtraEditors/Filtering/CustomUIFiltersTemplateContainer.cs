/*
 * Hosts the editing UI for a set of custom UI filters. A selector container lists the allowed
 * filters, and a template control is built for the selected filter type. Named child editors
 * ("Part_...") inside that template are found and wired to a dialog view model read from the
 * selector's TemplateContainer.Tag. Property-change notifications from the filters and their
 * metric attributes move the selection, push values back into the editors through the Sync
 * methods, or rebind the lookups recorded in updateMemberBindingsActions. Selecting an item starts
 * the filter's asynchronous Edit, whose continuation on a UI task scheduler rebuilds or destroys
 * the template; editors are wired once per template handle, and their change handlers convert
 * input and pass it to the view model's SetResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Helpers;
using CYMENEX.Data.Utils;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Imaging;
using CYMENEX.Drawing.Images;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Filtering;
using CYMENEX.Utils.Filtering.Internal;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.DXErrorProvider;
using CYMENEX.XtraEditors.Filtering.Controls;
using CYMENEX.XtraEditors.Filtering.Repository;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.Utils;

namespace CYMENEX.XtraEditors.Filtering
{
    /// <summary>
    /// Keeps the class out of the designer toolbox.
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class CustomUIFiltersTemplateContainer : IDisposable
    {
        /// <summary>
        /// Fixed at construction. It is cast to RepositoryItem to reach the owning editor, and to
        /// ICustomUIFiltersPropertiesEx to serve as the service provider for display templates.
        /// </summary>
        private readonly ICustomUIFiltersProperties properties;
        /// <summary>
        /// Backing field for CustomUIFilters; the subscribe and unsubscribe helpers read it through
        /// the property, so it must still hold the old value while unsubscribing.
        /// </summary>
        private ICustomUIFilters customUIFiltersCore;
        /// <summary>
        /// The live template control. CreateTemplate sets it and DestroyTemplate disposes it and
        /// nulls it, so GetTemplatedChild returns null whenever no template exists.
        /// </summary>
        private Control templateCore;
        /// <summary>
        /// True only between StartLoading in SetupTemplateSelector and the "#MemberBindings"
        /// notification. It makes sure EndLoading is called only after a matching StartLoading.
        /// </summary>
        private bool isLoadingStarted = false;

        /// <summary>
        /// Null until InitializeTemplateSelector runs and again after
        /// DestroyTemplateSelectorContainer; both notification handlers return early while it is
        /// null.
        /// </summary>
        private ICustomUIFiltersTemplateSelectorContainer templateSelectorContainer;
        /// <summary>
        /// Names of lookup editors bound by SetupLookupEditorDataSource. They are replayed on
        /// "#MemberBindings" to reload their data sources; being a set, a name bound twice is
        /// rebound only once.
        /// </summary>
        private readonly HashSet<string> updateMemberBindingsActions = new HashSet<string>();

        /// <summary>
        /// Only stores the properties; no UI exists until CustomUIFilters is assigned a non-null
        /// value.
        /// </summary>
        public CustomUIFiltersTemplateContainer(ICustomUIFiltersProperties properties)
        {
            this.properties = properties;
        }
        /// <summary>
        /// Explicit implementation, so disposal is reached only through an IDisposable reference;
        /// the work itself is in the overridable OnDisposing.
        /// </summary>
        void IDisposable.Dispose()
        {
            OnDisposing();
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The set is cleared and events unhooked first, so no notification reaches controls about
        /// to be disposed. The second DestroyTemplate does nothing when DestroyTemplateSelector has
        /// already nulled the template.
        /// </summary>
        protected virtual void OnDisposing()
        {
            updateMemberBindingsActions.Clear();
            UnsubscribeCustomUIFilters();
            DestroyTemplateSelector();
            DestroyTemplate();
        }

        public ICustomUIFiltersProperties Properties => properties;
        /// <summary>
        /// Assigning a new filters object moves the event subscriptions from the old object to the
        /// new one and, for a non-null value, rebuilds the selector and template.
        /// </summary>
        public ICustomUIFilters CustomUIFilters
        {
            get => customUIFiltersCore;
            // Order matters: unsubscribing must happen before the field changes, because
            // UnsubscribeCustomUIFilters reads the old object through the property. Assigning the
            // same reference returns at once, so handlers are never attached twice.
            set
            {
                if (ReferenceEquals(customUIFiltersCore, value))
                    return;
                UnsubscribeCustomUIFilters();
                if (value != null)
                    DestroyTemplateSelector();
                customUIFiltersCore = value;
                SubscribeCustomUIFilters();
                OnCustomUIFiltersChanged();
            }
        }

        /// <summary>
        /// Subscribes to two independent sources: the filters object itself, when it raises
        /// PropertyChanged, and its metric's Attributes, when those do. A null filters object or a
        /// null Metric skips the second subscription.
        /// </summary>
        private void SubscribeCustomUIFilters()
        {
            var notifying = CustomUIFilters as INotifyPropertyChanged;
            if (notifying != null)
                notifying.PropertyChanged += CustomUIFilters_PropertyChanged;
            if (CustomUIFilters == null || CustomUIFilters.Metric == null)
                return;
            var metricAttributes = CustomUIFilters.Metric.Attributes as INotifyPropertyChanged;
            if (metricAttributes != null)
                metricAttributes.PropertyChanged += MetricAttributes_PropertyChanged;
        }
        /// <summary>
        /// Exact mirror of SubscribeCustomUIFilters, so the same objects that were hooked are
        /// unhooked.
        /// </summary>
        private void UnsubscribeCustomUIFilters()
        {
            var notifying = CustomUIFilters as INotifyPropertyChanged;
            if (notifying != null)
                notifying.PropertyChanged -= CustomUIFilters_PropertyChanged;
            if (CustomUIFilters == null || CustomUIFilters.Metric == null)
                return;
            var metricAttributes = CustomUIFilters.Metric.Attributes as INotifyPropertyChanged;
            if (metricAttributes != null)
                metricAttributes.PropertyChanged -= MetricAttributes_PropertyChanged;
        }
        /// <summary>
        /// Reacts to three notifications: an empty property name (a general reset), "ActiveFilter",
        /// and "#CustomUIFilterUserDefined". Each keeps the selector and editors in line with the
        /// filters' state. Nothing happens before a selector exists.
        /// </summary>
        private void CustomUIFilters_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (templateSelectorContainer == null)
                return;
            // The active ID is taken once, before any change below, and the later comparison for
            // the user-defined case reuses it.
            CustomUIFilterType activeFilterID = CustomUIFilters.ActiveFilter.GetID();
            CustomUIFilterType defaultFilterID = GetUserDefinedOrDefaultFilter(CustomUIFilters).GetID();
            // On a reset, the selection returns to the default only when the active filter is that
            // default. A DateEquals default also empties the value editors, because the template
            // is not rebuilt in this case.
            if (string.IsNullOrEmpty(e.PropertyName) && activeFilterID == defaultFilterID)
            {
                templateSelectorContainer.SelectedItem = defaultFilterID;
                if (defaultFilterID == CustomUIFilterType.DateEquals)
                    ClearEditors();
            }
            // If the selection differs, changing it leads to a new Edit and a new template through
            // SelectedItemChanged. If it already matches, the template stays and only its editors
            // receive the new value.
            if (e.PropertyName == "ActiveFilter")
            {
                if (templateSelectorContainer.SelectedItem != activeFilterID)
                    templateSelectorContainer.SelectedItem = activeFilterID;
                else
                    UpdateEditors(CustomUIFilters.ActiveFilter.Value);
            }
            // A user-defined filter that becomes available is appended to the selector. It is
            // selected only if the active filter is now the user-defined or default one.
            if (e.PropertyName == "#CustomUIFilterUserDefined")
            {
                var item = CustomUIFilters[CustomUIFilterType.UserDefined];
                if (item != null && CustomUIFilters.AllowFilter(item))
                {
                    templateSelectorContainer.AddItem(item);
                    // Recomputed after the add, so the comparison uses the filters' current state
                    // rather than the value read at the top.
                    defaultFilterID = GetUserDefinedOrDefaultFilter(CustomUIFilters).GetID();
                    if (activeFilterID == defaultFilterID)
                        templateSelectorContainer.SelectedItem = defaultFilterID;
                }
            }
        }
        /// <summary>
        /// Only "#MemberBindings" matters here. It reloads the data source of every recorded lookup
        /// and then ends the loading state begun in SetupTemplateSelector. The flag is reset even
        /// when no loading was started.
        /// </summary>
        private void MetricAttributes_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (templateSelectorContainer == null)
                return;
            if (e.PropertyName != "#MemberBindings")
                return;
            foreach (var action in updateMemberBindingsActions)
                UpdateEditorDataBinding(action);
            if (isLoadingStarted)
                templateSelectorContainer.EndLoading();
            isLoadingStarted = false;
        }
        /// <summary>
        /// Fallback chain. First the active filter, if it is user-defined. Otherwise the filter for
        /// DefaultFilterType from UserOptions, or from Options when UserOptions is null. Otherwise
        /// the filter for the default type computed from the filters' ID and the metric's value
        /// type. Callers call GetID() on the result.
        /// </summary>
        private ICustomUIFilter GetUserDefinedOrDefaultFilter(ICustomUIFilters filters)
        {
            var userDefinedFilter = GetActiveUserFilter(filters) ?? filters[(filters.UserOptions ?? filters.Options).DefaultFilterType] ??
                                    filters[CustomUIFiltersOptions.GetDefaultFilterType(filters.GetID(), filters.Metric.Type)];
            return userDefinedFilter;
        }
        /// <summary>
        /// Returns the active filter only when its ID is UserDefined, and null otherwise, so the
        /// caller moves on to the default types.
        /// </summary>
        private ICustomUIFilter GetActiveUserFilter(ICustomUIFilters filters)
        {
            ICustomUIFilter activeUserFilter = filters.ActiveFilter;
            if (activeUserFilter.GetID() != CustomUIFilterType.UserDefined)
                return null;
            return activeUserFilter;
        }

        /// <summary>
        /// Both the properties and the filters must be present before a selector can be built;
        /// subclasses may add conditions.
        /// </summary>
        protected virtual bool IsActive => Properties != null && CustomUIFilters != null;
        protected virtual void OnCustomUIFiltersChanged()
        {
            // Clearing the filters leaves the existing selector in place. Only a non-null value
            // can create one; the setter has already destroyed any previous selector.
            if (CustomUIFilters == null)
                return;
            if (IsActive)
                InitializeTemplateSelector();
        }

        /// <summary>
        /// Available only when the properties belong to a
        /// RepositoryItemCustomUIFiltersContainerEdit owned by a CustomUIFiltersContainerEdit;
        /// otherwise null, and GetTemplate falls back to other providers.
        /// </summary>
        public ICustomUIFilterTemplateProvider TemplateProvider
        {
            get
            {
                var repositoryItem = Properties as RepositoryItemCustomUIFiltersContainerEdit;
                var editor = repositoryItem != null && repositoryItem.OwnerEdit != null ? repositoryItem.OwnerEdit as CustomUIFiltersContainerEdit : null;
                if (editor == null)
                    return null;
                return editor.TemplateProvider;
            }
        }
        /// <summary>
        /// Resolved the same way as TemplateProvider: through the owning
        /// CustomUIFiltersContainerEdit, or null.
        /// </summary>
        public ICustomUIFiltersTemplateSelectorContainerProvider TemplateSelectorContainerProvider
        {
            get
            {
                var repositoryItem = Properties as RepositoryItemCustomUIFiltersContainerEdit;
                var editor = repositoryItem != null && repositoryItem.OwnerEdit != null ? repositoryItem.OwnerEdit as CustomUIFiltersContainerEdit : null;
                if (editor == null)
                    return null;
                return editor.TemplateSelectorContainerProvider;
            }
        }
        /// <summary>
        /// Null until the selector exists; callers must handle that.
        /// </summary>
        public Control TemplateContainer => templateSelectorContainer == null ? null : templateSelectorContainer.Control;
        protected Control Template => templateCore;
        /// <summary>
        /// Does nothing when a selector already exists. Setup runs only after the container has
        /// been created, filled and parented.
        /// </summary>
        private void InitializeTemplateSelector()
        {
            if (templateSelectorContainer != null)
                return;
            if (EnsureTemplateSelectorContainer())
                SetupTemplateSelector();
        }
        /// <summary>
        /// Order matters. The current item's edit ends while the selector still exists, because
        /// ForceEndEdit reads its SelectedItem. The selection handler is unhooked so disposal
        /// cannot start a new Edit. The template is disposed before the container it sits in.
        /// </summary>
        private void DestroyTemplateSelector()
        {
            ForceEndEdit();
            EndTrackingTemplateChange();
            DestroyTemplate();
            DestroyTemplateSelectorContainer();
        }
        /// <summary>
        /// Tracking starts before the selection is assigned, so a SelectedItemChanged raised by
        /// that assignment reaches the handler. The selection must be set before UpdateTemplate,
        /// because the template type is read from SelectedItem.
        /// </summary>
        private void SetupTemplateSelector()
        {
            StartTrackingTemplateChange();
            var lookupArgs = (CustomUIFilters.Metric.Attributes as IDisplayMetricAttributes)?.DataItemsLookup as ExcelFilteringDataEventArgs;
            if (lookupArgs != null)
            {
                // The assignment inside the condition records IsNotLoaded into isLoadingStarted
                // and starts loading only when it is true; MetricAttributes_PropertyChanged ends
                // it based on the same flag.
                if (isLoadingStarted = lookupArgs.IsNotLoaded)
                    templateSelectorContainer.StartLoading();
            }
            // A filter in the "Period" group selects the DataPeriods item instead of its own ID,
            // so the template built is the one for DataPeriods.
            ICustomUIFilter activeFilter = CustomUIFilters.ActiveFilter;
            templateSelectorContainer.SelectedItem = (activeFilter.ParentGroup == "Period") ? CustomUIFilterType.DataPeriods : activeFilter.GetID();
            UpdateTemplate();
            // Editors are filled only for a value that is present and not default, so a fresh
            // filter opens with empty editors.
            if (activeFilter.Value != null && !activeFilter.Value.IsDefault)
                UpdateEditors(activeFilter.Value);
        }
        private void StartTrackingTemplateChange()
        {
            if (templateSelectorContainer != null)
                templateSelectorContainer.SelectedItemChanged += templateSelectorContainer_SelectedItemChanged;
        }
        private void EndTrackingTemplateChange()
        {
            if (templateSelectorContainer != null)
                templateSelectorContainer.SelectedItemChanged -= templateSelectorContainer_SelectedItemChanged;
        }
        /// <summary>
        /// Creates the container, docks it to fill its parent, scales it for touch UI, hooks a
        /// one-time HandleCreated handler, fills the items and parents it into the owning editor.
        /// The result tells the caller whether a container now exists.
        /// </summary>
        private bool EnsureTemplateSelectorContainer()
        {
            if (templateSelectorContainer == null)
            {
                templateSelectorContainer = CreateTemplateSelectorContainer();
                templateSelectorContainer.Control.Dock = DockStyle.Fill;
                ScaleForTouchUI(templateSelectorContainer.Control as XtraUserControl);
                templateSelectorContainer.Control.HandleCreated += Control_HandleCreated;
                EnsureTemplateSelectorItems();
                EnsureTemplateSelectorParent();
            }
            return templateSelectorContainer != null;
        }
        /// <summary>
        /// The field is nulled after disposal, so a later InitializeTemplateSelector creates a
        /// fresh container.
        /// </summary>
        private void DestroyTemplateSelectorContainer()
        {
            if (templateSelectorContainer != null)
                templateSelectorContainer.Dispose();
            templateSelectorContainer = null;
        }
        /// <summary>
        /// One-time handler: it unhooks itself first. It then tells the owning editor that its
        /// properties changed, now that the container has a handle.
        /// </summary>
        private void Control_HandleCreated(object sender, EventArgs e)
        {
            templateSelectorContainer.Control.HandleCreated -= Control_HandleCreated;
            var repositoryItem = Properties as RepositoryItem;
            if (repositoryItem != null && repositoryItem.OwnerEdit != null)
                repositoryItem.OwnerEdit.OnPropertiesChanged(true);
        }
        /// <summary>
        /// Items are added only when the selector is empty, so repeated calls never duplicate them.
        /// Order follows the groups, then the items within each group, skipping any the filters do
        /// not allow.
        /// </summary>
        private void EnsureTemplateSelectorItems()
        {
            if (templateSelectorContainer.Count == 0)
            {
                foreach (var group in CustomUIFilters.Groups)
                {
                    foreach (var item in group)
                    {
                        if (CustomUIFilters.AllowFilter(item))
                            templateSelectorContainer.AddItem(item);
                    }
                }
            }
        }
        /// <summary>
        /// Without an owning editor, the container is left without a parent.
        /// </summary>
        private void EnsureTemplateSelectorParent()
        {
            var repositoryItem = Properties as RepositoryItem;
            if (repositoryItem != null && repositoryItem.OwnerEdit != null)
                templateSelectorContainer.Control.Parent = repositoryItem.OwnerEdit;
        }

        /// <summary>
        /// A null template skips the docking and event setup and returns false, so UpdateTemplate
        /// does not call OnTemplateChanged. The HandleCreated hook is what later runs
        /// OnApplyTemplate.
        /// </summary>
        private bool CreateTemplate()
        {
            templateCore = GetTemplate();
            if (Template != null)
            {
                Template.Dock = DockStyle.Fill;
                ScaleForTouchUI(Template as XtraUserControl);
                Template.HandleCreated += Template_HandleCreated;
            }
            return Template != null;
        }
        /// <summary>
        /// Applies only to controls that implement IXtraResizableControl while touch UI is on; a
        /// null container fails that cast and is skipped. Each bound is replaced only if already
        /// set, and is scaled from the control's MinSize or MaxSize rather than from the current
        /// value.
        /// </summary>
        private static void ScaleForTouchUI(XtraUserControl container)
        {
            var resizableControl = container as IXtraResizableControl;
            if (resizableControl != null && container.LookAndFeel.GetTouchUI())
            {
                float touchScaleFactor = container.LookAndFeel.GetTouchScaleFactor();
                if (!container.MinimumSize.IsEmpty)
                    container.MinimumSize = ScaleForTouchUISize(resizableControl.MinSize, touchScaleFactor);
                if (!container.MaximumSize.IsEmpty)
                    container.MaximumSize = ScaleForTouchUISize(resizableControl.MaxSize, touchScaleFactor);
            }
        }
        /// <summary>
        /// Each dimension is multiplied and truncated toward zero. For example, 150x40 at factor
        /// 1.25 gives 187.5 and 50, so the result is 187x50.
        /// </summary>
        private static Size ScaleForTouchUISize(Size size, float touchScaleFactor)
        {
            return new Size((int)(size.Width * touchScaleFactor), (int)(size.Height * touchScaleFactor));
        }
        /// <summary>
        /// OnReleaseTemplate runs while the template is still alive and hooked, so subclasses can
        /// read it. Nulling the field afterwards makes the GetTemplated lookups return null.
        /// </summary>
        private void DestroyTemplate()
        {
            if (Template != null)
            {
                OnReleaseTemplate();
                Template.HandleCreated -= Template_HandleCreated;
                Template.Dispose();
                templateCore = null;
            }
        }
        /// <summary>
        /// Setup is skipped when the handle is only being recreated, because OnApplyTemplate
        /// attaches event handlers and running it again would attach them a second time.
        /// </summary>
        private void Template_HandleCreated(object sender, EventArgs e)
        {
            if (!Template.RecreatingHandle)
                OnApplyTemplate();
        }
        /// <summary>
        /// Provider priority: the owning editor's provider, then one from the display templates
        /// service, then the default instance. The default also covers a service that returns an
        /// object of another type.
        /// </summary>
        protected virtual ICustomUIFiltersTemplateSelectorContainer CreateTemplateSelectorContainer()
        {
            var container = (TemplateSelectorContainerProvider ?? GetDisplayTemplateSelectorContainerProvider() ?? DefaultCustomUIFiltersTemplateSelectorContainerProvider.Instance).GetTemplateSelectorContainer();
            return container;
        }
        /// <summary>
        /// The template is chosen by the properties' FiltersType, which must be set or
        /// GetFiltersType throws, and by the item currently selected in the selector.
        /// </summary>
        protected virtual Control GetTemplate()
        {
            var template = (TemplateProvider ?? GetDisplayTemplateProvider() ?? DefaultCustomUIFilterTemplateProvider.Instance).GetTemplate(GetFiltersType(), GetActiveFilterType());
            return template;
        }
        /// <summary>
        /// Returns the default provider when there is no service, and null when the service's
        /// object does not implement the interface; the caller's chain handles both cases.
        /// </summary>
        private ICustomUIFiltersTemplateSelectorContainerProvider GetDisplayTemplateSelectorContainerProvider()
        {
            var displayTemplatesService = GetDisplayTemplatesService();
            if (displayTemplatesService == null)
                return DefaultCustomUIFiltersTemplateSelectorContainerProvider.Instance;
            return displayTemplatesService.GetCustomUIFiltersTemplateSelectorContainerProvider() as ICustomUIFiltersTemplateSelectorContainerProvider;
        }
        /// <summary>
        /// Same resolution as the selector container provider, for template providers.
        /// </summary>
        private ICustomUIFilterTemplateProvider GetDisplayTemplateProvider()
        {
            var displayTemplatesService = GetDisplayTemplatesService();
            if (displayTemplatesService == null)
                return DefaultCustomUIFilterTemplateProvider.Instance;
            return displayTemplatesService.GetCustomUIFilterTemplateProvider() as ICustomUIFilterTemplateProvider;
        }
        private IDisplayTemplatesService GetDisplayTemplatesService()
        {
            return GetDisplayTemplatesService(Properties as ICustomUIFiltersPropertiesEx);
        }
        /// <summary>
        /// Null providers are tolerated and give null, so properties that do not implement
        /// ICustomUIFiltersPropertiesEx simply get no service.
        /// </summary>
        private static IDisplayTemplatesService GetDisplayTemplatesService(IServiceProvider serviceProvider)
        {
            if (serviceProvider == null)
                return null;
            return serviceProvider.GetService(typeof(IDisplayTemplatesService)) as IDisplayTemplatesService;
        }
        /// <summary>
        /// The old template is always destroyed first; if the provider then returns null, no
        /// template remains.
        /// </summary>
        private void UpdateTemplate()
        {
            DestroyTemplate();
            if (CreateTemplate())
                OnTemplateChanged();
        }

        /// <summary>
        /// A FiltersType without a value throws NotSupportedException, so no template can be built
        /// until the properties specify one.
        /// </summary>
        private CustomUIFiltersType GetFiltersType()
        {
            if (Properties.FiltersType.HasValue)
                return Properties.FiltersType.Value;
            else
            {
                throw new NotSupportedException("Invalid FiltersType");
            }
        }
        /// <summary>
        /// The template follows the selector rather than the active filter, which is how Period
        /// filters share the DataPeriods template.
        /// </summary>
        private CustomUIFilterType GetActiveFilterType()
        {
            return templateSelectorContainer.SelectedItem;
        }
        /// <summary>
        /// Narrows GetTemplatedChild to editors.
        /// </summary>
        protected TEditor GetTemplatedEditor<TEditor>(string name) where TEditor : BaseEdit
        {
            return GetTemplatedChild<TEditor>(name);
        }
        /// <summary>
        /// Searches the whole template tree by name and takes the first match of the requested
        /// type. Because a DateEdit is accepted where a ButtonEdit is expected, a ButtonEdit lookup
        /// of "Part_Value" can also return a DateEdit.
        /// </summary>
        protected TChild GetTemplatedChild<TChild>(string name) where TChild : Control
        {
            if (Template == null)
                return null;
            return
                Template.Controls.Find(name, true).FirstOrDefault(c => c is TChild) as TChild;
        }
        /// <summary>
        /// The template is placed into the selector's TemplateContainer only when an owning editor
        /// exists; otherwise it stays without a parent and nothing is notified.
        /// </summary>
        private void OnTemplateChanged()
        {
            var repositoryItem = Properties as RepositoryItem;
            if (repositoryItem == null || repositoryItem.OwnerEdit == null)
                return;
            BaseEdit editor = repositoryItem.OwnerEdit;
            if (Template != null)
                Template.Parent = templateSelectorContainer.TemplateContainer;
            editor.OnPropertiesChanged(true);
        }
        /// <summary>
        /// Edit runs asynchronously and its continuation runs on the UI scheduler, because it
        /// touches controls. A null result destroys the template, and any value, true or false,
        /// rebuilds it for the current selection.
        /// </summary>
        private void templateSelectorContainer_SelectedItemChanged(object sender, EventArgs e)
        {
            var activeItem = CustomUIFilters[templateSelectorContainer.SelectedItem];
            if (activeItem != null)
            {
                var uiScheduler = EnsureUIScheduller();
                activeItem.Edit(templateSelectorContainer).ContinueWith(a =>
                {
                    if (!((Task<bool?>)a).Result.HasValue)
                        DestroyTemplate();
                    else
                        UpdateTemplate();
                },
                uiScheduler);
            }
        }

        /// <summary>
        /// If the calling thread has no synchronization context, the selector's context is
        /// installed on it, and it stays installed. The Windows Forms scheduler is then captured,
        /// so continuations return to the UI thread.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private TaskScheduler EnsureUIScheduller()
        {
            if (SynchronizationContext.Current == null)
                SynchronizationContext.SetSynchronizationContext(templateSelectorContainer.SynchronizationContext);
            return SyncHelper.CaptureUITaskScheduler<WindowsFormsSynchronizationContext>(false);
        }
        /// <summary>
        /// Works with a missing selector or missing filters, and ends editing only on the item
        /// currently selected.
        /// </summary>
        private void ForceEndEdit()
        {
            var activeItem = templateSelectorContainer != null && CustomUIFilters != null ? CustomUIFilters[templateSelectorContainer.SelectedItem] : null;
            if (activeItem != null)
                activeItem.EndEdit();
        }

        /// <summary>
        /// Wires every editor group the template contains. The view model comes from the
        /// container's Tag and may be null; each Setup method handles that. A group is wired only
        /// when all its named parts exist. Lookups are set up before SetupCustomEditors writes
        /// values into the same two lookups, so their data sources are already in place.
        /// </summary>
        protected virtual void OnApplyTemplate()
        {
            var valueType = CustomUIFilters.Metric.Type;
            var viewModel = templateSelectorContainer.TemplateContainer.Tag as ICustomUIFilterDialogViewModel;

            var lookup1 = GetTemplatedEditor<LookUpEdit>("Part_Values");
            if (lookup1 != null)
                SetupLookupEditor(viewModel, lookup1);
            var lookup2 = GetTemplatedEditor<LookUpEdit>("Part_Values2");
            if (lookup2 != null)
                SetupLookupEditor(viewModel, lookup2);
            var value = GetTemplatedEditor<ButtonEdit>("Part_Value");
            if (value != null)
                SetupTextEditor(viewModel, value);
            var date = GetTemplatedEditor<DateEdit>("Part_Value");
            // The date editor is wired only together with a "Part_Values" lookup. It is not wired
            // when an InvisibleDateEdit sits over a time-only or time-span column.
            if (date != null && lookup1 != null && IsInvisibleDateEditActive(date, lookup1, valueType))
                SetupDateEditor(viewModel, date, lookup1);
            var fromValue = GetTemplatedEditor<LookUpEdit>("Part_FromValue");
            var toValue = GetTemplatedEditor<LookUpEdit>("Part_ToValue");
            if (fromValue != null && toValue != null)
                SetupRangeEditors(viewModel, fromValue, toValue);
            var fromDate = GetTemplatedEditor<DateEdit>("Part_FromDateValue");
            var toDate = GetTemplatedEditor<DateEdit>("Part_ToDateValue");
            var fromDateValue = GetTemplatedEditor<LookUpEdit>("Part_DateValues");
            var toDateValue = GetTemplatedEditor<LookUpEdit>("Part_DateValues2");
            if (fromDate != null && toDate != null && fromDateValue != null && toDateValue != null)
                SetupDateRangeEditors(viewModel, fromDate, fromDateValue, toDate, toDateValue);
            var children1 = GetTemplatedEditor<LookUpEdit>("Part_Children");
            if (children1 != null)
                SetupChildren(viewModel, children1);
            var children2 = GetTemplatedEditor<LookUpEdit>("Part_Children2");
            if (children2 != null)
                SetupChildren(viewModel, children2);
            var criteria = GetTemplatedEditor<RadioGroup>("Part_Criteria");
            if (lookup1 != null && lookup2 != null && children1 != null && children2 != null && criteria != null)
                SetupCustomEditors(viewModel, lookup1, lookup2, children1, children2, criteria);
            var sequenceValue = GetTemplatedEditor<SpinEdit>("Part_SequenceValue");
            var sequenceType = GetTemplatedEditor<ImageComboBoxEdit>("Part_SequenceType");
            if (sequenceType != null && sequenceValue != null)
                SetupSequence(viewModel, sequenceValue, sequenceType);
            var dataPeriods = GetTemplatedChild<CheckedListBoxControl>("Part_DatePeriods");
            if (dataPeriods != null)
                SetupDatePeriods(viewModel, dataPeriods);
            var userDefinedFilters = GetTemplatedChild<CheckedListBoxControl>("Part_UserDefinedFilters");
            if (userDefinedFilters != null)
                SetupUserDefinedFilters(viewModel, userDefinedFilters);
        }

        /// <summary>
        /// Hook for subclasses, called by DestroyTemplate before the template is unhooked and
        /// disposed.
        /// </summary>
        protected virtual void OnReleaseTemplate()
        {
        }

        /// <summary>
        /// Clears the single-value editors through SyncEditValue. It is used when a reset returns
        /// to a DateEquals default without rebuilding the template.
        /// </summary>
        private void ClearEditors()
        {
            var lookup = GetTemplatedEditor<LookUpEdit>("Part_Values");
            if (lookup != null)
                lookup.SyncEditValue(null);
            var value = GetTemplatedEditor<ButtonEdit>("Part_Value");
            if (value != null)
                value.SyncEditValue(null);
            var date = GetTemplatedEditor<DateEdit>("Part_Value");
            if (date != null)
                date.SyncEditValue(null);
        }
        /// <summary>
        /// Pushes an incoming filter value into whichever editors the current template has,
        /// following the same groups as OnApplyTemplate. Here "Part_Values" is called lookup and
        /// "Part_Values2" is called lookup1. When "Part_Values" is missing, the text and date
        /// checks below pass, because IsInvisibleDateEditActive treats a null lookup as active.
        /// </summary>
        private void UpdateEditors(ICustomUIFilterValue value)
        {
            var valueType = CustomUIFilters.Metric.Type;

            var lookup = GetTemplatedEditor<LookUpEdit>("Part_Values");
            if (lookup != null)
                SyncLookupValue(value, lookup);
            var text = GetTemplatedEditor<ButtonEdit>("Part_Value");
            if (text != null && IsInvisibleDateEditActive(text, lookup, valueType))
                text.SyncEditValue(value?.Value);
            var date = GetTemplatedEditor<DateEdit>("Part_Value");
            if (date != null && IsInvisibleDateEditActive(date, lookup, valueType))
                date.SyncEditValue(value?.Value);
            var fromValue = GetTemplatedEditor<LookUpEdit>("Part_FromValue");
            var toValue = GetTemplatedEditor<LookUpEdit>("Part_ToValue");
            if (fromValue != null && toValue != null)
                SyncRangeValue(value, (BaseEdit)fromValue, (BaseEdit)toValue);
            var sequenceValue = GetTemplatedEditor<SpinEdit>("Part_SequenceValue");
            var sequenceType = GetTemplatedEditor<ImageComboBoxEdit>("Part_SequenceType");
            if (sequenceType != null && sequenceValue != null)
                SyncSequence(value, sequenceValue, sequenceType);
            var dataPeriods = GetTemplatedChild<CheckedListBoxControl>("Part_DatePeriods");
            if (dataPeriods != null)
                SyncDatePeriods(value, dataPeriods);
            var fromDate = GetTemplatedEditor<DateEdit>("Part_FromDateValue");
            var toDate = GetTemplatedEditor<DateEdit>("Part_ToDateValue");
            var fromDateValue = GetTemplatedEditor<LookUpEdit>("Part_DateValues");
            var toDateValue = GetTemplatedEditor<LookUpEdit>("Part_DateValues2");
            if (fromDate != null && toDate != null && fromDateValue != null && toDateValue != null)
                SyncRangeValue(value, fromDateValue, toDateValue, fromDate, toDate);
            var children1 = GetTemplatedEditor<LookUpEdit>("Part_Children");
            if (children1 != null)
                SyncChildren(value, children1);
            var userDefinedFilters = GetTemplatedChild<CheckedListBoxControl>("Part_UserDefinedFilters");
            if (userDefinedFilters != null)
                SyncUserDefinedFilters(value, userDefinedFilters);
            var criteria = GetTemplatedEditor<RadioGroup>("Part_Criteria");
            var lookup1 = GetTemplatedEditor<LookUpEdit>("Part_Values2");
            var children2 = GetTemplatedEditor<LookUpEdit>("Part_Children2");
            if (lookup != null && lookup1 != null && children1 != null && children2 != null && criteria != null)
                SyncCustomValue(value, lookup, lookup1, children1, children2, criteria);
        }

        /// <summary>
        /// Returns false only for an InvisibleDateEdit paired with a lookup whose ColumnType, or
        /// the metric type when ColumnType is null, is time-only or time-span. For example, an
        /// InvisibleDateEdit with ColumnType null and value type TimeSpan gives false. Any other
        /// editor, or a null lookup, gives true.
        /// </summary>
        private static bool IsInvisibleDateEditActive(ButtonEdit value, LookUpEdit lookUp, Type valueType)
        {
            if (value is InvisibleDateEdit && lookUp != null)
            {
                var columnType = lookUp.Properties.ColumnType ?? valueType;
                if (DefaultEditorsRepository.IsTimeOnly(columnType))
                    return false;
                if (DefaultEditorsRepository.IsTimeSpan(columnType))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// The view model is read again from the container's Tag on each rebind, and missing
        /// lookups are skipped.
        /// </summary>
        private void UpdateEditorDataBinding(string name)
        {
            var viewModel = templateSelectorContainer.TemplateContainer.Tag as ICustomUIFilterDialogViewModel;
            var lookup = GetTemplatedEditor<LookUpEdit>(name);
            if (lookup != null)
                UpdateLookupEditorDataSource(viewModel, lookup);
        }

        /// <summary>
        /// A type counts as integer only if it is an integer type and not flagged incompatible with
        /// Int32; null is never an integer.
        /// </summary>
        private static bool IsIntegerValueType(Type valueType)
        {
            if (valueType == null)
                return false;
            if (DefaultEditorsRepository.IsIncompatibleWithInt32(valueType))
                return false;
            return DefaultEditorsRepository.IsInteger(valueType);
        }
        private static bool IsFloatOrDoubleValueType(Type valueType)
        {
            if (valueType == null)
                return false;
            return DefaultEditorsRepository.IsFloatingPoint(valueType);
        }
        /// <summary>
        /// Unwraps Nullable first, so an int? column converts to int. A null from GetIntegerValue
        /// passes through as null rather than being converted.
        /// </summary>
        private static object GetIntegerEditValue(BaseEdit edit, Type valueType)
        {
            valueType = Nullable.GetUnderlyingType(valueType) ?? valueType;
            object value = FilterUIEditorTemplateContainer.GetIntegerValue(valueType, edit.EditValue);
            if (value == null)
                return null;
            return FilterUIEditorTemplateContainer.ConvertValue(valueType, value);
        }
        /// <summary>
        /// Unlike the integer path, the raw edit value goes straight to conversion after the null
        /// check.
        /// </summary>
        private static object GetFloatOrDoubleEditValue(BaseEdit edit, Type valueType)
        {
            valueType = Nullable.GetUnderlyingType(valueType) ?? valueType;
            object value = edit.EditValue;
            if (value == null)
                return null;
            return FilterUIEditorTemplateContainer.ConvertValue(valueType, value);
        }
        /// <summary>
        /// A null edit value is treated as type object, which is accepted only when valueType is
        /// object. For example, with valueType int, a boxed 5 is accepted but the string "5" is
        /// not, and so goes on to conversion.
        /// </summary>
        private static bool AcceptValue(Type valueType, object editValue)
        {
            var editValueType = (editValue != null) ? editValue.GetType() : typeof(object);
            editValueType = Nullable.GetUnderlyingType(editValueType) ?? editValueType;
            return editValueType == valueType || valueType.IsAssignableFrom(editValueType);
        }
        /// <summary>
        /// Same as the float variant except that the integer getter parses the edit value first.
        /// </summary>
        private static bool TryGetIntegerEditValue(LookUpEdit lookup, Type valueType, out object editValue)
        {
            return TryGetEditValueFromEditMask(lookup, valueType, out editValue, FilterUIEditorTemplateContainer.GetIntegerValue);
        }
        /// <summary>
        /// Passes the raw edit value through the identity getter, so only the mask fallback
        /// converts it.
        /// </summary>
        private static bool TryGetFloatOrDoubleEditValue(LookUpEdit lookup, Type valueType, out object editValue)
        {
            return TryGetEditValueFromEditMask(lookup, valueType, out editValue, GetEditValue);
        }
        /// <summary>
        /// The first assignment is overwritten by the out argument. The result is set only when
        /// conversion succeeds; otherwise the view model keeps its earlier result.
        /// </summary>
        private static void TrySetEditValueAsResult(ICustomUIFilterDialogViewModel viewModel, LookUpEdit lookup, Type valueType)
        {
            object value = lookup.EditValue;
            if (!TryGetEditValueFromEditMask(lookup, valueType, out value, GetEditValue))
                return;
            if (viewModel != null)
                viewModel.SetResult(value);
        }
        /// <summary>
        /// Slots 1 and 4 are the two value lookups in the five-slot custom value and are replaced
        /// in place. If either conversion fails, the result is left unchanged.
        /// </summary>
        private static void TrySetEditorValuesAsResult(ICustomUIFilterDialogViewModel viewModel, object[] editorValues, LookUpEdit lookup1, LookUpEdit lookup2, Type valueType)
        {
            if (!TryGetEditValueFromEditMask(lookup1, valueType, out editorValues[1], GetEditValue))
                return;
            if (!TryGetEditValueFromEditMask(lookup2, valueType, out editorValues[4], GetEditValue))
                return;
            if (viewModel != null)
                viewModel.SetResult(editorValues, viewModel.Parameter.Children);
        }
        /// <summary>
        /// Both ends must convert; if either fails, the view model keeps its previous range.
        /// </summary>
        private static void TrySetEditorValuesAsResult(ICustomUIFilterDialogViewModel viewModel, LookUpEdit fromLookup, LookUpEdit toLookup, Type valueType)
        {
            object fromValue = fromLookup.EditValue;
            if (!TryGetEditValueFromEditMask(fromLookup, valueType, out fromValue, GetEditValue))
                return;
            object toValue = toLookup.EditValue;
            if (!TryGetEditValueFromEditMask(toLookup, valueType, out toValue, GetEditValue))
                return;
            if (viewModel != null)
                viewModel.SetResult(fromValue, toValue);
        }
        /// <summary>
        /// Returns true at once if the value already fits the type. Otherwise, for an editable
        /// masked lookup with a non-string type whose mask does not match or whose value is still
        /// text, it tries ConvertValue and returns false only if that throws. For example, with an
        /// int column the text "42" becomes 42 and returns true. In every other case the value is
        /// returned as it is, with true.
        /// </summary>
        private static bool TryGetEditValueFromEditMask(LookUpEdit lookup, Type valueType, out object editValue, Func<Type, object, object> getValue)
        {
            valueType = Nullable.GetUnderlyingType(valueType) ?? valueType;
            editValue = getValue(valueType, lookup.EditValue);
            if (AcceptValue(valueType, editValue))
                return true;
            if (lookup.Properties.TextEditStyle == TextEditStyles.Standard && lookup.Properties.UseMaskedInput && valueType != typeof(string))
                if (!lookup.IsEditMaskMatch || editValue is string)
                    try
                    {
                        if (editValue != null)
                            editValue = FilterUIEditorTemplateContainer.ConvertValue(valueType, editValue);
                        else
                            editValue = null;
                    }
                    catch
                    {
                        return false;
                    }
            return true;
        }
        /// <summary>
        /// Lists the view model's child filters, with FilterType as the value and FilterName as the
        /// text. Values are synced and changes handled only for non-Custom filters; for Custom
        /// filters SetupCustomEditors drives these lookups. The initial value is set before the
        /// handler is attached, so it does not call SetResult.
        /// </summary>
        private void SetupChildren(ICustomUIFilterDialogViewModel viewModel, LookUpEdit lookup)
        {
            lookup.Properties.BeginUpdate();
            lookup.Properties.NullText = string.Empty;
            lookup.Properties.NullValuePrompt = FilterUIElementLocalizer.GetString(FilterUIElementLocalizerStringId.Filtering_NullValuePrompt_Template);
            lookup.Properties.DataSource = viewModel != null && viewModel.Parameter != null ? viewModel.Parameter.Children : null;
            lookup.Properties.ValueMember = "FilterType";
            lookup.Properties.DisplayMember = "FilterName";
            lookup.Properties.ShowHeader = false;
            lookup.Properties.Columns.Add(new LookUpColumnInfo("FilterName"));
            if (viewModel != null && viewModel.FilterType != CustomUIFilterType.Custom)
                lookup.SyncEditValue(viewModel.Parameter != null ? viewModel.Parameter.Value : null);
            lookup.Properties.EndUpdate();
            if (viewModel != null && viewModel.FilterType != CustomUIFilterType.Custom)
                lookup.EditValueChanged += (s, e) =>
                {
                    viewModel.SetResult(lookup.EditValue);
                };
        }
        /// <summary>
        /// Null, Custom and DataPeriods values are not single child selections, so the lookup is
        /// left alone for them.
        /// </summary>
        private void SyncChildren(ICustomUIFilterValue value, LookUpEdit lookup)
        {
            if (value == null || value.FilterType == CustomUIFilterType.Custom)
                return;
            if (value.FilterType == CustomUIFilterType.DataPeriods)
                return;
            lookup.SyncEditValue(value.FilterType);
        }
        /// <summary>
        /// Runs only for Custom filters. The two child lookups, two value lookups and the criteria
        /// radio group make up the five-slot value. Picking a child filter type may restyle its
        /// value lookup before the result is rebuilt. The initial sync runs before any handler is
        /// attached, so it does not call SetResult.
        /// </summary>
        private void SetupCustomEditors(ICustomUIFilterDialogViewModel viewModel, LookUpEdit lookup1, LookUpEdit lookup2, LookUpEdit children1, LookUpEdit children2, RadioGroup groupCriteria)
        {
            if (viewModel == null || viewModel.FilterType != CustomUIFilterType.Custom)
                return;
            var firstLabel = GetTemplatedChild<LabelControl>("Part_FirstLabel");
            if (firstLabel != null)
                firstLabel.Text = FilterUIElementLocalizer.GetString(FilterUIElementLocalizerStringId.Filtering_FirstCustomFilter);
            var secondLabel = GetTemplatedChild<LabelControl>("Part_SecondLabel");
            if (secondLabel != null)
                secondLabel.Text = FilterUIElementLocalizer.GetString(FilterUIElementLocalizerStringId.Filtering_SecondCustomFilter);
            var selectedItemChanged = new EventHandler((s, e) =>
            {
                if (AffectsTextEditStyle(CustomUIFilters.GetID()))
                {
                    if (s == children1)
                        CheckTextEditStyle(lookup1, children1);
                    if (s == children2)
                        CheckTextEditStyle(lookup2, children2);
                }
                SetCustomFilterValuesAsResult(viewModel, lookup1, lookup2, children1, children2, groupCriteria);
            });
            var valueChanged1 = new EventHandler((s, e) =>
            {
                SetCustomFilterValuesAsResult(viewModel, lookup1, lookup2, children1, children2, groupCriteria);
            });

            SyncCustomValue(viewModel.Parameter, lookup1, lookup2, children1, children2, groupCriteria);
            children1.EditValueChanged += selectedItemChanged;
            lookup1.EditValueChanged += valueChanged1;
            groupCriteria.EditValueChanged += valueChanged1;
            children2.EditValueChanged += selectedItemChanged;
            lookup2.EditValueChanged += valueChanged1;
        }
        /// <summary>
        /// Slot layout: [0] first child type, [1] first value, [2] group operator, [3] second child
        /// type, [4] second value; this matches EmptyValues and SyncCustomValue. Integer values are
        /// set directly. Float values are converted and then go through the generic path. A failed
        /// conversion in any branch leaves the result unchanged.
        /// </summary>
        private void SetCustomFilterValuesAsResult(ICustomUIFilterDialogViewModel viewModel, LookUpEdit lookup1, LookUpEdit lookup2, LookUpEdit children1, LookUpEdit children2, RadioGroup groupCriteria)
        {
            var editorValues = new object[]
            {
                children1.EditValue,
                lookup1.EditValue,
                groupCriteria.EditValue,
                children2.EditValue,
                lookup2.EditValue
            };
            var valueType = CustomUIFilters.Metric.Type;

            if (IsIntegerValueType(valueType))
            {
                if (!TryGetIntegerEditValue(lookup1, valueType, out editorValues[1]))
                    return;
                if (!TryGetIntegerEditValue(lookup2, valueType, out editorValues[4]))
                    return;
                viewModel.SetResult(editorValues, viewModel.Parameter.Children);
                return;
            }
            if (IsFloatOrDoubleValueType(valueType))
            {
                if (!TryGetFloatOrDoubleEditValue(lookup1, valueType, out editorValues[1]))
                    return;
                if (!TryGetFloatOrDoubleEditValue(lookup2, valueType, out editorValues[4]))
                    return;
            }

            // Non-integer values are converted again through the generic path; for values already
            // typed above this just keeps them.
            TrySetEditorValuesAsResult(viewModel, editorValues, lookup1, lookup2, valueType);
        }
        /// <summary>
        /// Restyles a value lookup for the chosen child filter type, treating null as None. For
        /// Text filters, a textual operator such as Contains gets an editable box with a text
        /// prompt and a hidden delete button; other operators hide the text box. The button is then
        /// nulled, so the general visibility step after the Text and Date branches cannot override
        /// it. Unary types are applied last: they disable the lookup and clear any prompt set
        /// earlier.
        /// </summary>
        private void CheckTextEditStyle(LookUpEdit lookup, LookUpEdit children)
        {
            CustomUIFilterType filterType = (CustomUIFilterType)(children.EditValue ?? CustomUIFilterType.None);
            EditorButton button = lookup.Properties.Buttons.FirstOrDefault(x => x.Kind == ButtonPredefines.Delete);
            bool isUnaryFilter = IsUnaryFilter(filterType);
            lookup.Properties.BeginUpdate();
            if (CustomUIFilters.GetID() == CustomUIFiltersType.Double && !isUnaryFilter)
                lookup.Properties.NullValuePrompt = LookupNullValuePrompt;
            if (CustomUIFilters.GetID() == CustomUIFiltersType.Text)
            {
                bool isTextualFilter = IsTextualFilter(filterType);
                lookup.Properties.TextEditStyle = isTextualFilter ? TextEditStyles.Standard : TextEditStyles.HideTextEditor;
                EnsureTextualNullValuePrompt(filterType, lookup);
                if (button != null)
                    button.Visible = !isTextualFilter && !isUnaryFilter;
                button = null;
            }
            if (CustomUIFilters.GetID() == CustomUIFiltersType.Date)
                EnsureDateOrDurationOrTimeNullValuePrompt(filterType, lookup);
            if (button != null)
                button.Visible = !isUnaryFilter;
            lookup.Properties.Enabled = !isUnaryFilter;
            if (isUnaryFilter)
                lookup.Properties.NullValuePrompt = string.Empty;
            lookup.Properties.EndUpdate();
        }
        /// <summary>
        /// Filter types that need no operand value.
        /// </summary>
        private static bool IsUnaryFilter(CustomUIFilterType filterType)
        {
            return
                filterType == CustomUIFilterType.Empty ||
                filterType == CustomUIFilterType.NonEmpty ||
                filterType == CustomUIFilterType.Tomorrow ||
                filterType == CustomUIFilterType.Today;
        }
        /// <summary>
        /// Operators that compare against typed text rather than a picked value.
        /// </summary>
        private static bool IsTextualFilter(CustomUIFilterType filterType)
        {
            return
                filterType == CustomUIFilterType.BeginsWith ||
                filterType == CustomUIFilterType.Contains ||
                filterType == CustomUIFilterType.DoesNotContain ||
                filterType == CustomUIFilterType.EndsWith ||
                filterType == CustomUIFilterType.Equals ||
                filterType == CustomUIFilterType.NotBeginsWith ||
                filterType == CustomUIFilterType.NotEndsWith ||
                filterType == CustomUIFilterType.NotEquals;
        }
        /// <summary>
        /// These types get the "select a ..." prompts; other types get the "a valid ..." prompts.
        /// </summary>
        private static bool IsStrictDateFilter(CustomUIFilterType filterType)
        {
            return
                filterType == CustomUIFilterType.DateEquals ||
                filterType == CustomUIFilterType.DateNotEquals ||
                filterType == CustomUIFilterType.NullableDateEquals;
        }
        /// <summary>
        /// Filter sets whose value lookups are restyled by CheckTextEditStyle.
        /// </summary>
        private static bool AffectsTextEditStyle(CustomUIFiltersType filtersType)
        {
            return
                filtersType == CustomUIFiltersType.Text ||
                filtersType == CustomUIFiltersType.Double ||
                filtersType == CustomUIFiltersType.Date;
        }
        /// <summary>
        /// A null value, or one whose Value is not an array, falls back to EmptyValues, so clearing
        /// resets the criteria to And. Arrays of any other length than five leave the editors
        /// untouched.
        /// </summary>
        private void SyncCustomValue(ICustomUIFilterValue value, LookUpEdit lookup1, LookUpEdit lookup2, LookUpEdit children1, LookUpEdit children2, RadioGroup groupCriteria)
        {
            object[] values = (value == null ? EmptyValues : value.Value as object[]) ?? EmptyValues;
            if (values != null && values.Length == 5)
            {
                children1.SyncEditValue(values[0]);
                lookup1.SyncEditValue(values[1]);
                groupCriteria.SyncEditValue(values[2]);
                children2.SyncEditValue(values[3]);
                lookup2.SyncEditValue(values[4]);
                if (AffectsTextEditStyle(CustomUIFilters.GetID()))
                {
                    CheckTextEditStyle(lookup1, children1);
                    CheckTextEditStyle(lookup2, children2);
                }
            }
        }
        /// <summary>
        /// The prompt goes on the companion lookup, not on the date editor. The initial value is
        /// assigned before the handler is attached. The handler converts to DateTimeOffset or
        /// DateOnly to match the metric's type, or passes the raw value otherwise.
        /// </summary>
        private void SetupDateEditor(ICustomUIFilterDialogViewModel viewModel, DateEdit value, LookUpEdit lookup)
        {
            if (viewModel != null)
                EnsureDateOrDurationOrTimeNullValuePrompt(viewModel.FilterType, lookup);
            value.EditValue = viewModel != null && viewModel.Parameter != null ? viewModel.Parameter.Value : null;
            if (viewModel != null)
            {
                Type valueType = CustomUIFilters.Metric.Type;
                if (IsDateTimeOffsetBoundEditor(value, valueType))
                    value.EditValueChanged += (s, e) =>
                        viewModel.SetResult(new DateTimeOffset(value.DateTime));
                else
                if (IsDateOnlyBoundEditor(value, valueType))
                    value.EditValueChanged += (s, e) =>
                        viewModel.SetResult(DateOnly.FromDateTime(value.DateTime));
                else
                    value.EditValueChanged += (s, e) =>
                        viewModel.SetResult(value.EditValue);
            }
        }
        private static bool IsDateTimeOffsetBoundEditor(ButtonEdit value, Type valueType)
        {
            return DefaultEditorsRepository.IsDateTimeOffset(valueType) && value is DateEdit;
        }
        private static bool IsDateOnlyBoundEditor(ButtonEdit value, Type valueType)
        {
            return DefaultEditorsRepository.IsDateOnly(valueType) && value is DateEdit;
        }
        /// <summary>
        /// Range attributes may be absent; EnsureDateOrTimeNullValuePrompt then treats the column
        /// as a date.
        /// </summary>
        private void EnsureDateOrDurationOrTimeNullValuePrompt(CustomUIFilterType filterType, LookUpEdit lookup)
        {
            var attributes = CustomUIFilters.Metric.Attributes as IRangeMetricAttributes;
            EnsureDateOrTimeNullValuePrompt(filterType, lookup, attributes);
        }
        private static string DateLookupNullValuePrompt => FilterUIElementLocalizer.GetString(FilterUIElementLocalizerStringId.Filtering_NullValuePrompt_SelectADate);
        private static string DateNullValuePrompt => FilterUIElementLocalizer.GetString(FilterUIElementLocalizerStringId.Filtering_NullValuePrompt_AValidDate);
        private static string TimeLookupNullValuePrompt => FilterUIElementLocalizer.GetString(FilterUIElementLocalizerStringId.Filtering_NullValuePrompt_SelectATime);
        private static string TimeNullValuePrompt => FilterUIElementLocalizer.GetString(FilterUIElementLocalizerStringId.Filtering_NullValuePrompt_AValidTime);
        private static string DurationLookupNullValuePrompt => FilterUIElementLocalizer.GetString(FilterUIElementLocalizerStringId.Filtering_NullValuePrompt_SelectADuration);
        private static string DurationNullValuePrompt => FilterUIElementLocalizer.GetString(FilterUIElementLocalizerStringId.Filtering_NullValuePrompt_AValidDuration);
        /// <summary>
        /// Unary filters keep their prompt. Time-span ranges get duration prompts and time-only
        /// ranges get time prompts; if both flags are set, time wins because it is assigned last.
        /// Everything else gets date prompts. Strict date filters use the "select" wording.
        /// </summary>
        private static void EnsureDateOrTimeNullValuePrompt(CustomUIFilterType filterType, LookUpEdit lookup, IRangeMetricAttributes attributes)
        {
            if (
                IsUnaryFilter(filterType)
                )
                return;
            if (attributes != null && (attributes.IsTimeSpanRange || attributes.IsTimeOnlyRange))
            {
                if (attributes.IsTimeSpanRange)
                    lookup.Properties.NullValuePrompt = IsStrictDateFilter(filterType) ? DurationLookupNullValuePrompt : DurationNullValuePrompt;
                if (attributes.IsTimeOnlyRange)
                    lookup.Properties.NullValuePrompt = IsStrictDateFilter(filterType) ? TimeLookupNullValuePrompt : TimeNullValuePrompt;
            }
            else
                lookup.Properties.NullValuePrompt = IsStrictDateFilter(filterType) ? DateLookupNullValuePrompt : DateNullValuePrompt;
        }
        private static string SelectADurationPrompt => FilterUIElementLocalizer.GetString(FilterUIElementLocalizerStringId.Filtering_NullValuePrompt_SelectADuration);
        /// <summary>
        /// Time-only types get the time prompt; every other type gets the date prompt.
        /// </summary>
        private static string GetSelectADateOrTimePrompt(Type valueType)
        {
            return FilterUIElementLocalizer.GetString(DefaultEditorsRepository.IsTimeOnly(valueType) ?
                FilterUIElementLocalizerStringId.Filtering_NullValuePrompt_SelectATime : FilterUIElementLocalizerStringId.Filtering_NullValuePrompt_SelectADate);
        }
        /// <summary>
        /// The date editors show the range's From and To names when range attributes exist, and the
        /// shared prompt otherwise. The lookups always get the duration, time or date prompt.
        /// Binding their data sources also records them for rebinding.
        /// </summary>
        private void SetupDateRangeEditors(ICustomUIFilterDialogViewModel viewModel, DateEdit fromValue, LookUpEdit fromValues, DateEdit toValue, LookUpEdit toValues)
        {
            var attributes = CustomUIFilters.Metric.Attributes as IRangeMetricAttributes;
            Type valueType = CustomUIFilters.Metric.Type;

            string nullValuePrompt = (attributes != null && attributes.IsTimeSpanRange) ? SelectADurationPrompt : GetSelectADateOrTimePrompt(valueType);
            fromValue.Properties.NullValuePrompt = attributes != null ? attributes.FromName : nullValuePrompt;
            SetupLookupEditorDataSource(viewModel, fromValues);
            fromValues.Properties.NullValuePrompt = nullValuePrompt;
            toValue.Properties.NullValuePrompt = attributes != null ? attributes.ToName : nullValuePrompt;
            SetupLookupEditorDataSource(viewModel, toValues);
            toValues.Properties.NullValuePrompt = nullValuePrompt;
            SetupRangeEditorsValues(viewModel, fromValues, toValues, fromValue, toValue);
        }
        /// <summary>
        /// Results flow from a date editor into its lookup and from the lookup to the view model.
        /// The lookups' handlers are attached first, then values are synced, then each date editor
        /// copies its value into its lookup, converted when both are DateTimeOffset-bound or both
        /// DateOnly-bound.
        /// </summary>
        private void SetupRangeEditorsValues(ICustomUIFilterDialogViewModel viewModel, LookUpEdit fromValues, LookUpEdit toValues, DateEdit fromValue, DateEdit toValue)
        {
            Type valueType = CustomUIFilters.Metric.Type;

            SetupRangeEditorsValues(viewModel, (BaseEdit)fromValues, (BaseEdit)toValues);
            SyncRangeValue(viewModel?.Parameter, fromValues, toValues, fromValue, toValue);
            if (IsDateTimeOffsetBoundEditor(fromValue, valueType) && IsDateTimeOffsetBoundEditor(toValue, valueType))
            {
                fromValue.EditValueChanged += (s, e) =>
                    fromValues.EditValue = new DateTimeOffset(fromValue.DateTime);
                toValue.EditValueChanged += (s, e) =>
                    toValues.EditValue = new DateTimeOffset(toValue.DateTime);
            }
            else
            if (IsDateOnlyBoundEditor(fromValue, valueType) && IsDateOnlyBoundEditor(toValue, valueType))
            {
                fromValue.EditValueChanged += (s, e) =>
                    fromValues.EditValue = DateOnly.FromDateTime(fromValue.DateTime);
                toValue.EditValueChanged += (s, e) =>
                    toValues.EditValue = DateOnly.FromDateTime(toValue.DateTime);
            }
            else
            {
                if (IsInvisibleDateEditActive(fromValue, fromValues, valueType))
                    fromValue.EditValueChanged += (s, e) =>
                        fromValues.EditValue = fromValue.EditValue;
                if (IsInvisibleDateEditActive(fromValue, fromValues, valueType))
                    toValue.EditValueChanged += (s, e) =>
                        toValues.EditValue = toValue.EditValue;
            }
        }
        /// <summary>
        /// Reads values[0] and values[1] as from and to. Lookups receive converted values only for
        /// DateTimeOffset, DateOnly and TimeOnly columns; for other types only the date editors
        /// receive values here. A missing array clears the date editors but not the lookups.
        /// </summary>
        private void SyncRangeValue(ICustomUIFilterValue value, LookUpEdit fromValues, LookUpEdit toValues, DateEdit fromValue, DateEdit toValue)
        {
            var values = value?.Value as object[];
            if (values != null)
            {
                Type valueType = CustomUIFilters.Metric.Type;
                if (DefaultEditorsRepository.IsDateTimeOffset(valueType))
                {
                    fromValues.SyncEditValue(GetDateTimeOffsetOrNull(values[0]));
                    toValues.SyncEditValue(GetDateTimeOffsetOrNull(values[1]));
                }
                if (DefaultEditorsRepository.IsDateOnly(valueType))
                {
                    fromValues.SyncEditValue(GetDateOnlyOrNull(values[0]));
                    toValues.SyncEditValue(GetDateOnlyOrNull(values[1]));
                }
                if (DefaultEditorsRepository.IsTimeOnly(valueType))
                {
                    fromValues.SyncEditValue(GetTimeOnlyOrNull(values[0]));
                    toValues.SyncEditValue(GetTimeOnlyOrNull(values[1]));
                }
                if (IsInvisibleDateEditActive(fromValue, fromValues, valueType))
                    fromValue.SyncEditValue(values[0]);
                if (IsInvisibleDateEditActive(toValue, toValues, valueType))
                    toValue.SyncEditValue(values[1]);
            }
            else
            {
                fromValue.SyncEditValue(null);
                toValue.SyncEditValue(null);
            }
        }
        /// <summary>
        /// DateTimeOffset values and null pass through, and a DateTime is wrapped; any other value
        /// is returned unchanged.
        /// </summary>
        private static object GetDateTimeOffsetOrNull(object value)
        {
            if (value is DateTimeOffset || value == null)
                return value;
            else
            if (value is DateTime)
                return new DateTimeOffset((DateTime)value);
            return value;
        }
        /// <summary>
        /// DateOnly values and null pass through, and a DateTime keeps only its date part; any
        /// other value is returned unchanged.
        /// </summary>
        private static object GetDateOnlyOrNull(object value)
        {
            if (value is DateOnly || value == null)
                return value;
            else
            if (value is DateTime)
                return DateOnly.FromDateTime((DateTime)value);
            return value;
        }
        /// <summary>
        /// TimeOnly values and null pass through, and a DateTime keeps only its time of day; any
        /// other value is returned unchanged.
        /// </summary>
        private static object GetTimeOnlyOrNull(object value)
        {
            if (value is TimeOnly || value == null)
                return value;
            else
            if (value is DateTime)
                return TimeOnly.FromDateTime((DateTime)value);
            return value;
        }
        /// <summary>
        /// Labels show the range attributes' names, or the generic From and To text. A lookup's
        /// prompt uses the attribute name only when no label already shows it; otherwise it is the
        /// generic "select a value" prompt.
        /// </summary>
        private void SetupRangeEditors(ICustomUIFilterDialogViewModel viewModel, LookUpEdit fromValue, LookUpEdit toValue)
        {
            var attributes = CustomUIFilters.Metric.Attributes as IRangeMetricAttributes;
            var fromName = GetTemplatedChild<LabelControl>("Part_FromLabel");
            if (fromName != null)
                fromName.Text = attributes != null ? attributes.FromName : FilteringLocalizer.GetString(FilteringLocalizerStringId.FilterClause_From);
            var toName = GetTemplatedChild<LabelControl>("Part_ToLabel");
            if (toName != null)
                toName.Text = attributes != null ? attributes.ToName : FilteringLocalizer.GetString(FilteringLocalizerStringId.FilterClause_To);
            SetupLookupEditorDataSource(viewModel, fromValue);
            fromValue.Properties.NullValuePrompt = attributes != null && fromName == null ? attributes.FromName : FilterUIElementLocalizer.GetString(FilterUIElementLocalizerStringId.Filtering_NullValuePrompt_SelectAValue);
            SetupLookupEditorDataSource(viewModel, toValue);
            toValue.Properties.NullValuePrompt = attributes != null && toName == null ? attributes.ToName : FilterUIElementLocalizer.GetString(FilterUIElementLocalizerStringId.Filtering_NullValuePrompt_SelectAValue);
            SetupRangeEditorsValues(viewModel, (BaseEdit)fromValue, (BaseEdit)toValue);
        }
        /// <summary>
        /// Without a view model, nothing is synced or hooked. Values are synced before the handlers
        /// are attached. The metric type is read when the event fires, not when it is attached.
        /// When both editors are lookups, the Try path is used, and a failed conversion on either
        /// side sets no result.
        /// </summary>
        private void SetupRangeEditorsValues(ICustomUIFilterDialogViewModel viewModel, BaseEdit fromValue, BaseEdit toValue)
        {
            if (viewModel == null)
                return;
            SyncRangeValue(viewModel.Parameter, fromValue, toValue);
            EventHandler baseValueChanged = (s, e) =>
            {
                Type valueType = CustomUIFilters.Metric.Type;
                if (IsIntegerValueType(valueType))
                    viewModel.SetResult(GetIntegerEditValue(fromValue, valueType), GetIntegerEditValue(toValue, valueType));
                else
                if (IsFloatOrDoubleValueType(valueType))
                    viewModel.SetResult(GetFloatOrDoubleEditValue(fromValue, valueType), GetFloatOrDoubleEditValue(toValue, valueType));
                else
                    viewModel.SetResult(fromValue.EditValue, toValue.EditValue);
            };
            EventHandler valueChanged = baseValueChanged;
            if (fromValue is LookUpEdit && toValue is LookUpEdit)
                valueChanged = (s, e) =>
                {
                    Type valueType = CustomUIFilters.Metric.Type;
                    if (IsIntegerValueType(valueType))
                    {
                        object fromValue2 = fromValue.EditValue;
                        if (!TryGetIntegerEditValue((LookUpEdit)fromValue, valueType, out fromValue2))
                            return;
                        object toValue2 = toValue.EditValue;
                        if (!TryGetIntegerEditValue((LookUpEdit)toValue, valueType, out toValue2))
                            return;
                        viewModel.SetResult(fromValue2, toValue2);
                    }
                    else
                    if (IsFloatOrDoubleValueType(valueType))
                    {
                        object fromValue2 = fromValue.EditValue;
                        if (!TryGetFloatOrDoubleEditValue((LookUpEdit)fromValue, valueType, out fromValue2))
                            return;
                        object toValue2 = toValue.EditValue;
                        if (!TryGetFloatOrDoubleEditValue((LookUpEdit)toValue, valueType, out toValue2))
                            return;
                        viewModel.SetResult(fromValue2, toValue2);
                    }
                    else
                        TrySetEditorValuesAsResult(viewModel, (LookUpEdit)fromValue, (LookUpEdit)toValue, valueType);
                };
            fromValue.EditValueChanged += valueChanged;
            toValue.EditValueChanged += valueChanged;
        }
        /// <summary>
        /// For lookups with a DataItemsLookup, InitializeDisplayValue is called with the same value
        /// before syncing. A missing array leaves both editors unchanged, unlike the date overload,
        /// which clears them.
        /// </summary>
        private void SyncRangeValue(ICustomUIFilterValue value, BaseEdit fromValue, BaseEdit toValue)
        {
            var values = value?.Value as object[];
            if (values != null)
            {
                var fromlookup = fromValue as LookUpEdit;
                if (fromlookup != null && fromlookup.Properties.DataItemsLookup != null)
                    fromlookup.Properties.InitializeDisplayValue(values[0]);
                fromValue.SyncEditValue(values[0]);
                var tolookup = toValue as LookUpEdit;
                if (tolookup != null && tolookup.Properties.DataItemsLookup != null)
                    tolookup.Properties.InitializeDisplayValue(values[1]);
                toValue.SyncEditValue(values[1]);
            }
        }

        /// <summary>
        /// The count editor is masked as an int. Changing the qualifier clamps the count to the new
        /// maximum before the result is sent. For example, a count of 250 switched to Percent
        /// becomes Math.Min(250, 100) = 100.
        /// </summary>
        private void SetupSequence(ICustomUIFilterDialogViewModel viewModel, SpinEdit sequenceValue, ImageComboBoxEdit sequenceType)
        {
            var valueLabel = GetTemplatedChild<LabelControl>("Part_SequenceValueLabel");
            if (valueLabel != null)
                valueLabel.Text = FilterUIElementLocalizer.GetString(FilterUIElementLocalizerStringId.Filtering_SequenceValue);
            var typeLabel = GetTemplatedChild<LabelControl>("Part_SequenceTypeLabel");
            if (typeLabel != null)
                typeLabel.Text = FilterUIElementLocalizer.GetString(FilterUIElementLocalizerStringId.Filtering_SequenceType);
            DefaultEditorsRepository.InitializeDefaultEditMaskForNumericType(sequenceValue.Properties, typeof(int));
            if (viewModel != null)
            {
                SyncSequence(viewModel.Parameter, sequenceValue, sequenceType);
                EventHandler valueChanged = (s, e) => viewModel.SetResult(GetSequenceResult(sequenceValue, sequenceType));
                EventHandler editValueChanged = (s, e) =>
                {
                    Decimal maxValue = GetMaxValue(sequenceType.EditValue);
                    sequenceValue.SyncEditValue(Math.Min(sequenceValue.Value, maxValue), maxValue);
                    viewModel.SetResult(GetSequenceResult(sequenceValue, sequenceType));
                };
                sequenceValue.EditValueChanged += valueChanged;
                sequenceType.EditValueChanged += editValueChanged;
            }
        }

        /// <summary>
        /// Two slots, [count, qualifier], the shape SyncSequence expects.
        /// </summary>
        private static object[] GetSequenceResult(SpinEdit sequenceValue, ImageComboBoxEdit sequenceType)
        {
            return new object[]
            {
                sequenceValue.EditValue,
                sequenceType.EditValue
            };
        }
        /// <summary>
        /// Only two-element arrays are applied. The maximum is set from the incoming qualifier
        /// together with the count, before the qualifier itself is synced.
        /// </summary>
        private void SyncSequence(ICustomUIFilterValue value, SpinEdit sequenceValue, ImageComboBoxEdit sequenceType)
        {
            var values = value?.Value as object[];
            if (values != null && values.Length == 2)
            {
                sequenceValue.SyncEditValue(values[0], GetMaxValue(values[1]));
                sequenceType.SyncEditValue(values[1]);
            }
        }
        /// <summary>
        /// Percent caps the count at 100; any other qualifier caps it at the number of unique
        /// values.
        /// </summary>
        private Decimal GetMaxValue(object value)
        {
            return ((SequenceQualifier)value == SequenceQualifier.Percent) ?
                100 :
                GetMaxCount(CustomUIFilters.Metric.Attributes as IUniqueValuesMetricAttributes);
        }
        /// <summary>
        /// Counts unique values only when they form an Array; otherwise the cap is 0. For example,
        /// 37 unique values give a cap of 37.
        /// </summary>
        private static decimal GetMaxCount(IUniqueValuesMetricAttributes uniqueValues)
        {
            var array = uniqueValues != null && uniqueValues.HasUniqueValues ?
                uniqueValues.UniqueValues as Array : null;
            if (array == null)
                return 0;
            return array.Length;
        }
        /// <summary>
        /// Lists the view model's period children, with FilterType as the value. Since
        /// forceSingleColumnLayout is always true, the flag is set as soon as one child is
        /// disallowed. Only a DatePeriodsList then switches to the allowed subset and a single
        /// column: 10 children with 2 disallowed show 8 rows. Other controls keep the full list.
        /// </summary>
        private void SetupDatePeriods(ICustomUIFilterDialogViewModel viewModel, CheckedListBoxControl datePeriods)
        {
            bool forceSingleColumnLayout = true;
            datePeriods.BeginUpdate();
            var dataPeriodsValue = viewModel?.Parameter;
            if (viewModel != null && dataPeriodsValue != null)
            {
                var metricWithFilters = viewModel.GetService<ICustomUIFilters>();
                ICustomUIFiltersOptionsEx options = metricWithFilters.UserOptions as ICustomUIFiltersOptionsEx ?? metricWithFilters.Options as ICustomUIFiltersOptionsEx;
                object dataSource = dataPeriodsValue.Children;
                if (options != null) // Apply custom filter options
                {
                    bool allowFilterApplied = false;
                    var allowedFilters = new List<ICustomUIFilterValue>();
                    foreach (var x in dataPeriodsValue.Children)
                    {
                        if (!options.AllowFilter(x.FilterType))
                            allowFilterApplied |= forceSingleColumnLayout;
                        else
                            allowedFilters.Add(x);
                    }
                    var controlEx = datePeriods as DatePeriodsList;
                    if (allowFilterApplied && controlEx != null)
                    {
                        dataSource = allowedFilters;
                        controlEx.ForceSingleColumnLayout = true;
                    }
                }
                datePeriods.DataSource = dataSource;
            }
            datePeriods.ValueMember = "FilterType";
            datePeriods.DisplayMember = "FilterName";
            datePeriods.EndUpdate();
            // Checks are synced before ItemCheck is hooked, so loading the initial state does not
            // call SetResult.
            if (dataPeriodsValue != null)
            {
                SyncDatePeriods(dataPeriodsValue, datePeriods);
                datePeriods.ItemCheck += (s, e) =>
                {
                    var value = datePeriods.CheckedItems.ToArray(typeof(CustomUIFilterType));
                    viewModel.SetResult(value, dataPeriodsValue.Children);
                };
            }
        }
        /// <summary>
        /// A null value clears every check. Otherwise row i is checked when its FilterType appears
        /// in the value's array. Positions come from the control's own data source, so they line up
        /// even when the list was filtered to allowed periods.
        /// </summary>
        private void SyncDatePeriods(ICustomUIFilterValue value, CheckedListBoxControl datePeriods)
        {
            if (value == null || value.Value == null)
            {
                datePeriods.BeginUpdate();
                datePeriods.CheckedIndices.Clear();
                datePeriods.EndUpdate();
                return;
            }
            if (value.Children == null)
                return;
            var dataSource = datePeriods.DataSource as IEnumerable<ICustomUIFilterValue>;
            if (dataSource == null)
                return;
            datePeriods.BeginUpdate();
            var children = dataSource.Select(x => x.FilterType).ToArray();
            var values = (CustomUIFilterType[])value.Value;
            for (int i = 0; i < children.Length; i++)
            {
                var checkState = (Array.IndexOf(values, children[i]) != -1) ? CheckState.Checked : CheckState.Unchecked;
                datePeriods.CheckedIndices.SetItemCheckState(i, checkState);
            }
            datePeriods.EndUpdate();
        }
        private static string TextNullValuePrompt => FilterUIElementLocalizer.GetString(FilterUIElementLocalizerStringId.Filtering_NullValuePrompt_AValidText);
        /// <summary>
        /// InvisibleDateEdit instances are left to the date setup. The initial value is assigned
        /// before the handler is attached, so it does not call SetResult.
        /// </summary>
        private void SetupTextEditor(ICustomUIFilterDialogViewModel viewModel, ButtonEdit value)
        {
            if (value is InvisibleDateEdit)
                return;
            value.Properties.NullValuePrompt = TextNullValuePrompt;
            value.EditValue = viewModel != null && viewModel.Parameter != null ? viewModel.Parameter.Value : null;
            if (viewModel != null)
                value.EditValueChanged += (s, e) => viewModel.SetResult(value.EditValue);
        }
        /// <summary>
        /// Unary filters keep their prompt; textual operators get the text prompt and all others
        /// the "select a value" prompt.
        /// </summary>
        private static void EnsureTextualNullValuePrompt(CustomUIFilterType filterType, LookUpEdit lookup)
        {
            if (!IsUnaryFilter(filterType))
                lookup.Properties.NullValuePrompt = IsTextualFilter(filterType) ? TextNullValuePrompt : LookupNullValuePrompt;
        }
        /// <summary>
        /// Items are the Value of each child, cast to IUserDefinedFilterItem. The empty ValueMember
        /// makes each item its own value. Long names are trimmed at word boundaries and shown in
        /// full in a tooltip. Syncing happens before ItemCheck is hooked.
        /// </summary>
        private void SetupUserDefinedFilters(ICustomUIFilterDialogViewModel viewModel, CheckedListBoxControl userDefinedFilters)
        {
            userDefinedFilters.BeginUpdate();
            userDefinedFilters.DataSource = viewModel != null && viewModel.Parameter != null ? new List<IUserDefinedFilterItem>(GetFilterItems(viewModel.Parameter)) : null;
            userDefinedFilters.ValueMember = string.Empty;
            userDefinedFilters.DisplayMember = "Name";
            userDefinedFilters.Appearance.TextOptions.Trimming = Trimming.EllipsisWord;
            userDefinedFilters.Appearance.Options.UseTextOptions = true;
            userDefinedFilters.ShowToolTipForTrimmedText = DefaultBoolean.True;
            userDefinedFilters.Tag = viewModel;
            userDefinedFilters.EndUpdate();
            if (viewModel != null)
            {
                SyncUserDefinedFilters(viewModel.Parameter, userDefinedFilters);
                userDefinedFilters.ItemCheck += (s, e) =>
                {
                    var userDefinedFiltersValues = GetFilterItems(userDefinedFilters);
                    viewModel.SetResult(userDefinedFiltersValues, viewModel.Parameter.Children);
                };
            }
        }
        /// <summary>
        /// Row i is checked when the i-th child item appears in the value's array, using
        /// Array.IndexOf and therefore Equals. This relies on the list having been built from the
        /// same Children in the same order.
        /// </summary>
        private void SyncUserDefinedFilters(ICustomUIFilterValue value, CheckedListBoxControl userDefinedFilters)
        {
            if (value == null || value.Value == null)
            {
                userDefinedFilters.BeginUpdate();
                userDefinedFilters.CheckedIndices.Clear();
                userDefinedFilters.EndUpdate();
                return;
            }
            if (value.Children == null)
                return;
            userDefinedFilters.BeginUpdate();
            var filterItems = GetFilterItems(value);
            var valuesFromFilter = (IUserDefinedFilterItem[])value.Value;
            for (int i = 0; i < filterItems.Length; i++)
            {
                var checkState = (Array.IndexOf(valuesFromFilter, filterItems[i]) != -1) ? CheckState.Checked : CheckState.Unchecked;
                userDefinedFilters.CheckedIndices.SetItemCheckState(i, checkState);
            }
            userDefinedFilters.EndUpdate();
        }
        /// <summary>
        /// Shared empty result returned when a value has no children.
        /// </summary>
        private static readonly IUserDefinedFilterItem[] EmptyResult = new IUserDefinedFilterItem[0];
        private static IUserDefinedFilterItem[] GetFilterItems(ICustomUIFilterValue value)
        {
            if (value == null || !value.HasChildren)
                return EmptyResult;
            return value.Children.Select(x => x.Value as IUserDefinedFilterItem).ToArray();
        }
        /// <summary>
        /// The checked items become a typed array for SetResult.
        /// </summary>
        private static IUserDefinedFilterItem[] GetFilterItems(CheckedListBoxControl userDefinedFilters)
        {
            return (IUserDefinedFilterItem[])userDefinedFilters.CheckedItems.ToArray(typeof(IUserDefinedFilterItem));
        }

        private static string LookupNullValuePrompt => FilterUIElementLocalizer.GetString(FilterUIElementLocalizerStringId.Filtering_NullValuePrompt_SelectAValue);
        /// <summary>
        /// The initial value is assigned before the handler is attached. The handler converts by
        /// the metric type at the time of the event; if conversion fails, no result is set and the
        /// view model keeps the previous one.
        /// </summary>
        private void SetupLookupEditor(ICustomUIFilterDialogViewModel viewModel, LookUpEdit lookup)
        {
            SetupLookupEditorDataSource(viewModel, lookup);
            lookup.Properties.NullValuePrompt = LookupNullValuePrompt;
            if (viewModel != null && viewModel.FilterType != CustomUIFilterType.Custom)
            {
                lookup.EditValue = viewModel.Parameter != null ? viewModel.Parameter.Value : null;
                lookup.EditValueChanged += (s, e) =>
                {
                    Type valueType = CustomUIFilters.Metric.Type;
                    if (IsIntegerValueType(valueType))
                    {
                        object value;
                        if (TryGetIntegerEditValue(lookup, valueType, out value))
                            viewModel.SetResult(value);
                    }
                    else
                    if (IsFloatOrDoubleValueType(valueType))
                    {
                        object value;
                        if (TryGetFloatOrDoubleEditValue(lookup, valueType, out value))
                            viewModel.SetResult(value);
                    }
                    else
                        TrySetEditValueAsResult(viewModel, lookup, valueType);
                };
            }
        }
        /// <summary>
        /// Text filters that are not Custom get autocomplete search; Double and Date filters get
        /// masks and formats from the metric's annotation attributes. The view model is stored in
        /// the lookup's Tag. The lookup's name is recorded, so a later "#MemberBindings"
        /// notification reloads its data.
        /// </summary>
        private void SetupLookupEditorDataSource(ICustomUIFilterDialogViewModel viewModel, LookUpEdit lookup)
        {
            IEndUserFilteringMetric metric = CustomUIFilters.Metric;
            lookup.Properties.BeginUpdate();
            string displayMember, valueMember;
            lookup.Properties.DataSource = QueryDataSource(viewModel, lookup, CustomUIFilters.Metric, out displayMember, out valueMember);
            lookup.Properties.DisplayMember = displayMember;
            lookup.Properties.ValueMember = valueMember;
            CustomUIFiltersType filtersType = CustomUIFilters.GetID();
            if (filtersType == CustomUIFiltersType.Text && viewModel != null && viewModel.FilterType != CustomUIFilterType.Custom)
                lookup.Properties.SearchMode = SearchMode.AutoComplete;
            if (filtersType == CustomUIFiltersType.Double || filtersType == CustomUIFiltersType.Date)
                metric.WithAttributes(annotationAttributes =>
                    SetupRepositoryItemLookupProperties(lookup.Properties, annotationAttributes, viewModel));
            lookup.Properties.Tag = viewModel;
            lookup.Properties.EndUpdate();
            updateMemberBindingsActions.Add(lookup.Name);
        }
        /// <summary>
        /// Only the data source and members are refreshed; masks, prompts and handlers from setup
        /// stay as they were.
        /// </summary>
        private void UpdateLookupEditorDataSource(ICustomUIFilterDialogViewModel viewModel, LookUpEdit lookup)
        {
            lookup.Properties.BeginUpdate();
            string displayMember, valueMember;
            lookup.Properties.DataSource = QueryDataSource(viewModel, lookup, CustomUIFilters.Metric, out displayMember, out valueMember);
            lookup.Properties.DisplayMember = displayMember;
            lookup.Properties.ValueMember = valueMember;
            lookup.Properties.EndUpdate();
        }
        /// <summary>
        /// Sources are tried in order: unique values, optionally replaced by a Key/Value display
        /// lookup; then lookup attributes with their own members; then choice attributes
        /// (true/false/null, or enum values, with enum winning if both apply). If
        /// TryGetDisplayLookup fails, the source is whatever it wrote to its out argument, and the
        /// members stay empty. With no match, null is returned.
        /// </summary>
        private static object QueryDataSource(ICustomUIFilterDialogViewModel viewModel, LookUpEdit lookup, IEndUserFilteringMetric metric, out string displayMember, out string valueMember)
        {
            object dataSource = null;
            displayMember = string.Empty;
            valueMember = string.Empty;
            var uniqueValuesAttributes = metric.Attributes as IUniqueValuesMetricAttributes;
            if (uniqueValuesAttributes != null && uniqueValuesAttributes.HasUniqueValues)
            {
                dataSource = uniqueValuesAttributes.UniqueValues;
                var displayAttributes = metric.Attributes as IDisplayMetricAttributes;
                if (displayAttributes != null)
                {
                    // Only the NullableDateEquals filter asks the display lookup to include an
                    // empty entry.
                    bool showEmpty = viewModel != null && viewModel.FilterType == CustomUIFilterType.NullableDateEquals;
                    if (displayAttributes.TryGetDisplayLookup(metric, uniqueValuesAttributes.UniqueValues, showEmpty, out dataSource))
                    {
                        displayMember = "Value";
                        valueMember = "Key";
                    }
                    lookup.Properties.DataItemsLookup = displayAttributes.DataItemsLookup;
                }
            }
            else
            {
                var lookupAttributes = metric.Attributes as ILookupMetricAttributes;
                if (lookupAttributes != null)
                {
                    dataSource = lookupAttributes.DataSource;
                    displayMember = lookupAttributes.DisplayMember;
                    valueMember = lookupAttributes.ValueMember;
                }
                else
                {
                    if (metric.Attributes is IBooleanChoiceMetricAttributes)
                        dataSource = new object[] { true, false, null };
                    var enumAttr = metric.Attributes as IEnumChoiceMetricAttributes;
                    if (enumAttr != null)
                    {
                        dataSource = Enum.GetValues(enumAttr.EnumType);
                        lookup.Properties.EnumType = enumAttr.EnumType;
                    }
                }
            }
            return dataSource;
        }
        /// <summary>
        /// Masks are added only when CanUseMask allows them: by numeric, DateTime, DateOnly or
        /// TimeOnly type, then by data-type annotations, then by the display text service, after
        /// which typing is enabled. The display format, null-value settings, column type and
        /// attributes are applied in every case. The Lazy wrapper queries HasCustomDisplayFormat at
        /// most once, and only when needed.
        /// </summary>
        private void SetupRepositoryItemLookupProperties(RepositoryItemLookUpEdit lookupProperties, AnnotationAttributes annotationAttributes, ICustomUIFilterDialogViewModel viewModel)
        {
            Type valueType = CustomUIFilters.Metric.Type;
            var hasCustomDisplayFormat = new Lazy<bool>(() => HasCustomDisplayFormat(viewModel));
            if (CanUseMask(annotationAttributes, valueType, CustomUIFilters.Metric, hasCustomDisplayFormat))
            {
                Type underlyingType;
                if (DefaultEditorsRepository.IsNumeric(valueType, out underlyingType))
                    DefaultEditorsRepository.InitializeDefaultEditMaskForNumericType(lookupProperties, underlyingType);
                if (DefaultEditorsRepository.IsDateTime(valueType))
                    DefaultEditorsRepository.InitializeDefaultEditMaskForDateType(lookupProperties);
                if (DefaultEditorsRepository.IsDateOnly(valueType))
                    DefaultEditorsRepository.InitializeDefaultEditMaskForDateOnlyType(lookupProperties);
                if (DefaultEditorsRepository.IsTimeOnly(valueType))
                    DefaultEditorsRepository.InitializeDefaultEditMaskForTimeOnlyType(lookupProperties);
                DefaultEditorsRepository.InitializeDefaultEditMaskByDataType(annotationAttributes, lookupProperties);
                lookupProperties.InitializeEditMaskFromDisplayTextService(viewModel);
                lookupProperties.TextEditStyle = TextEditStyles.Standard;
            }
            DefaultEditorsRepository.InitializeDisplayFormatFromDataFormatString(lookupProperties, valueType, annotationAttributes);
            DefaultEditorsRepository.InitializeNullValueRelatedProperties(lookupProperties, annotationAttributes);
            lookupProperties.ColumnType = GetLookupColumnType(valueType, CustomUIFilters.Metric, hasCustomDisplayFormat);
            lookupProperties.ColumnAttributes = annotationAttributes;
        }

        /// <summary>
        /// Custom values leave this lookup to the custom editors. A value that IsKnownValue accepts
        /// clears the lookup instead of being shown, and a null value also clears it.
        /// </summary>
        private void SyncLookupValue(ICustomUIFilterValue value, LookUpEdit lookup)
        {
            if (value != null && value.FilterType != CustomUIFilterType.Custom)
            {
                if (value != null && !value.IsKnownValue())
                    lookup.SyncEditValue(value.Value);
                else
                    lookup.SyncEditValue(null);
            }
            else
            if (value == null)
                lookup.SyncEditValue(null);
        }

        /// <summary>
        /// Non-numeric types keep their type. A numeric column gets no column type when the metric
        /// is an explicit lookup, meaning it has a non-implicit attribute or a custom display
        /// format.
        /// </summary>
        private static Type GetLookupColumnType(Type valueType, IEndUserFilteringMetric metric, Lazy<bool> hasCustomDisplayFormat)
        {
            if (!DefaultEditorsRepository.IsNumeric(valueType))
                return valueType;
            if (metric.IsExplicitLookup(a => !a.IsImplicit || hasCustomDisplayFormat.Value))
                return null;
            return valueType;
        }
        /// <summary>
        /// Masks are allowed when the annotations permit them, the type is not TimeSpan, and the
        /// metric is not an explicit lookup.
        /// </summary>
        private static bool CanUseMask(AnnotationAttributes annotationAttributes, Type valueType, IEndUserFilteringMetric metric, Lazy<bool> hasCustomDisplayFormat)
        {
            if (!DefaultEditorsRepository.CanUseMaskForType(annotationAttributes))
                return false;
            return !DefaultEditorsRepository.IsTimeSpan(valueType) &&
                !metric.IsExplicitLookup(a => !a.IsImplicit || hasCustomDisplayFormat.Value);
        }

        /// <summary>
        /// Reports a custom display format only when the provider supplies an IDisplayTextService
        /// set to DisplayFormat.Custom.
        /// </summary>
        private static bool HasCustomDisplayFormat(IServiceProvider serviceProvider)
        {
            var displayTextService = serviceProvider?.GetService(typeof(IDisplayTextService)) as IDisplayTextService;
            return displayTextService != null && displayTextService.DisplayFormat == DisplayFormat.Custom;
        }

        /// <summary>
        /// Identity getter: it returns the raw edit value, so conversion happens only in the mask
        /// fallback of TryGetEditValueFromEditMask.
        /// </summary>
        private static readonly Func<Type, object, object> GetEditValue = (valueType, editValue) => editValue;
        /// <summary>
        /// The default five-slot custom value: both children and values empty, combined with And.
        /// </summary>
        private static readonly object[] EmptyValues = new object[] {
            null, null, GroupOperatorType.And, null, null
        };
    }
}
