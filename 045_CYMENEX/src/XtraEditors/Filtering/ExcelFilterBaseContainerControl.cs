/*
 * Hosts a two-page tab pane for filtering one column: a values page holding a
 * FilterUIEditorContainerEdit and a custom filters page holding a CustomUIFiltersContainerEdit,
 * both filled by the provider field. CreateFilteringUI disposes the previous editors, picks the
 * starting tab from ApplyColumnFilter and builds new editors for the given column, all inside one
 * BeginUpdate/EndUpdate pair. Activate must come after that call: it focuses the control on the
 * selected page and subscribes VisibleChanged handlers that reselect that control whenever an
 * editor is shown again. The handlers are removed when editors are rebuilt or the handle is
 * destroyed, and ResetFilters resets only the selected page.
 */
#pragma warning disable 1591

namespace CYMENEX.XtraEditors.Filtering {

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using CYMENEX.LookAndFeel;
    using CYMENEX.Utils.Animation;
    using CYMENEX.Utils.DPI;
    using CYMENEX.Utils.Filtering.Internal;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Filtering.Internal;

    [ToolboxItem(false)]
    public abstract class ExcelFilterBaseContainerControl : XtraUserControl {

        /// <summary>
        /// Set by subclasses; it must be non-null before CreateFilteringUI, because every
        /// initialize, allow and reset call is made on it without a null check.
        /// </summary>
        protected SpecificExcelFilteringUIViewModelProvider provider;
        /// <summary>
        /// Null until the first CreateFilteringUI, then replaced on each rebuild; Activate uses
        /// this and filterEditForColumn without null checks.
        /// </summary>
        CustomUIFiltersContainerEdit customFiltersForColumn;
        FilterUIEditorContainerEdit filterEditForColumn;
        /// <summary>
        /// The result only picks the starting tab. Only a true return with a false valuesFilter
        /// opens the custom filters page.
        /// </summary>
        protected abstract bool ApplyColumnFilter(out bool valuesFilter);

        #region ctors

        public ExcelFilterBaseContainerControl() : this(null) { }
        /// <summary>
        /// A null owner keeps the control's own look and feel; the Dpi switch must follow
        /// InitializeComponent, which sets AutoScaleMode to Font and would overwrite it.
        /// </summary>
        protected ExcelFilterBaseContainerControl(UserLookAndFeel ownerLookAndFeel) {
            if(ownerLookAndFeel != null)
                LookAndFeel.Assign(ownerLookAndFeel);
            InitializeComponent();
            if(DpiAwarenessHelper.Default.IsPerMonitor())
                AutoScaleMode = AutoScaleMode.Dpi;
        }
        #endregion

        protected override void OnHandleDestroyed(EventArgs e) {
            // Unhooks the editor handlers before the base handle teardown, then clears the tab
            // pane's cached layout arguments for both pages.
            ReleaseActivationTriggers();
            base.OnHandleDestroyed(e);
            if(filtersTabPane != null)
                filtersTabPane.ClearCachedLayoutEventArgs(pageValues, pageFilters);
        }

        void ReleaseActivationTriggers() {
            if(filterEditForColumn != null)
                filterEditForColumn.VisibleChanged -= FilterEditForColumn_VisibleChanged;
            if(customFiltersForColumn != null)
                customFiltersForColumn.VisibleChanged -= CustomFiltersForColumn_VisibleChanged;
        }

        #region CreateUI

        protected void CreateFilteringUI(SpecificExcelFilteringUIViewModelProvider.IFilterColumnInfo filterColumn) {
            // Old editors are disposed and the tab is chosen before the new editors exist, so the
            // choice rests only on ApplyColumnFilter.
            filtersTabPane.BeginUpdate();
            DestroyExcelFilterEditors();
            SetSelectedTabPage();
            CreateExcelFilterEditors(filterColumn);
            filtersTabPane.EndUpdate();
        }

        /// <summary>
        /// The fields still reference the disposed editors until CreateExcelFilterEditors
        /// overwrites them.
        /// </summary>
        void DestroyExcelFilterEditors() {
            if(filterEditForColumn != null) {
                filterEditForColumn.VisibleChanged -= FilterEditForColumn_VisibleChanged;
                filterEditForColumn.Dispose();
            }
            if(customFiltersForColumn != null) {
                customFiltersForColumn.VisibleChanged -= CustomFiltersForColumn_VisibleChanged;
                customFiltersForColumn.Dispose();
            }
        }

        /// <summary>
        /// When the condition fails the current selection is kept, which starts as pageValues.
        /// Example: (true, valuesFilter false) selects pageFilters; (true, true) or false keeps the
        /// current page.
        /// </summary>
        void SetSelectedTabPage() {
            bool valuesFilter;
            if(ApplyColumnFilter(out valuesFilter) && !valuesFilter)
                filtersTabPane.SelectedTabPage = pageFilters;
        }

        void CreateExcelFilterEditors(SpecificExcelFilteringUIViewModelProvider.IFilterColumnInfo filterColumn) {
            // Both helpers also assign their field themselves, so GetPageValuesText, run inside
            // CreateFilterEditForColumn, already sees the new editor.
            this.customFiltersForColumn = CreateCustomFiltersForColumn(filterColumn);
            this.filterEditForColumn = CreateFilterEditForColumn(filterColumn);
        }

        #region CustomUIFiltersContainerEdit

        /// <summary>
        /// Override to supply a derived editor; the base class configures and places whatever
        /// instance is returned.
        /// </summary>
        protected virtual CustomUIFiltersContainerEdit CreateCustomUIFiltersContainerEdit() {
            return new CustomUIFiltersContainerEdit();
        }
        CustomUIFiltersContainerEdit CreateCustomFiltersForColumn(SpecificExcelFilteringUIViewModelProvider.IFilterColumnInfo filterColumn) {
            customFiltersForColumn = CreateCustomUIFiltersContainerEdit();
            customFiltersForColumn.Properties.AutoHeight = false;
            customFiltersForColumn.Dock = DockStyle.Fill;
            var customFilters = InitializeCustomUIFiltersValue(filterColumn, customFiltersForColumn.Properties);
            // The page shows only when the provider returns a filters value and allows filters for
            // the field name; otherwise the editor is still created and stored but never parented.
            bool allowTabpage = customFilters != null && AllowFilters(filterColumn);
            pageFilters.PageVisible = allowTabpage;
            if(allowTabpage) {
                customFiltersForColumn.EditValue = customFilters;
                // The cast throws InvalidCastException if the filters object does not implement
                // ILocalizableUIElement<CustomUIFiltersType>.
                pageFilters.Text = ((ILocalizableUIElement<CustomUIFiltersType>)customFilters).Name;
                customFiltersForColumn.Parent = pageFilters;
            }
            return customFiltersForColumn;
        }
        ICustomUIFilters InitializeCustomUIFiltersValue(SpecificExcelFilteringUIViewModelProvider.IFilterColumnInfo filterColumn, ICustomUIFiltersProperties properties) {
            return provider.InitializeCustomUIFiltersValue(filterColumn, properties);
        }
        bool AllowFilters(SpecificExcelFilteringUIViewModelProvider.IFilterColumnInfo filterColumn) {
            return provider.AllowFilters(filterColumn.FieldName);
        }
        #endregion
        #region FilterEditForColumn

        protected virtual FilterUIEditorContainerEdit CreateFilterUIEditorContainerEdit() {
            return new FilterUIEditorContainerEdit();
        }
        FilterUIEditorContainerEdit CreateFilterEditForColumn(SpecificExcelFilteringUIViewModelProvider.IFilterColumnInfo filterColumn) {
            filterEditForColumn = CreateFilterUIEditorContainerEdit();
            filterEditForColumn.Properties.AutoHeight = false;
            // EditValue must be set before the caption is read, since GetPageValuesText picks its
            // string from the value's type.
            filterEditForColumn.EditValue = InitializeUIEditorValue(filterColumn, filterEditForColumn.Properties);
            pageValues.Text = GetPageValuesText();
            filterEditForColumn.Dock = DockStyle.Fill;
            filterEditForColumn.Parent = pageValues;
            return filterEditForColumn;
        }
        IValueViewModel InitializeUIEditorValue(SpecificExcelFilteringUIViewModelProvider.IFilterColumnInfo filterColumn, IFilterUIEditorProperties properties) {
            return provider.InitializeUIEditorValue(filterColumn, properties);
        }
        /// <summary>
        /// Example: an IGroupValueViewModel value gives the unique-values string; any other value,
        /// including null, gives the plain values string.
        /// </summary>
        protected virtual string GetPageValuesText() {
            FilterUIElementLocalizerStringId strId = FilterUIElementLocalizerStringId.SpecificExcelFilteringUI_PageValues;
            if(filterEditForColumn.EditValue is IGroupValueViewModel)
                strId = FilterUIElementLocalizerStringId.SpecificExcelFilteringUI_PageUniqueValues;
            return FilterUIElementLocalizer.Active.GetLocalizedString(strId);
        }
        #endregion
        #endregion

        /// <summary>
        /// Resets only the selected page's value through the provider; if neither page is selected
        /// nothing happens.
        /// </summary>
        protected internal void ResetFilters(SpecificExcelFilteringUIViewModelProvider.IFilterColumnInfo filterColumn) {
            if(filtersTabPane.SelectedTabPage == pageFilters) {
                ResetCustomUIFiltersValue(filterColumn);
                return;
            }
            if(filtersTabPane.SelectedTabPage == pageValues) {
                ResetUIEditorValue(filterColumn);
                return;
            }
        }

        void ResetCustomUIFiltersValue(SpecificExcelFilteringUIViewModelProvider.IFilterColumnInfo filterColumn) {
            provider.ResetCustomUIFiltersValue(filterColumn);
        }
        void ResetUIEditorValue(SpecificExcelFilteringUIViewModelProvider.IFilterColumnInfo filterColumn) {
            provider.ResetUIEditorValue(filterColumn);
        }

        /// <summary>
        /// A null popupForm skips focusing but the handlers are still attached; each call adds
        /// another subscription.
        /// </summary>
        internal void Activate(ExcelFilterPopupContainerForm popupForm) {
            if(popupForm != null)
                popupForm.FocusFormControl(ActiveFilterControl);
            filterEditForColumn.VisibleChanged += FilterEditForColumn_VisibleChanged;
            customFiltersForColumn.VisibleChanged += CustomFiltersForColumn_VisibleChanged;
        }

        /// <summary>
        /// Values page yields the editor's active control; the filters page prefers the date
        /// periods list and falls back to the editor's inner control; otherwise null.
        /// </summary>
        Control ActiveFilterControl {
            get {
                if(filtersTabPane.SelectedTabPage == pageValues)
                    return filterEditForColumn.ActiveControl;
                if (object.ReferenceEquals(filtersTabPane.SelectedTabPage, pageFilters))
                    return GetDatePeriodsControl() ?? customFiltersForColumn.InnerControl;
                return null;
            }
        }
        void FilterEditForColumn_VisibleChanged(object sender, EventArgs e) {
            SelectControlOnValuesPage();
        }
        void CustomFiltersForColumn_VisibleChanged(object sender, EventArgs e) {
            SelectControlOnFiltersPage();
        }
        void SelectControlOnValuesPage() {
            if(filterEditForColumn.ActiveControl != null)
                filterEditForColumn.ActiveControl.Select();
        }
        /// <summary>
        /// Without a date periods list, focuses the editor, then moves focus forward to the next
        /// tab-stop control, searching nested children and wrapping around.
        /// </summary>
        void SelectControlOnFiltersPage() {
            Control datePeriodsControl = GetDatePeriodsControl();
            if(datePeriodsControl != null)
                datePeriodsControl.Select();
            else {
                customFiltersForColumn.Select();
                SelectNextControl(customFiltersForColumn, true, true, true, true);
            }
        }
        /// <summary>
        /// Searches the inner control's tree recursively by name and keeps the first match that is
        /// a CheckedListBoxControl; null when no inner control exists or nothing matches.
        /// </summary>
        Control GetDatePeriodsControl() {
            Control innerControl = customFiltersForColumn.InnerControl;
            if(innerControl == null)
                return null;
            return innerControl.Controls.Find("Part_DatePeriods", true).FirstOrDefault(c => c is CheckedListBoxControl);
        }

        /// <summary>
        /// Re-exposes the base ScaleHelper so derived and same-assembly code can reach it.
        /// </summary>
        internal protected ScaleHelper ScaleHelper { get { return base.ScaleHelper; } }

        #region Native

        #region Disposing

        /// <summary>
        /// With disposing true the components container is released if present, then the base class
        /// disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing)
                if(components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        #endregion
        #region InitializeComponent

        /// <summary>
        /// The "Values" and "Custom Filters" captions set here hold only until
        /// CreateFilterEditForColumn and CreateCustomFiltersForColumn overwrite them; pageValues is
        /// the initial selection and page changes use a push-fade transition.
        /// </summary>
        void InitializeComponent() {
            this.filtersTabPane = new ExcelFilterTabControl();
            this.pageValues = new ExcelFilterTabPage();
            this.pageFilters = new ExcelFilterTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.filtersTabPane)).BeginInit();
            this.filtersTabPane.SuspendLayout();
            this.SuspendLayout();
            // 
            // filtersTabPane
            // 
            this.filtersTabPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filtersTabPane.Location = new System.Drawing.Point(0, 0);
            this.filtersTabPane.MinimumSize = new System.Drawing.Size(200, 230);
            this.filtersTabPane.Name = "filtersTabPane";
            this.filtersTabPane.Margin = new Padding(0);
            this.filtersTabPane.Padding = new Padding(0);
            this.filtersTabPane.SelectedTabPage = pageValues;
            this.filtersTabPane.Size = new System.Drawing.Size(240, 230);
            this.filtersTabPane.TabIndex = 0;
            this.filtersTabPane.TabPages.AddRange(new CYMENEX.XtraTab.XtraTabPage[] {
            this.pageValues,
            this.pageFilters});
            this.filtersTabPane.Transition.AllowTransition = CYMENEX.Utils.DefaultBoolean.True;
            this.filtersTabPane.Transition.TransitionType = new CYMENEX.Utils.Animation.PushFadeTransition() {
                Parameters = { FrameCount = 300, FrameInterval = 10000 },
            };
            // 
            // pageValues
            // 
            this.pageValues.Name = "pageValues";
            this.pageValues.Margin = new Padding(0);
            this.pageValues.Padding = new Padding(0);
            this.pageValues.Size = new System.Drawing.Size(236, 227);
            this.pageValues.Text = "Values";
            // 
            // pageFilters
            // 
            this.pageFilters.Margin = new Padding(0);
            this.pageFilters.Padding = new Padding(0);
            this.pageFilters.Name = "pageFilters";
            this.pageFilters.Size = new System.Drawing.Size(236, 227);
            this.pageFilters.Text = "Custom Filters";
            // 
            // ExcelFilterContainerControl
            // 
            this.AutoSize = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.filtersTabPane);
            this.Margin = new Padding(0);
            this.Padding = new Padding(0);
            this.MinimumSize = new System.Drawing.Size(240, 230);
            this.Name = "ExcelFilterContainerControl";
            this.Size = new System.Drawing.Size(240, 230);
            ((System.ComponentModel.ISupportInitialize)(this.filtersTabPane)).EndInit();
            this.filtersTabPane.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// The tab control and both pages are created once here and kept across rebuilds; only the
        /// editors inside them are replaced.
        /// </summary>
        ExcelFilterTabControl filtersTabPane;
        ExcelFilterTabPage pageValues;
        ExcelFilterTabPage pageFilters;
        System.ComponentModel.IContainer components;

        #endregion
        #endregion
    }
}

#pragma warning restore 1591
