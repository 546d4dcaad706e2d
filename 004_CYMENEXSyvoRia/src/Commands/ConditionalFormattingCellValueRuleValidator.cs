/*
 * Validates a cell-value rule with one or two operands. It runs the inherited single-string checks
 * on the first operand, then on the second only when a second exists and the first passed.
 */
using System.Linq;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands
{
    public class ConditionalFormattingCellValueRuleValidator : ConditionalFormattingDFBasedRuleValidatorBase
    {
        readonly ICFUnvalidatedCellValues values;

        public ConditionalFormattingCellValueRuleValidator(ICFUnvalidatedCellValues values, Worksheet activeSheet, IErrorHandler errorHandler)
            : base(activeSheet, errorHandler)
        {
            Guard.ArgumentNotNull(values, "values");
            this.values = values;
        }

        protected override string StringValue { get { return string.Empty; } }
        /// <summary>
        /// Reported by the inherited ValidateValue when either operand is null or empty.
        /// </summary>
        protected override ModelErrorType EmptyValueErrorType { get { return ModelErrorType.CondFmtInvalidCellValue; } }

        protected override IModelErrorInfo ValidateCore()
        {
            WorkbookDataContext context = Context;
            IModelErrorInfo info = ValidateValue(values.First, context);
            // Stops at the first error, so a bad first operand hides any problem in the second.
            if (!values.HasSecond || info != null)
                return info;
            return ValidateValue(values.Second, context);
        }
    }
}
