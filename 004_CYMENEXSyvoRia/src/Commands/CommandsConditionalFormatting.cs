/*
 * Defines the menu commands that add highlight-cells rules (greater than, less than, equal to) and
 * top/bottom rank rules to the selected ranges of the active sheet. The highlight-cells commands
 * share a generic base that scans the current selection for numeric values and suggests the
 * midpoint of their floored minimum and ceiled maximum as the default threshold. The concrete
 * commands only supply identifiers, captions, image names and the condition. The inherited
 * formula-formatting pipeline builds the view model, shows the form, validates the input and
 * creates the formatting from these hooks.
 */
namespace CYMENEX.SyvoRia.Commands {
    using System;
    using System.Collections.Generic;
    using CYMENEX.SyvoRia.Model;
    using CYMENEX.SyvoRia.Forms;
    using CYMENEX.SyvoRia.Localization;
    using CYMENEX.SyvoRia.Model.History;
    using CYMENEX.SyvoRia.Utils;

    #region ApplyConditionalFormattingHighlightCellsRuleCommandBase

    /// <summary>
    /// Generic base for highlight-cells commands, which adds selection statistics used to prefill
    /// the rule's value in the dialog.
    /// </summary>
    public abstract class ApplyConditionalFormattingHighlightCellsRuleCommandBase<TViewModel> : ApplyFormulaConditionalFormattingCommand<TViewModel> where TViewModel : ConditionalFormattingViewModelBase {
        protected ApplyConditionalFormattingHighlightCellsRuleCommandBase(ISpreadsheetControl control)
            : base(control) {
        }

        /// <summary>
        /// Walks every selected range and only the values that already exist in it, ignoring text,
        /// errors and other non-numeric values. The minimum is floored and the maximum is ceiled,
        /// so the bounds are always whole numbers that enclose the data. For example, cells holding
        /// 2.3, "abc" and 7.6 give Min 2 and Max 8. If no numeric value is found, Min stays
        /// double.MaxValue and Max stays double.MinValue, and callers must check for these
        /// sentinels.
        /// </summary>
        protected MinMaxValue CalculateMinMaxValue() {
            IList<CellRange> ranges = ActiveSheet.Selection.SelectedRanges;
            double minValue = double.MaxValue;
            double maxValue = double.MinValue;
            for (int i = 0; i < ranges.Count; i++) {
                foreach (VariantValue value in new Enumerable<VariantValue>(delegate () { return ranges[i].GetExistingValuesEnumerator(); })) {
                    if (!value.IsNumeric)
                        continue;
                    minValue = Math.Min(minValue, Math.Floor(value.NumericValue));
                    maxValue = Math.Max(maxValue, Math.Ceiling(value.NumericValue));
                }
            }
            return new MinMaxValue() { Min = minValue, Max = maxValue };
        }

        /// <summary>
        /// Plain pair of bounds returned by CalculateMinMaxValue, and it may still hold the
        /// untouched sentinels when the selection has no numbers.
        /// </summary>
        protected struct MinMaxValue {
            public double Min { get; set; }
            public double Max { get; set; }
        }

        /// <summary>
        /// Formats the suggested value with the document's culture, so the decimal separator
        /// matches what the user sees in the sheet.
        /// </summary>
        protected string GetAverageValueText() {
            return GetAverageValue().ToString(DocumentModel.DataContext.Culture);
        }
        /// <summary>
        /// Returns 0 when the selection contained no numeric values, detected by either sentinel
        /// surviving the scan. Otherwise it returns the midpoint of the integer bounds, not the
        /// mean of all values. For Min 2 and Max 8 it returns 5, and for Min 2 and Max 7 it returns
        /// 4.5. Because both bounds are whole numbers, the midpoint has at most one .5 fraction, so
        /// rounding to two places does not change it.
        /// </summary>
        protected double GetAverageValue() {
            MinMaxValue value = CalculateMinMaxValue();
            if (value.Max == double.MinValue || value.Min == double.MaxValue)
                return 0;
            return Math.Round((value.Min + value.Max) / 2, 2);
        }
    }
    #endregion
    #region ApplyConditionalFormattingHighlightCellsRuleCommand
    /// <summary>
    /// Non-generic layer that binds the highlight-cells view model and leaves only the Condition
    /// and captions to the concrete commands.
    /// </summary>
    public abstract class ApplyConditionalFormattingHighlightCellsRuleCommand : ApplyConditionalFormattingHighlightCellsRuleCommandBase<ConditionalFormattingHighlightCellsRuleViewModel> {
        protected abstract ConditionalFormattingHighlightCellsCondition Condition { get; }

        protected ApplyConditionalFormattingHighlightCellsRuleCommand(ISpreadsheetControl control) : base(control) {
        }

        /// <summary>
        /// Highlight-cells forms have no trailing label after the value, so the text is empty.
        /// </summary>
        protected override string LabelWithText { get { return string.Empty; } }

        /// <summary>
        /// These rules reuse the expression rule form rather than a dedicated dialog.
        /// </summary>
        protected override void ShowForm(ConditionalFormattingHighlightCellsRuleViewModel viewModel) {
            Control.ShowConditionalFormattingExpressionRuleForm(viewModel);
        }
        /// <summary>
        /// Creates the view model for the subclass's condition and prefills its value with the
        /// selection midpoint, which is "0" for a selection without numbers.
        /// </summary>
        protected override ConditionalFormattingHighlightCellsRuleViewModel CreateViewModelCore() {
            ConditionalFormattingHighlightCellsRuleViewModel viewModel = new ConditionalFormattingHighlightCellsRuleViewModel(Control, Condition);
            viewModel.Value = GetAverageValueText();
            return viewModel;
        }
        /// <summary>
        /// Converts the highlight-cells condition to an expression condition by doubling its
        /// numeric value. This relies on the two enums keeping that exact numeric correspondence,
        /// so reordering or inserting members in either one would silently pick a different
        /// comparison. The value string from the form is passed on as entered.
        /// </summary>
        protected override FormulaConditionalFormatting CreateConditionalFormatting(ConditionalFormattingHighlightCellsRuleViewModel viewModel) {
            ConditionalFormattingExpressionCondition condition = (ConditionalFormattingExpressionCondition)((int)Condition * 2);
            return FormulaConditionalFormattingFactory.GetExpression(ActiveSheet, viewModel.Range, condition, viewModel.Value);
        }
        /// <summary>
        /// The check runs against the active sheet, and failures are reported through the command's
        /// error handler.
        /// </summary>
        protected override bool ValidateCore(ConditionalFormattingHighlightCellsRuleViewModel viewModel) {
            ConditionalFormattingCellValueRuleValidator validator = new ConditionalFormattingCellValueRuleValidator(viewModel, ActiveSheet, ErrorHandler);
            return validator.Validate();
        }
    }
    #endregion

    #region ConditionalFormattingGreaterThanRuleCommand
    /// <summary>
    /// Highlights cells whose value is greater than the value entered in the form.
    /// </summary>
    public class ConditionalFormattingGreaterThanRuleCommand : ApplyConditionalFormattingHighlightCellsRuleCommand {
        public ConditionalFormattingGreaterThanRuleCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingGreaterThanRuleCommand; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_ConditionalFormattingGreaterThanRuleCommand; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_ConditionalFormattingGreaterThanRuleCommandDescription; } }
        public override string ImageName { get { return "GreaterThan"; } }
        protected override string AspImageName { get { return "ConditionalFormattingGreaterThan"; } }
        protected override string FormText { get { return GetLocalized(SyvoRiaStringId.Caption_ConditionalFormattingGreaterThanRule_FormText); } }
        protected override string LabelHeaderText { get { return GetLocalized(SyvoRiaStringId.Caption_ConditionalFormattingGreaterThanRule_LabelHeaderText); } }
        protected override ConditionalFormattingHighlightCellsCondition Condition { get { return ConditionalFormattingHighlightCellsCondition.GreaterThan; } }
    }
    #endregion
    #region ConditionalFormattingLessThanRuleCommand
    /// <summary>
    /// Highlights cells whose value is less than the value entered in the form.
    /// </summary>
    public class ConditionalFormattingLessThanRuleCommand : ApplyConditionalFormattingHighlightCellsRuleCommand {
        public ConditionalFormattingLessThanRuleCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingLessThanRuleCommand; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_ConditionalFormattingLessThanRuleCommand; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_ConditionalFormattingLessThanRuleCommandDescription; } }
        public override string ImageName { get { return "LessThan"; } }
        protected override string AspImageName { get { return "ConditionalFormattingLessThan"; } }
        protected override string FormText { get { return GetLocalized(SyvoRiaStringId.Caption_ConditionalFormattingLessThanRule_FormText); } }
        protected override string LabelHeaderText { get { return GetLocalized(SyvoRiaStringId.Caption_ConditionalFormattingLessThanRule_LabelHeaderText); } }
        protected override ConditionalFormattingHighlightCellsCondition Condition { get { return ConditionalFormattingHighlightCellsCondition.LessThan; } }
    }
    #endregion
    #region ConditionalFormattingEqualToRuleCommand
    /// <summary>
    /// Highlights cells whose value equals the value entered in the form.
    /// </summary>
    public class ConditionalFormattingEqualToRuleCommand : ApplyConditionalFormattingHighlightCellsRuleCommand {
        public ConditionalFormattingEqualToRuleCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingEqualToRuleCommand; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_ConditionalFormattingEqualToRuleCommand; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_ConditionalFormattingEqualToRuleCommandDescription; } }
        public override string ImageName { get { return "EqualTo"; } }
        protected override string AspImageName { get { return "ConditionalFormattingEqualTo"; } }
        protected override string FormText { get { return GetLocalized(SyvoRiaStringId.Caption_ConditionalFormattingEqualToRule_FormText); } }
        protected override string LabelHeaderText { get { return GetLocalized(SyvoRiaStringId.Caption_ConditionalFormattingEqualToRule_LabelHeaderText); } }
        protected override ConditionalFormattingHighlightCellsCondition Condition { get { return ConditionalFormattingHighlightCellsCondition.EqualTo; } }
    }
    #endregion
    #region ConditionalFormattingTop10RuleCommand
    /// <summary>
    /// Rank rule that marks the highest-ranked items. Unlike the highlight-cells commands, it uses
    /// the top/bottom base and provides a "with" label shown after the count.
    /// </summary>
    public class ConditionalFormattingTop10RuleCommand : ApplyConditionalFormattingTopBottomRuleCommand {
        public ConditionalFormattingTop10RuleCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingTop10RuleCommand; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_ConditionalFormattingTop10RuleCommand; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_ConditionalFormattingTop10RuleCommandDescription; } }
        public override string ImageName { get { return "Top10Items"; } }
        protected override string AspImageName { get { return "ConditionalFormattingTop10Items"; } }
        protected override string FormText { get { return GetLocalized(SyvoRiaStringId.Caption_ConditionalFormattingTop10Rule_FormText); } }
        protected override string LabelHeaderText { get { return GetLocalized(SyvoRiaStringId.Caption_ConditionalFormattingTopRule_LabelHeaderText); } }
        protected override string LabelWithText { get { return GetLocalized(SyvoRiaStringId.Caption_ConditionalFormattingTopBottomRule_LabelWithText); } }
        protected override ConditionalFormattingRankCondition Condition { get { return ConditionalFormattingRankCondition.TopByRank; } }
    }
    #endregion
    #region ConditionalFormattingBottom10RuleCommand
    /// <summary>
    /// Derives from the top-10 command so that it inherits LabelWithText. It overrides the
    /// identifiers, captions, images and condition to rank from the bottom instead.
    /// </summary>
    public class ConditionalFormattingBottom10RuleCommand : ConditionalFormattingTop10RuleCommand {
        public ConditionalFormattingBottom10RuleCommand(ISpreadsheetControl control) : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.ConditionalFormattingBottom10RuleCommand; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_ConditionalFormattingBottom10RuleCommand; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_ConditionalFormattingBottom10RuleCommandDescription; } }
        public override string ImageName { get { return "Bottom10Items"; } }
        protected override string AspImageName { get { return "ConditionalFormattingBottom10Items"; } }
        protected override string FormText { get { return GetLocalized(SyvoRiaStringId.Caption_ConditionalFormattingBottom10Rule_FormText); } }
        protected override string LabelHeaderText { get { return GetLocalized(SyvoRiaStringId.Caption_ConditionalFormattingBottomRule_LabelHeaderText); } }
        /// <summary>
        /// Changing only this condition is what turns the inherited top-rank behavior into a
        /// bottom-rank rule.
        /// </summary>
        protected override ConditionalFormattingRankCondition Condition { get { return ConditionalFormattingRankCondition.BottomByRank; } }
    }
    #endregion
}
