/*
 * Validates a top/bottom rank value. It accepts only a whole number from 1 to 100 for percent
 * ranks, or from 1 to 1000 otherwise, and stores the accepted number on the rank through SetValid.
 * Every rejection, an empty value included, reports the same error type, chosen by whether the
 * rank is a percent.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands
{
    public class ConditionalFormattingRankRuleValidator : ConditionalFormattingDFBasedRuleValidatorBase
    {
        readonly ICFUnvalidatedRank rank;

        public ConditionalFormattingRankRuleValidator(ICFUnvalidatedRank rank, Worksheet activeSheet, IErrorHandler errorHandler)
            : base(activeSheet, errorHandler)
        {
            Guard.ArgumentNotNull(rank, "rank");
            this.rank = rank;
        }

        protected override string StringValue { get { return rank.Value; } }

        protected override ModelErrorType EmptyValueErrorType { get { return RankErrorType; } }

        ModelErrorType RankErrorType { get { return rank.IsPercent ? ModelErrorType.CondFmtInvalidRankPercentValue : ModelErrorType.CondFmtInvalidRankValue; } }

        protected override IModelErrorInfo ValidateValueCore(string stringValue, WorkbookDataContext context)
        {
            // Text that parses as a date or time is rejected even though it has a numeric value,
            // so a date-like entry cannot pass as a count.
            FormattedVariantValue dateTimeValue = context.TryConvertStringToDateTimeValue(stringValue, false);
            if (!dateTimeValue.IsEmpty && dateTimeValue.Value.IsNumeric)
                return GetRankError();

            VariantValue numeric = ToNumeric(stringValue, context);
            if (!numeric.IsNumeric)
                return GetRankError();

            // The cast truncates, so 10.5 becomes 10, differs from 10.5 and is rejected, while
            // 10.0 passes.
            int value = (int)numeric.NumericValue;
            if (value != numeric.NumericValue)
                return GetRankError();

            int maxValue = rank.IsPercent ? 100 : 1000;
            if (value < 1 || value > maxValue)
                return GetRankError();

            // Reached only when every check above has passed.
            rank.SetValid(value);
            return null;
        }

        ModelErrorInfo GetRankError()
        {
            return new ModelErrorInfo(RankErrorType);
        }
    }
}
