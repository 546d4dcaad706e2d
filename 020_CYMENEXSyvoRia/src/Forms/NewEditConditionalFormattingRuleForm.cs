/*
 * Runs the dialog that creates or edits one conditional formatting rule, with all state held in
 * the view model passed to the constructor. The constructor hands that view model to the
 * per-rule-type editor controls and the preview, binds the title, rule-type list and condition
 * properties, saves the full designer layout under a fixed key, and then shows only the editors
 * the view model marks active. SetVisibleControl runs again each time the view model raises its
 * rule-type, values-type or icon-set-type events. The buttons hand off to the view model, and the
 * form also serves as the view model's data-bar form.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Forms {
	#region NewEditConditionalFormattingRuleForm
	public partial class NewEditConditionalFormattingRuleForm : ReferenceEditForm, IConditionalFormattingDataBarForm {
		/// <summary>
		/// Key for the layout snapshot saved once in the constructor. SetVisibleControl restores
		/// from it so that items hidden by an earlier pass come back before the current flags are
		/// applied.
		/// </summary>
		const string registry = "NewEditConditionalFormattingRuleFormReg";

		#region Fields
		readonly ConditionalFormattingRuleViewModelBase viewModel;
		#endregion

		public NewEditConditionalFormattingRuleForm(ConditionalFormattingRuleViewModelBase viewModel)
			: base(viewModel) {
			Guard.ArgumentNotNull(viewModel, "viewModel");
			this.viewModel = viewModel;
			// Must run first, because the event handlers and the InitializeViewModel calls below
			// use controls that are created here.
			InitializeComponent();
			SubscribeEvents();
			SubscribeReferenceEditControlsEvents();

			this.conditionalFormattingColorScale.InitializeViewModel(viewModel);
			this.conditionalFormattingDataBar.InitializeViewModel(viewModel);
			this.conditionalFormattingIconSets.InitializeViewModel(viewModel);
			this.conditionalFormattingFormatCellsThatContain.InitializeViewModel(viewModel);
			this.conditionalFormattingFormatTopBottomRankedValues.InitializeViewModel(viewModel);
			this.conditionalFormattingFormatCellsThatContain.InitializeReferenceEditControls(viewModel.Control);
			this.conditionalFormattingFormulaDetermineWhichCellsFormat.InitializeReferenceEditControls(viewModel.Control);

			conditionalFormattingPreview.InitializeSpreadsheetControl(viewModel.Control);
			conditionalFormattingPreview.SetDifferentialFormat(viewModel.Format);

			SetBindingsForm();
			// Lets the view model reach this form through IConditionalFormattingDataBarForm,
			// calling Show and Update.
			viewModel.ConditionalFormattingDataBarForm = this;

			// Saved before the first SetVisibleControl, so the snapshot has every layout item
			// shown; saving afterwards would keep hidden editors hidden on each later restore.
			this.newEditConditionalFormattingRuleFormLayoutControl.SaveLayoutToRegistry(registry);
			SetVisibleControl();
		}

		/// <summary>
		/// Builds the controls only: no view model, bindings or event subscriptions are set up.
		/// </summary>
		private NewEditConditionalFormattingRuleForm()
			: base() {
			InitializeComponent();
		}

		#region Properties
		internal ConditionalFormattingRuleViewModelBase ViewModel { get { return viewModel; } }
		#endregion

		#region Bindable Controls
		/// <summary>
		/// OnPropertyChanged pushes each control edit to the view model at once rather than on
		/// validation. The list's DataSource is set before SelectedValue is bound, so the bound
		/// value has items to match.
		/// </summary>
		void SetBindingsForm() {
			DataBindings.Add("Text", viewModel, "FormTitle", false, DataSourceUpdateMode.OnPropertyChanged);

			this.lbRuleType.DataSource = viewModel.ConditionalFormattingRuleTypeList;
			this.lbRuleType.DataBindings.Add("SelectedValue", viewModel, "ConditionalFormattingRuleTypeMode", false, DataSourceUpdateMode.OnPropertyChanged);

			this.conditionalFormattingFormatValuesAboveBelowAverage.DataBindings.Add("ConditionalFormattingAverageConditionList", viewModel, "ConditionalFormattingAverageConditionList", false, DataSourceUpdateMode.OnPropertyChanged);
			this.conditionalFormattingFormatValuesAboveBelowAverage.DataBindings.Add("ConditionalFormattingAverageConditionMode", viewModel, "ConditionalFormattingAverageConditionMode", false, DataSourceUpdateMode.OnPropertyChanged);

			this.conditionalFormattingFormatUniqueDuplicateValues.DataBindings.Add("ConditionalFormattingSpecialConditionList", viewModel, "ConditionalFormattingSpecialConditionList", false, DataSourceUpdateMode.OnPropertyChanged);
			this.conditionalFormattingFormatUniqueDuplicateValues.DataBindings.Add("ConditionalFormattingSpecialConditionMode", viewModel, "ConditionalFormattingSpecialConditionMode", false, DataSourceUpdateMode.OnPropertyChanged);

			this.conditionalFormattingFormulaDetermineWhichCellsFormat.DataBindings.Add("Formula", viewModel, "Formula", false, DataSourceUpdateMode.OnPropertyChanged);
		}

		#endregion

		void SubscribeEvents() {
			this.viewModel.ConditionalFormattingRuleTypeChanged += new EventHandler(OnConditionalFormattingRuleTypeChanged);
			this.viewModel.FormatCellsBasedOnValuesTypeChanged += new EventHandler(OnFormatCellsBasedOnValuesTypeChanged);
			this.viewModel.IconSetRuleTypeChanged += new EventHandler(OnIconSetRuleTypeChanged);
		}

		/// <summary>
		/// Restores the saved layout, then hides the item for each editor whose view model flag is
		/// false. For example, with only the data bar active, eight of the nine checked items are
		/// hidden. BeginUpdate and EndUpdate batch these changes into one relayout.
		/// </summary>
		void SetVisibleControl() {
			this.SuspendLayout();
			try {
				this.newEditConditionalFormattingRuleFormLayoutControl.BeginUpdate();
				this.newEditConditionalFormattingRuleFormLayoutControl.RestoreLayoutFromRegistry(registry);

				if (!viewModel.ConditionalFormattingColorScaleActive) {
					this.conditionalFormattingColorScaleLayoutControlItem.HideToCustomization();
				}
				if (!viewModel.ConditionalFormattingDataBarActive) {
					this.conditionalFormattingDataBarLayoutControlItem.HideToCustomization();
				}
				if (!viewModel.ConditionalFormattingIconSetsActive) {
					this.conditionalFormattingIconSetsLayoutControlItem.HideToCustomization();
				}
				if (!viewModel.FormatPreviewVisible) {
					this.pnlPreviewLayoutControlItem.HideToCustomization();
				}
				if (!viewModel.FormatOnlyCellsThatContainActive) {
					this.conditionalFormattingFormatCellsThatContainLayoutControlItem.HideToCustomization();
				}
				if (!viewModel.FormatOnlyTopOrBottomRankedValuesActive) {
					this.conditionalFormattingFormatTopBottomRankedValuesLayoutControlItem.HideToCustomization();
				}
				if (!viewModel.FormatOnlyValuesThatAreAboveOrBelowAverageActive) {
					this.conditionalFormattingFormatValuesAboveBelowAverageLayoutControlItem.HideToCustomization();
				}
				if (!viewModel.FormatOnlyUniqueOrDuplicateValuesActive) {
					this.conditionalFormattingFormatUniqueDuplicateValuesLayoutControlItem.HideToCustomization();
				}
				if (!viewModel.UseFormulaToDetermineWhichCellsToFormatActive) {
					this.conditionalFormattingFormulaDetermineWhichCellsFormatLayoutControlItem.HideToCustomization();
				}

				newEditConditionalFormattingRuleFormLayoutControl.EndUpdate();
			} finally {
				this.ResumeLayout();
			}
		}


		#region Events Handlers
		void OnConditionalFormattingRuleTypeChanged(object sender, EventArgs e) {
			SetVisibleControl();
		}
		void OnFormatCellsBasedOnValuesTypeChanged(object sender, EventArgs e) {
			SetVisibleControl();
		}
		void OnIconSetRuleTypeChanged(object sender, EventArgs e) {
			SetVisibleControl();
		}
		#endregion

		#region Button Handlers
		/// <summary>
		/// TopMost is turned off while the format dialog is open so it is not covered by this form,
		/// and the finally block turns it back on. The preview then takes the possibly changed
		/// format and redraws.
		/// </summary>
		void btnFormat_Click(object sender, EventArgs e) {
			this.TopMost = false;
			try {
				viewModel.ShowConditionalFormattingFormatCellsForm();
				conditionalFormattingPreview.SetDifferentialFormat(viewModel.Format);
				conditionalFormattingPreview.RefreshPreview();
			} finally {
				this.TopMost = true;
			}
		}
		/// <summary>
		/// The form closes with OK only when ApplyChanges returns true; otherwise it stays open
		/// with the user's input.
		/// </summary>
		void btnOk_Click(object sender, EventArgs e) {
			this.TopMost = false;
			try {
				if (viewModel.ApplyChanges()) {
					this.DialogResult = System.Windows.Forms.DialogResult.OK;
					this.Close();
				}
			} finally {
				this.TopMost = true;
			}
		}

		/// <summary>
		/// Cancel's DialogResult is set in the designer; this handler also has the view model
		/// reselect its initial sheet before closing.
		/// </summary>
		void btnCancel_Click(object sender, EventArgs e) {
			viewModel.SelectInitialSheet();
			this.Close();
		}
		#endregion

		#region IConditionalFormattingDataBarForm implementation
		/// <summary>
		/// Shows the form modelessly through the base Show.
		/// </summary>
		void IConditionalFormattingDataBarForm.Show() {
			base.Show();
		}
		/// <summary>
		/// The parameter shadows the field, so this.viewModel is the form's own. Each "different
		/// from positive" flag is stored inverted as "same as", and a negative color is copied only
		/// when it differs, so the earlier color is kept otherwise. The axis flags are checked in
		/// order (automatic, midpoint, none) and the first true one wins; if none is true,
		/// AxisPosition keeps its value. AxisColor is always copied.
		/// </summary>
		void IConditionalFormattingDataBarForm.Update(ConditionalFormattingDataBarNegativeValueAndAxisViewModel viewModel) {
			this.viewModel.IsNegativeFillColorSameAsPositive = !viewModel.IsNegativeFillColorHasDifferentFromPositive;
			if (viewModel.IsNegativeFillColorHasDifferentFromPositive)
				this.viewModel.NegativeValueFillColor = viewModel.NegativeValueFillColor;

			this.viewModel.IsNegativeBorderColorSameAsPositive = !viewModel.IsNegativeBorderColorHasDifferentFromPositive;
			if (viewModel.IsNegativeBorderColorHasDifferentFromPositive)
				this.viewModel.NegativeValueBorderColor = viewModel.NegativeValueBorderColor;

			if (viewModel.IsAutomaticAxisPosition)
				this.viewModel.AxisPosition = Model.ConditionalFormattingDataBarAxisPosition.Automatic;
			else if (viewModel.IsCellMidpointAxisPosition)
				this.viewModel.AxisPosition = Model.ConditionalFormattingDataBarAxisPosition.CellMidpoint;
			else if (viewModel.IsNoneAxisPosition)
				this.viewModel.AxisPosition = Model.ConditionalFormattingDataBarAxisPosition.None;
			this.viewModel.AxisColor = viewModel.AxisColor;
		}
		#endregion
	}
	#endregion
}
