/*
 * Validates a formula rule. An empty formula reports CondFmtInvalidFormula, one that fails to
 * parse reports InvalidFormula, and a parsed formula is evaluated and run through the inherited
 * expression checks.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands
{
    public class ConditionalFormattingFormulaRuleValidator : ConditionalFormattingDFBasedRuleValidatorBase
    {
        readonly ICFUnvalidatedFormula formula;

        public ConditionalFormattingFormulaRuleValidator(ICFUnvalidatedFormula formula, Worksheet activeSheet, IErrorHandler errorHandler)
            : base(activeSheet, errorHandler)
        {
            Guard.ArgumentNotNull(formula, "formula");
            this.formula = formula;
        }

        protected override string StringValue { get { return formula.Value; } }
        protected override ModelErrorType EmptyValueErrorType { get { return ModelErrorType.CondFmtInvalidFormula; } }
        protected override ModelErrorType InvalidExpressionErrorType { get { return ModelErrorType.InvalidFormula; } }

        protected override VariantValue EvaluateExpression(ParsedExpression expression, WorkbookDataContext context)
        {
            VariantValue value = base.EvaluateExpression(expression, context);
            // When the result is not already boolean and any token is a function call, the value
            // is converted to boolean before checking. A formula with no function token keeps its
            // evaluated value, so a reference result still goes through the cell-range checks.
            if (!value.IsBoolean && expression.Exists(ptg => ptg is ParsedThingFunc))
                value = value.ToBoolean(context);
            return value;
        }
    }
}
