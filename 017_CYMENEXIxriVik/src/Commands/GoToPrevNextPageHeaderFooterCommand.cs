/*
 * Goes to the previous or next page's header or footer. A calculator made by the subclass works
 * out the target, and the command either goes to the existing header or footer or has the
 * calculator create one first.
 */
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
    // GoToPrevNextPageHeaderFooterCommand
    public abstract class GoToPrevNextPageHeaderFooterCommand : HeaderFooterRelatedMultiCommandBase {
        protected GoToPrevNextPageHeaderFooterCommand(IRichEditControl control) : base(control) {
        }
        protected internal override void ForceExecuteCore(Utils.Commands.ICommandUIState state) {
            PrevNextHeaderFooterInfoCalculatorBase calculator = CreateCalculateNextHeaderFooterInfoCommand();
            calculator.Execute();
            NextHeaderFooterInfo headerFooterInfo = calculator.NextHeaderFooterInfo;
            // Nothing happens when no target was found, or when it can neither be reached nor
            // created.
            if (headerFooterInfo == null || !headerFooterInfo.CanGoOrCreate)
                return;
            if (headerFooterInfo.CanGo) {
                GoToExistingHeaderFooter(headerFooterInfo.HeaderFooter, headerFooterInfo.Page.PageIndex, headerFooterInfo.Section);
            } else {
                SectionHeaderFooterBase headerFooter = calculator.CreateNewHeaderFooter(headerFooterInfo);
                // A null result ends the command; otherwise the new one is used with the same page
                // index and section.
                if(headerFooter != null)
                    GoToExistingHeaderFooter(headerFooter, headerFooterInfo.Page.PageIndex, headerFooterInfo.Section);
            }
        }
        protected internal abstract PrevNextHeaderFooterInfoCalculatorBase CreateCalculateNextHeaderFooterInfoCommand();
    }
}
