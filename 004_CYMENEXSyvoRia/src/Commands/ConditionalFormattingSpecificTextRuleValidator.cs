/*
 * Validates a specific-text rule with the inherited single-string checks: empty text reports
 * CondFmtEmptyValue, text beginning with "=" is parsed and checked as an expression, and any other
 * text passes.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands {
    public class ConditionalFormattingSpecificTextRuleValidator : ConditionalFormattingDFBasedRuleValidatorBase {
        readonly ICFUnvalidatedTextValue text;

        public ConditionalFormattingSpecificTextRuleValidator(ICFUnvalidatedTextValue text, Worksheet activeSheet, IErrorHandler errorHandler)
            : base(activeSheet, errorHandler) {
            Guard.ArgumentNotNull(text, "text");
            this.text = text;
        }

        protected override string StringValue { get { return text.Value; } }
        protected override ModelErrorType EmptyValueErrorType { get { return ModelErrorType.CondFmtEmptyValue; } }
    }
}
