/*
 * Hosts a modal dialog that creates, edits and deletes calculated fields or calculated items of a
 * pivot table, driven by one of two view models. The public constructor picks a mode by the view
 * model's runtime type, then wires bindings and handlers for that mode only. Both modes share the
 * formula editor, the field list and the Add/Modify/Delete buttons, whose state comes from
 * view-model flags through data binding. Add, Modify and Delete each run a pivot command and, on
 * success, rebuild the name combo and the lists. A pivot transaction opens at the end of
 * construction and ends in FormClosing, so it covers the whole time the dialog is open.
 */
namespace CYMENEX.SyvoRia.Forms {
    #region using

    using System;
    using System.Windows.Forms;
    using CYMENEX.SyvoRia.Model;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.Utils;
    using System.ComponentModel;

    #endregion /using

    public class PivotTableCalculatedFieldAndItemForm : XtraForm {
        /// <summary>
        /// Exactly one of these two fields is set by the public constructor. GetViewModel returns
        /// whichever one it is, and the mode-specific handlers use their own field directly.
        /// </summary>
        readonly PivotTableCalculatedFieldViewModel viewModelField;
        readonly PivotTableCalculatedItemViewModel viewModelItem;
        IContainer components;


        /// <summary>
        /// Builds the controls only. No view model, binding or mode handler is attached; only the
        /// Close and OK clicks wired inside InitializeComponent are live.
        /// </summary>
        PivotTableCalculatedFieldAndItemForm() {
            this.InitializeComponent();
        }
        /// <summary>
        /// The mode is chosen by casting. A calculated-field view model takes the field path; any
        /// other view model goes to the else branch, which treats it as the item view model.
        /// Bindings are added before any handler is subscribed, and the transaction begins last.
        /// </summary>
        public PivotTableCalculatedFieldAndItemForm(PivotTableCalculatedFieldItemViewModel viewModel) {
            Guard.ArgumentNotNull(viewModel, "viewModel");
            this.InitializeComponent();

            this.viewModelField = viewModel as PivotTableCalculatedFieldViewModel;
            if (this.viewModelField != null) {
                this.SetBindingsCalculatedField();
                this.SubscribeEventsCalculatedField();
                // Calculated fields have no items, so the item label, item list and Insert Item
                // cells are collapsed in the layout.
                this.SetVisiblityCalcFieldLayoutControlItems();
            }
            else {
                this.viewModelItem = viewModel as PivotTableCalculatedItemViewModel;
                // Preselects the first item before binding so the item list opens with a
                // selection. Items must hold at least one entry or this indexing throws.
                this.viewModelItem.ItemName = this.viewModelItem.Items[0];
                this.SetBindingsCalculatedItem();
                this.SubscribeEventsCalculatedItem();
            }
            // Paired with EndTransaction in OnFormClosing, which both subscribe methods attach.
            // Every close path therefore ends the transaction begun here.
            viewModel.PivotTable.BeginTransaction(viewModel.ErrorHandler);
        }

        PivotTableCalculatedFieldItemViewModel GetViewModel() {
            if (this.viewModelField != null)
                return this.viewModelField;
            return this.viewModelItem;
        }

        /// <summary>
        /// Runs for every close: OK after a successful apply, the Close button, and the window's
        /// own close command.
        /// </summary>
        void OnFormClosing(object sender, FormClosingEventArgs e) {
            this.GetViewModel().PivotTable.EndTransaction();
        }

        void OnInsertFieldClick(object sender, EventArgs e) {
            this.SetFormulaField();
            this.SetFocusOnEdtFormula();
        }

        void OnLbFieldsDoubleClick(object sender, MouseEventArgs e) {
            this.SetFormulaField();
            this.SetFocusOnEdtFormula();
        }

        /// <summary>
        /// The DataSource is assigned before SelectedValue is bound, so the bound FieldName can be
        /// matched against the list's entries. In item mode, a change to FieldName raises
        /// PropertyChanged and OnPropertyChanged rebuilds the item list.
        /// </summary>
        void SetFieldBindings() {
            this.lbFields.DataSource = this.GetViewModel().FieldNameValues;
            this.lbFields.DataBindings.Add("SelectedValue", this.GetViewModel(), "FieldName", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Shared by both modes. The form title, the formula text and the button states all follow
        /// view-model properties, and OnPropertyChanged pushes control edits back at once.
        /// </summary>
        void SetBindings() {
            this.DataBindings.Add("Text", this.GetViewModel(), "FormTitle", false, DataSourceUpdateMode.OnPropertyChanged);
            this.edtFormula.DataBindings.Add("Text", this.GetViewModel(), "Formula", false, DataSourceUpdateMode.OnPropertyChanged);

            this.SetFieldBindings();

            this.btnAdd.DataBindings.Add("Visible", this.GetViewModel(), "IsAddVisible", false, DataSourceUpdateMode.OnPropertyChanged);
            this.btnAdd.DataBindings.Add("Enabled", this.GetViewModel(), "IsAddEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
            this.btnModify.DataBindings.Add("Visible", this.GetViewModel(), "IsModifyVisible", false, DataSourceUpdateMode.OnPropertyChanged);
            this.btnModify.DataBindings.Add("Enabled", this.GetViewModel(), "IsModifyEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
            this.btnDelete.DataBindings.Add("Enabled", this.GetViewModel(), "IsDeleteEnabled", false, DataSourceUpdateMode.OnPropertyChanged);

            // Layout items expose Visibility as a LayoutVisibility value, not a bool, so Format
            // and Parse convert in both directions. The Add and Modify layout items sit in the
            // same single cell of layoutControlGroup3, and these bindings decide which of the two
            // buttons fills that cell.
            Binding visibleBinding = new Binding("Visibility", this.GetViewModel(), "IsAddVisible", false, DataSourceUpdateMode.OnPropertyChanged);
            visibleBinding.Format += Bind_Format;
            visibleBinding.Parse += Bind_Parse;
            this.btnAddLayoutControlItem.DataBindings.Add(visibleBinding);
            Binding modifyVisibleBinding = new Binding("Visibility", this.GetViewModel(), "IsModifyVisible", false, DataSourceUpdateMode.OnPropertyChanged);
            modifyVisibleBinding.Format += Bind_Format;
            modifyVisibleBinding.Parse += Bind_Parse;
            this.btnModifyLayoutControlItem.DataBindings.Add(modifyVisibleBinding);

            // The three item controls share one flag, so they are shown or hidden together.
            this.lblItems.DataBindings.Add("Visible", this.GetViewModel(), "IsItemElementsVisible", false, DataSourceUpdateMode.OnPropertyChanged);
            this.lbItems.DataBindings.Add("Visible", this.GetViewModel(), "IsItemElementsVisible", false, DataSourceUpdateMode.OnPropertyChanged);
            this.btnInsertItem.DataBindings.Add("Visible", this.GetViewModel(), "IsItemElementsVisible", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Maps the view model's bool to a layout visibility: true gives Always and false gives
        /// Never.
        /// </summary>
        void Bind_Format(object sender, ConvertEventArgs e) {
            CYMENEX.XtraLayout.Utils.LayoutVisibility result = ((bool)e.Value) ? CYMENEX.XtraLayout.Utils.LayoutVisibility.Always : CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
            e.Value = result;
        }

        /// <summary>
        /// The reverse mapping: only Always gives true, and any other visibility value gives false.
        /// </summary>
        void Bind_Parse(object sender, ConvertEventArgs e) {
            bool result = ((CYMENEX.XtraLayout.Utils.LayoutVisibility)e.Value == CYMENEX.XtraLayout.Utils.LayoutVisibility.Always) ? true : false;
            e.Value = result;
        }
        /// <summary>
        /// Appends the selected field name to the formula. A formula that is empty, "= " or "= 0"
        /// is first reset to "=". A name that IsValidIdentifier rejects is wrapped in single
        /// quotes. For example, the formula "= 0" with an accepted name N becomes "= N", and "= N
        /// *" with a rejected name M becomes "= N * 'M'". No operator is inserted between names.
        /// </summary>
        void SetFormulaField() {
            if (this.GetViewModel().Formula == "= 0" || this.GetViewModel().Formula == "= " || string.IsNullOrEmpty(this.GetViewModel().Formula)) {
                this.GetViewModel().Formula = "=";
            }
            string name = this.GetViewModel().FieldName;
            if (!ParserIdentifiers.IsValidIdentifier(name)) {
                name = ("'" + name + "'");
            }
            this.GetViewModel().Formula = this.GetViewModel().Formula + " " + name;
        }

        /// <summary>
        /// Puts the caret after the last character, so typing continues right after the inserted
        /// name.
        /// </summary>
        void SetFocusOnEdtFormula() {
            this.edtFormula.Focus();
            this.edtFormula.SelectionStart = this.edtFormula.Text.Length;
        }


        #region CalculatedField

        /// <summary>
        /// Fills the name combo with the existing calculated field names and binds its EditValue to
        /// CalculatedField.
        /// </summary>
        void SetBindingsCalculatedField() {
            this.SetBindings();
            this.SetFieldNameBindings();
        }
        void SubscribeEventsCalculatedField() {
            this.FormClosing += this.OnFormClosing;
            this.btnAdd.Click += this.OnCalculatedFieldBtnAddClick;
            this.btnModify.Click += this.OnCalculatedFieldBtnModifyClick;
            this.btnDelete.Click += this.OnCalculatedFieldBtnDeleteClick;
            this.btnInsertField.Click += this.OnInsertFieldClick;
            this.edtName.EditValueChanging += this.OnCalculatedFieldEdtNameChanging;
            this.edtFormula.EditValueChanging += this.OnCalculatedFieldEdtFormulaChanging;
            this.lbFields.MouseDoubleClick += this.OnLbFieldsDoubleClick;
        }
        /// <summary>
        /// TopMost is turned off while the command runs and is restored in finally, even if the
        /// command throws. On success the new field becomes a data field at index Fields.Count - 1,
        /// which relies on the new field being last; with 5 fields before the add, Count is 6 and
        /// index 5 is used. Modify then replaces Add in the shared cell and stays disabled until
        /// the formula is edited. CalculatedField is set only after the refresh, because that is
        /// when the new name joins the combo and its binding is restored.
        /// </summary>
        void OnCalculatedFieldBtnAddClick(object sender, EventArgs e) {
            this.TopMost = false;
            try {
                PivotAddCalculatedFieldCommand command = new PivotAddCalculatedFieldCommand(this.viewModelField.PivotTable, this.viewModelField.NewFieldName, this.viewModelField.Formula, this.viewModelField.ErrorHandler);
                if (command.Execute()) {
                    this.viewModelField.PivotTable.AddDataField(this.viewModelField.PivotTable.Fields.Count - 1, this.viewModelField.ErrorHandler);

                    this.viewModelField.IsModifyVisible = true;
                    this.viewModelField.IsModifyEnabled = false;
                    this.viewModelField.IsDeleteEnabled = true;

                    this.viewModelField.IsNewCalculatedFieldNeedsToAdd = false;
                    this.UpdateCalculatedFieldsOnForm();
                    this.viewModelField.CalculatedField = this.viewModelField.NewFieldName;
                }
            }
            finally {
                this.TopMost = true;
            }

        }
        /// <summary>
        /// Finds the field index by the selected name and updates its expression. On success Modify
        /// is disabled again until the next formula edit.
        /// </summary>
        void OnCalculatedFieldBtnModifyClick(object sender, EventArgs e) {
            this.TopMost = false;
            try {
                PivotUpdateCalculatedFieldExpressionCommand command = new PivotUpdateCalculatedFieldExpressionCommand(this.viewModelField.PivotTable, this.viewModelField.FindFieldIndex(this.viewModelField.CalculatedField), this.viewModelField.Formula, this.viewModelField.ErrorHandler);

                if (command.Execute()) {
                    this.viewModelField.IsModifyEnabled = false;
                    this.viewModelField.IsCalculatedFieldNeedsToBeUpdated = false;
                }
            }
            finally {
                this.TopMost = true;
            }
        }
        /// <summary>
        /// Removal runs against the pivot cache, not the table. On success both names are cleared
        /// and Modify is hidden, so Add takes the shared cell again before the lists are rebuilt.
        /// </summary>
        void OnCalculatedFieldBtnDeleteClick(object sender, EventArgs e) {
            this.TopMost = false;
            try {
                PivotRemoveCalculatedFieldCommand command = new PivotRemoveCalculatedFieldCommand(this.viewModelField.PivotTable.Cache, this.viewModelField.FindFieldIndex(this.viewModelField.CalculatedField), this.viewModelField.ErrorHandler);
                if (command.Execute()) {
                    this.viewModelField.CalculatedField = string.Empty;
                    this.viewModelField.NewFieldName = string.Empty;

                    this.viewModelField.IsModifyVisible = false;
                    this.viewModelField.IsDeleteEnabled = false;

                    this.UpdateCalculatedFieldsOnForm();
                }
            }
            finally {
                this.TopMost = true;
            }
        }
        /// <summary>
        /// Runs as the name text changes. A name that matches an existing calculated field selects
        /// that field and shows Modify and Delete. The formula handler is detached during those
        /// assignments, so any formula change they cause does not flag the field as modified. Any
        /// other name is treated as new: the combo's binding is cleared so CalculatedField neither
        /// overwrites the typed text nor receives it, and the text is kept as NewFieldName until a
        /// refresh rebinds the combo.
        /// </summary>
        void OnCalculatedFieldEdtNameChanging(object sender, ChangingEventArgs e) {
            string value = e.NewValue.ToString();
            if (this.IsCurrentNameEqualsWithCalculatedFields(value)) {
                this.edtFormula.EditValueChanging -= this.OnCalculatedFieldEdtFormulaChanging;
                this.viewModelField.CalculatedField = value;
                this.viewModelField.IsModifyVisible = true;
                this.viewModelField.IsDeleteEnabled = true;
                this.edtFormula.EditValueChanging += this.OnCalculatedFieldEdtFormulaChanging;
            }
            else {
                this.viewModelField.IsModifyVisible = false;
                this.viewModelField.IsDeleteEnabled = false;
                this.viewModelField.IsNewCalculatedFieldNeedsToAdd = true;
                this.edtName.DataBindings.Clear();
                this.viewModelField.NewFieldName = value;
            }
        }
        /// <summary>
        /// A formula edit marks an update as pending only while an existing field is selected,
        /// which is what IsModifyVisible signals. For a new name nothing is flagged.
        /// </summary>
        void OnCalculatedFieldEdtFormulaChanging(object sender, ChangingEventArgs e) {
            if (this.viewModelField.IsModifyVisible) {
                this.viewModelField.IsModifyEnabled = true;
                this.viewModelField.IsCalculatedFieldNeedsToBeUpdated = true;
            }
        }

        /// <summary>
        /// Uses string ==, which is ordinal and case-sensitive. An existing field P does not match
        /// a typed "p", so "p" is treated as a new name.
        /// </summary>
        bool IsCurrentNameEqualsWithCalculatedFields(string value) {
            foreach (string item in this.viewModelField.CalculatedFieldsValues) {
                if (item == value)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Each list is cleared before it is repopulated. Without this, AddRange would duplicate
        /// combo entries, and adding a second binding to the same control property would throw.
        /// </summary>
        void UpdateCalculatedFieldsOnForm() {
            this.ClearFieldNameBindings();
            this.viewModelField.CalculatedFieldsTable = this.viewModelField.GetCalculatedFields();
            this.SetFieldNameBindings();

            this.ClearFieldBinding();
            this.viewModelField.FieldTable = this.viewModelField.PopulateFieldTable();
            this.SetFieldBindings();
        }
        void SetFieldNameBindings() {
            this.edtName.Properties.Items.AddRange(this.viewModelField.CalculatedFieldsValues);
            this.edtName.DataBindings.Add("EditValue", this.viewModelField, "CalculatedField", false, DataSourceUpdateMode.OnPropertyChanged);
        }
        void ClearFieldNameBindings() {
            this.edtName.Properties.Items.Clear();
            this.edtName.DataBindings.Clear();
        }

        void ClearFieldBinding() {
            this.lbFields.DataBindings.Clear();
        }
        #endregion

        #region CalculatedItem

        /// <summary>
        /// Collapses the cells that hold the item controls, so the field layout closes the gap they
        /// leave.
        /// </summary>
        void SetVisiblityCalcFieldLayoutControlItems() {
            this.lblItemsLayoutControlItem.Visibility = CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
            this.lbItemsLayoutControlItem.Visibility = CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
            this.btnInsertItemLayoutControlItem.Visibility = CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
        }


        /// <summary>
        /// Extends the shared bindings with the calculated-item name combo, the item list, and the
        /// Insert Item enabled state.
        /// </summary>
        void SetBindingsCalculatedItem() {
            this.SetBindings();
            this.SetCalculatedItemNameBindings();
            this.SetItemBindings();
            this.btnInsertItem.DataBindings.Add("Enabled", this.viewModelItem, "IsInsertItemEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
        }
        /// <summary>
        /// The PropertyChanged subscription keeps the item list in step with the field chosen in
        /// lbFields.
        /// </summary>
        void SubscribeEventsCalculatedItem() {
            this.FormClosing += this.OnFormClosing;
            this.btnAdd.Click += this.OnCalculatedItemBtnAddClick;
            this.btnModify.Click += this.OnCalculatedItemBtnModifyClick;
            this.btnDelete.Click += this.OnCalculatedItemBtnDeleteClick;
            this.btnInsertField.Click += this.OnInsertFieldClick;
            this.btnInsertItem.Click += this.OnInsertItemClick;
            this.edtName.EditValueChanging += this.OnCalculatedItemEdtNameChanging;
            this.edtFormula.EditValueChanging += this.OnCalculatedItemEdtFormulaChanging;
            this.lbFields.MouseDoubleClick += this.OnLbFieldsDoubleClick;
            this.lbItems.MouseDoubleClick += this.OnLbItemsDoubleClick;

            this.viewModelItem.PropertyChanged += this.OnPropertyChanged;
        }
        /// <summary>
        /// Follows the same pattern as the calculated-field Add, but the command targets the field
        /// at SelectedFieldIndex and no data field is added afterwards.
        /// </summary>
        void OnCalculatedItemBtnAddClick(object sender, EventArgs e) {
            this.TopMost = false;
            try {
                PivotAddCalculatedItemCommand command = new PivotAddCalculatedItemCommand(this.viewModelItem.PivotTable, this.viewModelItem.SelectedFieldIndex, this.viewModelItem.Formula, this.viewModelItem.NewCalculatedItemName, this.viewModelItem.ErrorHandler);
                if (command.Execute()) {
                    this.viewModelItem.IsModifyVisible = true;
                    this.viewModelItem.IsModifyEnabled = false;
                    this.viewModelItem.IsDeleteEnabled = true;

                    this.viewModelItem.IsNewCalculatedItemNeedsToAdd = false;
                    this.UpdateCalculatedItemsOnForm();
                    this.viewModelItem.CalculatedItem = this.viewModelItem.NewCalculatedItemName;
                }
            }
            finally {
                this.TopMost = true;
            }
        }
        /// <summary>
        /// The item to update is found in CalculatedItemsTable by the selected name.
        /// </summary>
        void OnCalculatedItemBtnModifyClick(object sender, EventArgs e) {
            this.TopMost = false;
            try {
                PivotUpdateCalculatedItemCommand command = new PivotUpdateCalculatedItemCommand(this.viewModelItem.PivotTable, this.viewModelItem.CalculatedItemsTable[this.viewModelItem.CalculatedItem], this.viewModelItem.Formula, this.viewModelItem.ErrorHandler);
                if (command.Execute()) {
                    this.viewModelItem.IsModifyEnabled = false;
                    this.viewModelItem.IsCalculatedItemNeedsToBeUpdated = false;
                }
            }
            finally {
                this.TopMost = true;
            }
        }
        /// <summary>
        /// Removes the item through the pivot cache, then resets names and buttons and rebuilds the
        /// lists, as the field delete does.
        /// </summary>
        void OnCalculatedItemBtnDeleteClick(object sender, EventArgs e) {
            this.TopMost = false;
            try {
                PivotRemoveCalculatedItemCommand command = new PivotRemoveCalculatedItemCommand(this.viewModelItem.PivotTable.Cache, this.viewModelItem.CalculatedItemsTable[this.viewModelItem.CalculatedItem], this.viewModelItem.ErrorHandler);
                if (command.Execute()) {
                    this.viewModelItem.CalculatedItem = string.Empty;
                    this.viewModelItem.NewCalculatedItemName = string.Empty;

                    this.viewModelItem.IsModifyVisible = false;
                    this.viewModelItem.IsDeleteEnabled = false;

                    this.UpdateCalculatedItemsOnForm();
                }
            }
            finally {
                this.TopMost = true;
            }
        }
        /// <summary>
        /// Mirrors the calculated-field name handler, matching the typed name against
        /// CalculatedItems and storing a new name as NewCalculatedItemName.
        /// </summary>
        void OnCalculatedItemEdtNameChanging(object sender, ChangingEventArgs e) {
            string value = e.NewValue.ToString();
            if (this.IsCurrentNameEqualsWithCalculatedItems(value)) {
                this.edtFormula.EditValueChanging -= this.OnCalculatedItemEdtFormulaChanging;
                this.viewModelItem.CalculatedItem = value;
                this.viewModelItem.IsModifyVisible = true;
                this.viewModelItem.IsDeleteEnabled = true;
                this.edtFormula.EditValueChanging += this.OnCalculatedItemEdtFormulaChanging;
            }
            else {
                this.viewModelItem.IsModifyVisible = false;
                this.viewModelItem.IsDeleteEnabled = false;
                this.viewModelItem.IsNewCalculatedItemNeedsToAdd = true;
                this.edtName.DataBindings.Clear();
                this.viewModelItem.NewCalculatedItemName = value;
            }
        }
        /// <summary>
        /// Flags a pending update only while an existing calculated item is selected.
        /// </summary>
        void OnCalculatedItemEdtFormulaChanging(object sender, ChangingEventArgs e) {
            if (this.viewModelItem.IsModifyVisible) {
                this.viewModelItem.IsModifyEnabled = true;
                this.viewModelItem.IsCalculatedItemNeedsToBeUpdated = true;
            }
        }
        /// <summary>
        /// Inserts the selected item name into the formula and returns focus to the formula editor
        /// with the caret at the end.
        /// </summary>
        void OnInsertItemClick(object sender, EventArgs e) {
            this.SetFormulaItem();
            this.SetFocusOnEdtFormula();
        }
        void OnLbItemsDoubleClick(object sender, MouseEventArgs e) {
            this.SetFormulaItem();
            this.SetFocusOnEdtFormula();
        }
        /// <summary>
        /// Reacts only to FieldName changes. The item binding is cleared before Items is replaced
        /// and re-added afterwards. ItemName becomes the first item, or null when the new field has
        /// no items, so the selection never refers to another field's item.
        /// </summary>
        void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == "FieldName") {
                this.ClearItemBindings();
                this.viewModelItem.Items = this.viewModelItem.PopulateItemsList(this.viewModelItem.Field);
                if (this.viewModelItem.Items.Count > 0) {
                    this.viewModelItem.ItemName = this.viewModelItem.Items[0];
                }
                else {
                    this.viewModelItem.ItemName = null;
                }
                this.SetItemBindings();
            }
        }
        /// <summary>
        /// Follows the same reset and quoting rules as SetFormulaField, but appends ItemName
        /// instead of the field name.
        /// </summary>
        void SetFormulaItem() {
            if (this.viewModelItem.Formula == "= 0" || this.viewModelItem.Formula == "= " || string.IsNullOrEmpty(this.viewModelItem.Formula)) {
                this.viewModelItem.Formula = "=";
            }
            string name = this.viewModelItem.ItemName;
            if (!ParserIdentifiers.IsValidIdentifier(name)) {
                name = ("'" + name + "'");
            }
            this.viewModelItem.Formula = this.viewModelItem.Formula + " " + name;
        }

        /// <summary>
        /// Uses the same ordinal, case-sensitive match as the field version, against the calculated
        /// item names.
        /// </summary>
        bool IsCurrentNameEqualsWithCalculatedItems(string value) {
            foreach (string item in this.viewModelItem.CalculatedItems) {
                if (item == value)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the calculated-item table for the field at SelectedFieldIndex and the item list
        /// for Field, clearing each binding before it is re-added.
        /// </summary>
        void UpdateCalculatedItemsOnForm() {
            this.ClearCalculatedItemNameBindings();
            this.viewModelItem.CalculatedItemsTable = this.viewModelItem.PopulateCalculatedItemsTable(this.viewModelItem.SelectedFieldIndex);
            this.SetCalculatedItemNameBindings();

            this.ClearItemBindings();
            this.viewModelItem.Items = this.viewModelItem.PopulateItemsList(this.viewModelItem.Field);
            this.SetItemBindings();
        }
        void SetCalculatedItemNameBindings() {
            this.edtName.Properties.Items.AddRange(this.viewModelItem.CalculatedItems);
            this.edtName.DataBindings.Add("EditValue", this.viewModelItem, "CalculatedItem", false, DataSourceUpdateMode.OnPropertyChanged);
        }
        void ClearCalculatedItemNameBindings() {
            this.edtName.Properties.Items.Clear();
            this.edtName.DataBindings.Clear();
        }

        /// <summary>
        /// The DataSource is set before SelectedValue is bound to ItemName, so the selection
        /// resolves against the current item list.
        /// </summary>
        void SetItemBindings() {
            this.lbItems.DataSource = this.viewModelItem.Items;
            this.lbItems.DataBindings.Add("SelectedValue", this.viewModelItem, "ItemName", false, DataSourceUpdateMode.OnPropertyChanged);
        }
        void ClearItemBindings() {
            this.lbItems.DataBindings.Clear();
        }
        #endregion


        /// <summary>
        /// The dialog closes only when Validate returns true. In that case ApplyChanges runs,
        /// DialogResult becomes OK, and Close triggers FormClosing, which ends the transaction.
        /// When Validate returns false, the dialog stays open and TopMost is still restored.
        /// </summary>
        void btnOk_Click(object sender, EventArgs e) {
            this.TopMost = false;
            try {
                if (this.GetViewModel().Validate()) {
                    this.GetViewModel().ApplyChanges();
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            finally {
                this.TopMost = true;
            }
        }

        /// <summary>
        /// Closes without ApplyChanges. Changes already committed by Add, Modify or Delete commands
        /// are not undone here.
        /// </summary>
        void btnClose_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Disposes the components container when there is one, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent
        /// <summary>
        /// Creates the controls and lays them out as table groups. The top group has name and
        /// formula rows, with Add and Modify sharing one cell and Delete beside the formula. Below
        /// a separator sit the field and item columns, then the OK and Close buttons. Localized
        /// text and sizes come from the resource manager. Only the OK and Close clicks are wired
        /// here; every other handler is attached by the constructor for the chosen mode.
        /// </summary>
        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(PivotTableCalculatedFieldAndItemForm));
            this.lblName = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
            this.btnClose = new CYMENEX.XtraEditors.SimpleButton();
            this.btnInsertItem = new CYMENEX.XtraEditors.SimpleButton();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.edtName = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.btnInsertField = new CYMENEX.XtraEditors.SimpleButton();
            this.lbItems = new CYMENEX.XtraEditors.ListBoxControl();
            this.btnDelete = new CYMENEX.XtraEditors.SimpleButton();
            this.lbFields = new CYMENEX.XtraEditors.ListBoxControl();
            this.lblItems = new CYMENEX.XtraEditors.LabelControl();
            this.lblFormula = new CYMENEX.XtraEditors.LabelControl();
            this.lblFields = new CYMENEX.XtraEditors.LabelControl();
            this.edtFormula = new CYMENEX.XtraEditors.TextEdit();
            this.lblSeparator = new CYMENEX.XtraEditors.LabelControl();
            this.btnModify = new CYMENEX.XtraEditors.SimpleButton();
            this.btnAdd = new CYMENEX.XtraEditors.SimpleButton();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.btnAddLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnModifyLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem9 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblItemsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lbItemsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnInsertItemLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem16 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFormula.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAddLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnModifyLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblItemsLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbItemsLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnInsertItemLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblName.Name = "lblName";
            this.lblName.StyleController = this.layoutControl1;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.btnClose);
            this.layoutControl1.Controls.Add(this.btnInsertItem);
            this.layoutControl1.Controls.Add(this.btnOk);
            this.layoutControl1.Controls.Add(this.edtName);
            this.layoutControl1.Controls.Add(this.btnInsertField);
            this.layoutControl1.Controls.Add(this.lbItems);
            this.layoutControl1.Controls.Add(this.btnDelete);
            this.layoutControl1.Controls.Add(this.lbFields);
            this.layoutControl1.Controls.Add(this.lblItems);
            this.layoutControl1.Controls.Add(this.lblName);
            this.layoutControl1.Controls.Add(this.lblFormula);
            this.layoutControl1.Controls.Add(this.lblFields);
            this.layoutControl1.Controls.Add(this.edtFormula);
            this.layoutControl1.Controls.Add(this.lblSeparator);
            this.layoutControl1.Controls.Add(this.btnModify);
            this.layoutControl1.Controls.Add(this.btnAdd);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2364, 343, 650, 400);
            this.layoutControl1.Root = this.Root;
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.AutoWidthInLayoutControl = true;
            this.btnClose.Name = "btnClose";
            this.btnClose.StyleController = this.layoutControl1;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnInsertItem
            // 
            resources.ApplyResources(this.btnInsertItem, "btnInsertItem");
            this.btnInsertItem.AutoWidthInLayoutControl = true;
            this.btnInsertItem.Name = "btnInsertItem";
            this.btnInsertItem.StyleController = this.layoutControl1;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.layoutControl1;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // edtName
            // 
            resources.ApplyResources(this.edtName, "edtName");
            this.edtName.Name = "edtName";
            this.edtName.Properties.AccessibleName = resources.GetString("edtName.Properties.AccessibleName");
            this.edtName.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.edtName.Properties.AutoComplete = false;
            this.edtName.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtName.Properties.Buttons"))))});
            this.edtName.StyleController = this.layoutControl1;
            // 
            // btnInsertField
            // 
            resources.ApplyResources(this.btnInsertField, "btnInsertField");
            this.btnInsertField.AutoWidthInLayoutControl = true;
            this.btnInsertField.Name = "btnInsertField";
            this.btnInsertField.StyleController = this.layoutControl1;
            // 
            // lbItems
            // 
            resources.ApplyResources(this.lbItems, "lbItems");
            this.lbItems.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
            this.lbItems.Name = "lbItems";
            this.lbItems.StyleController = this.layoutControl1;
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.AutoWidthInLayoutControl = true;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.StyleController = this.layoutControl1;
            // 
            // lbFields
            // 
            resources.ApplyResources(this.lbFields, "lbFields");
            this.lbFields.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
            this.lbFields.Name = "lbFields";
            this.lbFields.StyleController = this.layoutControl1;
            // 
            // lblItems
            // 
            resources.ApplyResources(this.lblItems, "lblItems");
            this.lblItems.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblItems.Name = "lblItems";
            this.lblItems.StyleController = this.layoutControl1;
            // 
            // lblFormula
            // 
            resources.ApplyResources(this.lblFormula, "lblFormula");
            this.lblFormula.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblFormula.Name = "lblFormula";
            this.lblFormula.StyleController = this.layoutControl1;
            // 
            // lblFields
            // 
            resources.ApplyResources(this.lblFields, "lblFields");
            this.lblFields.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblFields.Name = "lblFields";
            this.lblFields.StyleController = this.layoutControl1;
            // 
            // edtFormula
            // 
            resources.ApplyResources(this.edtFormula, "edtFormula");
            this.edtFormula.Name = "edtFormula";
            this.edtFormula.Properties.AccessibleName = resources.GetString("edtFormula.Properties.AccessibleName");
            this.edtFormula.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.edtFormula.StyleController = this.layoutControl1;
            // 
            // lblSeparator
            // 
            this.lblSeparator.AccessibleRole = System.Windows.Forms.AccessibleRole.Separator;
            resources.ApplyResources(this.lblSeparator, "lblSeparator");
            this.lblSeparator.LineVisible = true;
            this.lblSeparator.Name = "lblSeparator";
            this.lblSeparator.StyleController = this.layoutControl1;
            // 
            // btnModify
            // 
            resources.ApplyResources(this.btnModify, "btnModify");
            this.btnModify.AutoWidthInLayoutControl = true;
            this.btnModify.Name = "btnModify";
            this.btnModify.StyleController = this.layoutControl1;
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.AutoWidthInLayoutControl = true;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.StyleController = this.layoutControl1;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup1,
            this.layoutControlItem8,
            this.layoutControlGroup2,
            this.layoutControlItem15,
            this.layoutControlItem16,
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(517, 295);
            this.Root.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem7,
            this.layoutControlGroup3});
            this.layoutControlGroup1.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            new CYMENEX.XtraLayout.ColumnDefinition(46D, System.Windows.Forms.SizeType.AutoSize),
            new CYMENEX.XtraLayout.ColumnDefinition(100D, System.Windows.Forms.SizeType.Percent),
            new CYMENEX.XtraLayout.ColumnDefinition(79D, System.Windows.Forms.SizeType.AutoSize)});
            this.layoutControlGroup1.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            new CYMENEX.XtraLayout.RowDefinition(31D, System.Windows.Forms.SizeType.AutoSize),
            new CYMENEX.XtraLayout.RowDefinition(27D, System.Windows.Forms.SizeType.AutoSize)});
            this.layoutControlGroup1.Size = new System.Drawing.Size(497, 58);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.layoutControlItem1.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.layoutControlItem1.Control = this.lblName;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(46, 31);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.layoutControlItem2.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.layoutControlItem2.Control = this.edtName;
            this.layoutControlItem2.Location = new System.Drawing.Point(46, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutControlItem2.Size = new System.Drawing.Size(372, 31);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.layoutControlItem3.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.layoutControlItem3.Control = this.lblFormula;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 31);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutControlItem3.Size = new System.Drawing.Size(46, 27);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.layoutControlItem4.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.layoutControlItem4.Control = this.edtFormula;
            this.layoutControlItem4.Location = new System.Drawing.Point(46, 31);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutControlItem4.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutControlItem4.Size = new System.Drawing.Size(372, 27);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.layoutControlItem7.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.layoutControlItem7.Control = this.btnDelete;
            this.layoutControlItem7.Location = new System.Drawing.Point(418, 31);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.OptionsTableLayoutItem.ColumnIndex = 2;
            this.layoutControlItem7.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutControlItem7.Size = new System.Drawing.Size(79, 27);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.GroupBordersVisible = false;
            this.layoutControlGroup3.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.btnAddLayoutControlItem,
            this.btnModifyLayoutControlItem});
            this.layoutControlGroup3.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.layoutControlGroup3.Location = new System.Drawing.Point(418, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            new CYMENEX.XtraLayout.ColumnDefinition(100D, System.Windows.Forms.SizeType.Percent)});
            this.layoutControlGroup3.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            new CYMENEX.XtraLayout.RowDefinition(100D, System.Windows.Forms.SizeType.Percent)});
            this.layoutControlGroup3.OptionsTableLayoutItem.ColumnIndex = 2;
            this.layoutControlGroup3.Size = new System.Drawing.Size(79, 31);
            this.layoutControlGroup3.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            // 
            // btnAddLayoutControlItem
            // 
            this.btnAddLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnAddLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnAddLayoutControlItem.Control = this.btnAdd;
            this.btnAddLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.btnAddLayoutControlItem.Name = "btnAddLayoutControlItem";
            this.btnAddLayoutControlItem.Size = new System.Drawing.Size(79, 31);
            this.btnAddLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnAddLayoutControlItem.TextVisible = false;
            // 
            // btnModifyLayoutControlItem
            // 
            this.btnModifyLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnModifyLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnModifyLayoutControlItem.Control = this.btnModify;
            this.btnModifyLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.btnModifyLayoutControlItem.Name = "btnModifyLayoutControlItem";
            this.btnModifyLayoutControlItem.Size = new System.Drawing.Size(79, 31);
            this.btnModifyLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnModifyLayoutControlItem.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.layoutControlItem8.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Top;
            this.layoutControlItem8.Control = this.lblSeparator;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 58);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(497, 17);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem9,
            this.lblItemsLayoutControlItem,
            this.layoutControlItem11,
            this.lbItemsLayoutControlItem,
            this.layoutControlItem13,
            this.btnInsertItemLayoutControlItem});
            this.layoutControlGroup2.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 75);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            new CYMENEX.XtraLayout.ColumnDefinition(100D, System.Windows.Forms.SizeType.Percent),
            new CYMENEX.XtraLayout.ColumnDefinition(100D, System.Windows.Forms.SizeType.Percent)});
            this.layoutControlGroup2.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            new CYMENEX.XtraLayout.RowDefinition(17D, System.Windows.Forms.SizeType.AutoSize),
            new CYMENEX.XtraLayout.RowDefinition(100D, System.Windows.Forms.SizeType.Percent),
            new CYMENEX.XtraLayout.RowDefinition(27D, System.Windows.Forms.SizeType.AutoSize)});
            this.layoutControlGroup2.Size = new System.Drawing.Size(497, 173);
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.layoutControlItem9.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Bottom;
            this.layoutControlItem9.Control = this.lblFields;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(248, 17);
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // lblItemsLayoutControlItem
            // 
            this.lblItemsLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblItemsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Bottom;
            this.lblItemsLayoutControlItem.Control = this.lblItems;
            this.lblItemsLayoutControlItem.Location = new System.Drawing.Point(248, 0);
            this.lblItemsLayoutControlItem.Name = "lblItemsLayoutControlItem";
            this.lblItemsLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lblItemsLayoutControlItem.Size = new System.Drawing.Size(249, 17);
            this.lblItemsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblItemsLayoutControlItem.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.layoutControlItem11.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.layoutControlItem11.Control = this.lbFields;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 17);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutControlItem11.Size = new System.Drawing.Size(248, 129);
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // lbItemsLayoutControlItem
            // 
            this.lbItemsLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lbItemsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lbItemsLayoutControlItem.Control = this.lbItems;
            this.lbItemsLayoutControlItem.Location = new System.Drawing.Point(248, 17);
            this.lbItemsLayoutControlItem.Name = "lbItemsLayoutControlItem";
            this.lbItemsLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lbItemsLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.lbItemsLayoutControlItem.Size = new System.Drawing.Size(249, 129);
            this.lbItemsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lbItemsLayoutControlItem.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.layoutControlItem13.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.layoutControlItem13.Control = this.btnInsertField;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 146);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.OptionsTableLayoutItem.RowIndex = 2;
            this.layoutControlItem13.Size = new System.Drawing.Size(248, 27);
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // btnInsertItemLayoutControlItem
            // 
            this.btnInsertItemLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnInsertItemLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnInsertItemLayoutControlItem.Control = this.btnInsertItem;
            this.btnInsertItemLayoutControlItem.Location = new System.Drawing.Point(248, 146);
            this.btnInsertItemLayoutControlItem.Name = "btnInsertItemLayoutControlItem";
            this.btnInsertItemLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.btnInsertItemLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.btnInsertItemLayoutControlItem.Size = new System.Drawing.Size(249, 27);
            this.btnInsertItemLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnInsertItemLayoutControlItem.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.layoutControlItem15.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.layoutControlItem15.Control = this.btnOk;
            this.layoutControlItem15.Location = new System.Drawing.Point(339, 248);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(79, 27);
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.layoutControlItem16.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.layoutControlItem16.Control = this.btnClose;
            this.layoutControlItem16.Location = new System.Drawing.Point(418, 248);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(79, 27);
            this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem16.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 248);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(339, 27);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // PivotTableCalculatedFieldAndItemForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PivotTableCalculatedFieldAndItemForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFormula.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAddLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnModifyLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblItemsLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbItemsLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnInsertItemLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion InitializeComponent

        CYMENEX.XtraEditors.LabelControl lblName;
        CYMENEX.XtraEditors.LabelControl lblFormula;
        CYMENEX.XtraEditors.TextEdit edtFormula;
        CYMENEX.XtraEditors.SimpleButton btnAdd;
        CYMENEX.XtraEditors.SimpleButton btnModify;
        CYMENEX.XtraEditors.LabelControl lblSeparator;
        CYMENEX.XtraEditors.LabelControl lblFields;
        CYMENEX.XtraEditors.ListBoxControl lbFields;
        CYMENEX.XtraEditors.ListBoxControl lbItems;
        CYMENEX.XtraEditors.LabelControl lblItems;
        CYMENEX.XtraEditors.SimpleButton btnDelete;
        CYMENEX.XtraEditors.SimpleButton btnInsertField;
        CYMENEX.XtraEditors.SimpleButton btnClose;
        CYMENEX.XtraEditors.SimpleButton btnOk;
        CYMENEX.XtraEditors.SimpleButton btnInsertItem;
        CYMENEX.XtraEditors.ComboBoxEdit edtName;
        CYMENEX.XtraLayout.LayoutControl layoutControl1;
        CYMENEX.XtraLayout.LayoutControlGroup Root;
        CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem1;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem2;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem3;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem4;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem7;
        CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup3;
        /// <summary>
        /// This layout item and the next share Location (0,0) in layoutControlGroup3. Their bound
        /// visibility decides whether Add or Modify is shown.
        /// </summary>
        CYMENEX.XtraLayout.LayoutControlItem btnAddLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem btnModifyLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem8;
        CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup2;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem9;
        CYMENEX.XtraLayout.LayoutControlItem lblItemsLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem11;
        /// <summary>
        /// Collapsed in calculated-field mode, along with lblItemsLayoutControlItem and
        /// btnInsertItemLayoutControlItem.
        /// </summary>
        CYMENEX.XtraLayout.LayoutControlItem lbItemsLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem13;
        CYMENEX.XtraLayout.LayoutControlItem btnInsertItemLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem15;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem16;
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
    }
}
