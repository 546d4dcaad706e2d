/*
 * A dialog that edits a pivot table label filter held in a view model. The constructor binds the
 * editors to view model properties, listens for PropertyChanged, saves the designer layout, then
 * hides whichever value editors the current operator does not use. A change to FilterTypeValue
 * repeats that hiding step. OK applies the view model only when it validates.
 */
namespace CYMENEX.SyvoRia.Forms {
    public partial class PivotTableLabelFilterForm : CYMENEX.XtraEditors.XtraForm {
        readonly PivotTableLabelFiltersViewModel viewModel;
        readonly string registry = "reg";

        /// <summary>
        /// Builds the controls only; no view model, bindings or event handler are set.
        /// </summary>
        PivotTableLabelFilterForm() {
            InitializeComponent();
        }
        public PivotTableLabelFilterForm(PivotTableLabelFiltersViewModel viewModel) {
            CYMENEX.Utils.Guard.ArgumentNotNull(viewModel, "viewModel");

            this.viewModel = viewModel;
            InitializeComponent();
            SetBindingsForm();
            SubscribeEvents();
            // Must run after InitializeComponent and before any item is hidden, because each
            // visibility pass restores this snapshot.
            pivotTableLabelFilterFormLayoutControl.SaveLayoutToRegistry(registry);

            ChangeVisibilityFilterItems();
        }

        void SubscribeEvents() {
            viewModel.PropertyChanged += OnPropertyChanged;
        }

        void SetBindingsForm() {
            Text += $" ({viewModel.FieldName})";
            edtFilterOperator.Properties.DataSource = viewModel.FilterTypesDataSource;
            edtFilterOperator.DataBindings.Add("EditValue", viewModel, "FilterTypeValue", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            edtFilterValue.DataBindings.Add("Visible", viewModel, "IsOneValueFilter", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            // edtFilterValue and edtFilterValue1 both bind to FirstStringValue, so the first value
            // carries over when switching between one-value and two-value operators.
            edtFilterValue.DataBindings.Add("EditValue", viewModel, "FirstStringValue", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            edtFilterValue1.DataBindings.Add("Visible", viewModel, "IsTwoValueFilter", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            edtFilterValue1.DataBindings.Add("EditValue", viewModel, "FirstStringValue", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            edtFilterValue2.DataBindings.Add("Visible", viewModel, "IsTwoValueFilter", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            edtFilterValue2.DataBindings.Add("EditValue", viewModel, "SecondStringValue", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            lblAnd.DataBindings.Add("Visible", viewModel, "IsTwoValueFilter", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Restoring the saved layout first brings back items hidden by an earlier operator, so
        /// each call starts from every item shown. If neither flag is true, nothing is hidden.
        /// </summary>
        void ChangeVisibilityFilterItems() {
            pivotTableLabelFilterFormLayoutControl.BeginUpdate();
            pivotTableLabelFilterFormLayoutControl.RestoreLayoutFromRegistry(registry);

            if(viewModel.IsOneValueFilter) {
                edtFilterValue1LayoutControlItem.HideToCustomization();
                lblAndLayoutControlItem.HideToCustomization();
                edtFilterValue2LayoutControlItem.HideToCustomization();
            }
            if(viewModel.IsTwoValueFilter) {
                edtFilterValueLayoutControlItem.HideToCustomization();
            }

            pivotTableLabelFilterFormLayoutControl.EndUpdate();
        }

        void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if(e.PropertyName == "FilterTypeValue") {
                ChangeVisibilityFilterItems();
            }
        }

        void btnOk_Click(object sender, System.EventArgs e) {
            // When validation fails, DialogResult is left unset and the dialog stays open.
            if(viewModel.Validate()) {
                viewModel.ApplyChanges();
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }
    }
}
