/*
 * Menu command that opens the new conditional formatting rule form for the current selection,
 * validates a filled-in view model and adds the resulting rule to the active sheet. Validate picks
 * a validator based on which rule kind the view model has active. ApplyChanges builds the rule,
 * attaches a differential format for format-based rules and inserts it with priority correction
 * inside one UI update batch.
 */
using System;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils.Commands;
using CYMENEX.Utils.Commands;

namespace CYMENEX.SyvoRia.Commands {
	#region NewConditionalFormattingRuleCommand

	public class NewConditionalFormattingRuleCommand : SpreadsheetMenuItemSimpleCommand {
		public NewConditionalFormattingRuleCommand(ISpreadsheetControl control)
			: base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.NewConditionalFormattingRule; } }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_NewConditionalFormattingRule; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_NewConditionalFormattingRuleDescription; } }
		public override string ImageName { get { return "NewConditionalFormattingRule"; } }
		protected override string SvgImageName {
			get => "NewRule";
		}
		protected internal override void ExecuteCore() {
			if (InnerControl.AllowShowingForms)
				Control.ShowNewEditConditionalFormattingRuleForm(CreateViewModel());
		}
		/// <summary>
		/// The view model's Range is seeded from the active sheet's selection, so ActiveSheet must
		/// be non-null here.
		/// </summary>
		protected internal virtual NewConditionalFormattingRuleViewModel CreateViewModel() {
			NewConditionalFormattingRuleViewModel viewModel = new NewConditionalFormattingRuleViewModel(Control);
			viewModel.Range = ActiveSheet.Selection.AsRange();
			return viewModel;
		}
		/// <summary>
		/// Value-based rules (color scales, data bars, icon sets) and the format-based rule kinds
		/// use separate validator factories; a kind with no validator, such as a value-based type
		/// not listed in the switch, is accepted as valid.
		/// </summary>
		protected internal virtual bool Validate(ConditionalFormattingRuleViewModelBase viewModel) {
			ConditionalFormattingRuleValidatorBase validator;
			if(viewModel.FormatAllCellsBasedTheirValuesActive)
				validator = GetRuleValidator(viewModel);
			else
				validator = GetDFBasedRuleValidator(viewModel);
			if (validator == null) return true;
			return validator.Validate();
		}

		protected ConditionalFormattingRuleValidatorBase GetRuleValidator(ConditionalFormattingRuleViewModelBase viewModel) {
			switch (viewModel.FormatCellsBasedOnValuesType) {
				case ConditionalFormattingCellsBasedOnValuesType.ColorScale2:
					return new ConditionalFormatting2ColorScaleRuleValidator(viewModel, ActiveSheet, ErrorHandler);
				case ConditionalFormattingCellsBasedOnValuesType.ColorScale3:
					return new ConditionalFormatting3ColorScaleRuleValidator(viewModel, ActiveSheet, ErrorHandler);
				case ConditionalFormattingCellsBasedOnValuesType.DataBar:
					return new ConditionalFormattingDataBarRuleValidator(viewModel, ActiveSheet, ErrorHandler);
				case ConditionalFormattingCellsBasedOnValuesType.IconSets:
					return new ConditionalFormattingIconSetRuleValidator(viewModel, ActiveSheet, ErrorHandler);
				default:
					return null;
			}
		}
		/// <summary>
		/// In the "cells that contain" branch only the cell-value and specific-text kinds are
		/// validated; in the other branch ranked values take precedence over the formula option if
		/// both are active. Every other combination returns null.
		/// </summary>
		protected ConditionalFormattingDFBasedRuleValidatorBase GetDFBasedRuleValidator(ConditionalFormattingRuleViewModelBase viewModel) {
			if (viewModel.FormatOnlyCellsThatContainActive) {
				if (viewModel.FormatCellsThatContainType == ConditionalFormattingCellsThatContainsType.CellValue)
					return new ConditionalFormattingCellValueRuleValidator(viewModel, ActiveSheet, ErrorHandler);
				if (viewModel.FormatCellsThatContainType == ConditionalFormattingCellsThatContainsType.SpecificText)
					return new ConditionalFormattingSpecificTextRuleValidator(viewModel, ActiveSheet, ErrorHandler);
			}
			else {
				if (viewModel.FormatOnlyTopOrBottomRankedValuesActive)
					return new ConditionalFormattingRankRuleValidator(viewModel, ActiveSheet, ErrorHandler);
				if (viewModel.UseFormulaToDetermineWhichCellsToFormatActive)
					return new ConditionalFormattingFormulaRuleValidator(viewModel, ActiveSheet, ErrorHandler);
			}
			return null;
		}
		protected internal virtual void ApplyChanges(ConditionalFormattingRuleViewModelBase viewModel) {
			DocumentModel.BeginUpdateFromUI();
			try {
				ConditionalFormattingRuleCreator ruleCreator = new ConditionalFormattingRuleCreator(viewModel, ActiveSheet);
				ConditionalFormatting conditionalFormatting = ruleCreator.Create();
				// A null rule ends the method without adding anything; the finally block still
				// closes the update batch.
				if (conditionalFormatting == null) return;
				// Value-based rules are added without the view model's differential format; only
				// the other kinds get it.
				if(!viewModel.FormatAllCellsBasedTheirValuesActive)
					ApplyFormat(conditionalFormatting, viewModel.Format);
				ActiveSheet.ConditionalFormattings.AddWithPrioritiesCorrection(conditionalFormatting);
			}
			finally {
				DocumentModel.EndUpdateFromUI();
			}
		}
		protected void ApplyFormat(ConditionalFormatting conditionalFormatting, MergedDifferentialFormat mergedFormat) {
			// A null or default merged format leaves the rule's differential format index
			// untouched.
			if (mergedFormat != null && !mergedFormat.IsDefault)
				conditionalFormatting.DifferentialFormatIndex = DifferentialFormatBuilder.CreateFormat(DocumentModel, mergedFormat);
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// Same enabling rules as the rules manager command: active sheet, no drawing
			// selection, no in-place editor, and protection allowing cell formatting.
			ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, ActiveSheet != null && !ActiveSheet.Selection.IsDrawingSelected && !InnerControl.IsInplaceEditorActive);
			ApplyActiveSheetProtection(state, Protection != null && !Protection.FormatCellsLocked);
			state.Visible = true;
			state.Checked = false;
		}
	}
	#endregion
}
