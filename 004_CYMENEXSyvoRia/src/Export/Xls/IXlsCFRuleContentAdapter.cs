/*
 * Receives one conditional formatting rule for XLS export one piece at a time. The pieces are the
 * type, operator and template, two formulas with an XlsRPNContext, and the top, percent, value,
 * text and standard deviation settings.
 */
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Export.Xls {
    public interface IXlsCFRuleContentAdapter {
        void SetRuleType(ConditionalFormattingRuleType ruleType);
        void SetComparisonFunction(ConditionalFormattingOperator comparisonFunction);
        void SetRuleTemplate(CYMENEX.XtraExport.Xls.XlsCFRuleTemplate ruleTemplate);
        void SetFirstFormula(ParsedExpression expression, XlsRPNContext context);
        void SetSecondFormula(ParsedExpression expression, XlsRPNContext context);
        void SetFilterTop(bool value);
        void SetFilterPercent(bool value);
        void SetFilterValue(int value);
        void SetTextRule(ConditionalFormattingTextCondition textRule);
        void SetStdDev(int value);
    }
}
