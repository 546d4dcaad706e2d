/*
 * Abstract command that applies a top/bottom rank conditional formatting rule. Subclasses supply a
 * ConditionalFormattingRankCondition. That condition is used to build the view model, to choose
 * the validation bounds and to create the rank formatting through the factory with the rank the
 * user entered.
 */
using System;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Commands
{
    #region ApplyConditionalFormattingTopBottomRuleCommand
    public abstract class ApplyConditionalFormattingTopBottomRuleCommand : ApplyFormulaConditionalFormattingCommand<ConditionalFormattingTopBottomRuleViewModel>
    {
        protected ApplyConditionalFormattingTopBottomRuleCommand(ISpreadsheetControl control)
            : base(control)
        {
        }
        protected abstract ConditionalFormattingRankCondition Condition { get; }
        protected override void ShowForm(ConditionalFormattingTopBottomRuleViewModel viewModel)
        {
            Control.ShowConditionalFormattingTop10RuleForm(viewModel);
        }
        protected override ConditionalFormattingTopBottomRuleViewModel CreateViewModelCore()
        {
            ConditionalFormattingTopBottomRuleViewModel viewModel = new ConditionalFormattingTopBottomRuleViewModel(Control, Condition);
            // The rank defaults to 10 before the form opens, and ValidateCore checks whatever
            // value the user leaves.
            viewModel.Rank = 10;
            return viewModel;
        }
        protected override FormulaConditionalFormatting CreateConditionalFormatting(ConditionalFormattingTopBottomRuleViewModel viewModel)
        {
            return FormulaConditionalFormattingFactory.GetRank(ActiveSheet, viewModel.Range, Condition, viewModel.Rank);
        }
        protected override bool ValidateCore(ConditionalFormattingTopBottomRuleViewModel viewModel)
        {
            // Percent conditions bound the rank to 1–100, and any other condition bounds it to
            // 1–1000. For example, a rank of 150 passes a non-percent condition but fails
            // TopByPercent with MinMax_1_100.
            bool isPercentRank = Condition == ConditionalFormattingRankCondition.TopByPercent || Condition == ConditionalFormattingRankCondition.BottomByPercent;
            int maxValue = isPercentRank ? 100 : 1000;
            int rank = viewModel.Rank;
            if(rank < 1 || rank > maxValue)
            {
                ModelErrorType modelError = isPercentRank ? ModelErrorType.MinMax_1_100 : ModelErrorType.MinMax_1_1000;
                // The error type matches the bound that failed, so the reported range agrees with
                // maxValue.
                ErrorHandler.HandleError(new ModelErrorInfo(modelError));
                return false;
            }
            return true;
        }
    }
    #endregion
}
