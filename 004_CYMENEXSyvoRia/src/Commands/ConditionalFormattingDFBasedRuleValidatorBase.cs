/*
 * Base for rule validators that check a single string value. ValidateCore passes StringValue to
 * ValidateValue, which reports EmptyValueErrorType for null or empty input and otherwise calls
 * ValidateValueCore. That method parses strings starting with "=" relative to the active cell and
 * reports InvalidExpressionErrorType when the parse returns null. Otherwise it evaluates the
 * expression through the overridable EvaluateExpression, and the base class's
 * ValidateParsedExpression checks the result. Subclasses supply the value and the error types and
 * may replace the core check.
 */
using System;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands
{
    public abstract class ConditionalFormattingDFBasedRuleValidatorBase : ConditionalFormattingRuleValidatorBase
    {
        protected ConditionalFormattingDFBasedRuleValidatorBase(Worksheet activeSheet, IErrorHandler errorHandler)
            : base(activeSheet, errorHandler)
        {
        }

        protected virtual ModelErrorType InvalidExpressionErrorType { get { return ModelErrorType.CondFmtInvalidExpression; } }

        protected abstract string StringValue { get; }
        protected abstract ModelErrorType EmptyValueErrorType { get; }

        /// <summary>
        /// Relative references are allowed for these rules, so ValidateCellRangeCore skips that
        /// check.
        /// </summary>
        protected override bool ValidateRelativeRefs { get { return false; } }

        protected override IModelErrorInfo ValidateCore()
        {
            return ValidateValue(StringValue, Context);
        }

        protected IModelErrorInfo ValidateValue(string stringValue, WorkbookDataContext context)
        {
            if (string.IsNullOrEmpty(stringValue))
                return new ModelErrorInfo(EmptyValueErrorType);
            return ValidateValueCore(stringValue, context);
        }

        protected virtual IModelErrorInfo ValidateValueCore(string stringValue, WorkbookDataContext context)
        {
            // A lone "=" is shorter than two characters, so it is not parsed and passes like plain
            // text.
            if (stringValue.StartsWith("=", StringComparison.Ordinal) && stringValue.Length > 1)
            {
                ParsedExpression expression = CreateParsedExpression(stringValue, context);
                if (expression == null)
                    return new ModelErrorInfo(InvalidExpressionErrorType);
                else
                {
                    VariantValue value = EvaluateExpression(expression, context);
                    return ValidateParsedExpression(expression, value, context);
                }
            }
            // Non-formula text is accepted as is unless a subclass overrides this method.
            return null;
        }

        protected virtual VariantValue EvaluateExpression(ParsedExpression expression, WorkbookDataContext context)
        {
            return expression.Evaluate(context);
        }
    }
}
