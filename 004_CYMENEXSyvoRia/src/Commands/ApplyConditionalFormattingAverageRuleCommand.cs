/*
 * Abstract command that applies an above- or below-average conditional formatting rule to a range.
 * Subclasses choose the direction through AboveAverage, and that one flag feeds both the view
 * model shown in the average-rule form and the condition passed to the factory.
 */
using System;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Forms;
namespace CYMENEX.SyvoRia.Commands
{
    #region ApplyConditionalFormattingAverageRuleCommand
    public abstract class ApplyConditionalFormattingAverageRuleCommand : ApplyFormulaConditionalFormattingCommand<ConditionalFormattingAverageRuleViewModel>
    {
        protected ApplyConditionalFormattingAverageRuleCommand(ISpreadsheetControl control)
            : base(control)
        {
        }
        /// <summary>
        /// Read both when building the view model and when building the formatting, so a subclass
        /// should return the same value each time.
        /// </summary>
        protected abstract bool AboveAverage { get; }
        protected override void ShowForm(ConditionalFormattingAverageRuleViewModel viewModel)
        {
            Control.ShowConditionalFormattingAverageRuleForm(viewModel);
        }
        protected override ConditionalFormattingAverageRuleViewModel CreateViewModelCore()
        {
            return new ConditionalFormattingAverageRuleViewModel(Control, AboveAverage);
        }
        protected override FormulaConditionalFormatting CreateConditionalFormatting(ConditionalFormattingAverageRuleViewModel viewModel)
        {
            // The user's range comes from the view model, but the direction is taken from the
            // subclass, not from the form.
            ConditionalFormattingAverageCondition condition = AboveAverage ? ConditionalFormattingAverageCondition.AboveAverage : ConditionalFormattingAverageCondition.BelowAverage;
            return FormulaConditionalFormattingFactory.GetAverage(ActiveSheet, viewModel.Range, condition, 0);
        }
    }
    #endregion
}
