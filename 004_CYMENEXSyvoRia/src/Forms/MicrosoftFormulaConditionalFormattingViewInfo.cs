/*
 * Holds editable, form-side copies of formula-based rules: top or bottom rank, special cell
 * states, above or below average, and time periods. A shared abstract base reports the Formula
 * type for all of them, copies the rule's differential format into a new MergedDifferentialFormat,
 * and routes Caption to each subclass's GetCaption, which maps that subclass's condition to a
 * localized string id. Each subclass copies its own extra fields after the base copy, and its
 * Equals checks the format plus those fields. The parameterless constructors leave the format null
 * until Format is set.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms {
    #region FormulaConditionalFormattingViewInfoBase
    /// <summary>
    /// Each subclass here calls the protected CopyFrom first from its own CopyFrom and supplies
    /// GetCaption; Type is fixed to Formula for all of them.
    /// </summary>
    public abstract class FormulaConditionalFormattingViewInfoBase : ConditionalFormattingViewInfoBase {
        /// <summary>
        /// Null until CopyFrom or the Format setter assigns it; the setter stores the given
        /// reference.
        /// </summary>
        MergedDifferentialFormat format;

        public override ConditionalFormattingType Type { get { return ConditionalFormattingType.Formula; } }
        public override string Caption { get { return GetCaption(); } }
        public MergedDifferentialFormat Format { get { return format; } set { format = value; } }

        protected void CopyFrom(FormulaConditionalFormatting cf) {
            base.CopyFrom(cf);
            // Builds a new format from the rule's DifferentialFormatInfo, so the view keeps its
            // own format object rather than the rule's info.
            format = new MergedDifferentialFormat(cf.DifferentialFormatInfo);
        }
        /// <summary>
        /// Drops one leading equals sign and returns anything else unchanged: "=A1&gt;5" becomes
        /// "A1&gt;5", "==1" becomes "=1" and "" stays ""; a null value throws
        /// NullReferenceException.
        /// </summary>
        protected string PrepareExpressionValue(string value) {
            return value.StartsWith("=") ? value.Substring(1, value.Length - 1) : value;
        }
        /// <summary>
        /// Formats are compared by content, so two views made separately from the same rule are
        /// equal.
        /// </summary>
        protected bool FormatEquals(MergedDifferentialFormat otherFormat) {
            // Object.Equals treats two null formats as equal and one null as unequal, and
            // otherwise calls the format's own Equals.
            return Object.Equals(format, otherFormat);
        }
        /// <summary>
        /// Each subclass maps its condition to a localized caption; within this class, the Caption
        /// property is its only caller.
        /// </summary>
        protected abstract string GetCaption();
    }
    #endregion

    #region RankFormulaConditionalFormattingViewInfo
    public class RankFormulaConditionalFormattingViewInfo : FormulaConditionalFormattingViewInfoBase {
        ConditionalFormattingRankCondition condition;
        /// <summary>
        /// Holds the bare count, which GetCaptionCore shows with a trailing % when the condition is
        /// one of the ByPercent values.
        /// </summary>
        int rank;

        public RankFormulaConditionalFormattingViewInfo() {
        }
        /// <summary>
        /// Copies straight from the rule; the parameterless constructor is empty, so skipping it
        /// loses no setup.
        /// </summary>
        public RankFormulaConditionalFormattingViewInfo(RankFormulaConditionalFormatting cf) {
            CopyFrom(cf);
        }
        public ConditionalFormattingRankCondition Condition { get { return condition; } set { condition = value; } }
        public int Rank { get { return rank; } set { rank = value; } }

        string TopCaption { get { return this.GetLocalized(SyvoRiaStringId.ConditionalFormattingRulesManagerForm_TopCaption); } }
        string BottomCaption { get { return this.GetLocalized(SyvoRiaStringId.ConditionalFormattingRulesManagerForm_BottomCaption); } }

        void CopyFrom(RankFormulaConditionalFormatting cf) {
            base.CopyFrom(cf);
            rank = cf.Rank;
            condition = cf.Condition;
        }

        /// <summary>
        /// Chooses the top or bottom text, and whether the rank is a percentage, from the four
        /// conditions; any other condition value fails a Debug.Assert in debug builds and yields an
        /// empty caption.
        /// </summary>
        protected override string GetCaption() {
            switch (condition) { 
                case ConditionalFormattingRankCondition.TopByRank:
                    return GetCaptionCore(TopCaption, false);
                case ConditionalFormattingRankCondition.TopByPercent:
                    return GetCaptionCore(TopCaption, true);
                case ConditionalFormattingRankCondition.BottomByRank:
                    return GetCaptionCore(BottomCaption, false);
                case ConditionalFormattingRankCondition.BottomByPercent:
                    return GetCaptionCore(BottomCaption, true);
                default:
                    System.Diagnostics.Debug.Assert(false);
                    return String.Empty;
            }
        }
        /// <summary>
        /// Uses the localized text as a composite format string whose {0} receives the rank: rank
        /// 10 gives "10" by rank and "10%" by percent. A localized text without a placeholder comes
        /// back unchanged.
        /// </summary>
        string GetCaptionCore(string topOrBottom, bool hasPercent) {
            string rankString = hasPercent ? String.Format("{0}{1}", rank, "%") : rank.ToString();
            return String.Format(topOrBottom, rankString);
        }

        public override bool Equals(IConditionalFormattingViewInfo other) {
            RankFormulaConditionalFormattingViewInfo otherRankCFViewInfo = other as RankFormulaConditionalFormattingViewInfo;
            if(otherRankCFViewInfo == null)
                return false;
            // Rank 10 by rank and rank 10 by percent differ only through condition, since rank
            // holds the bare number in both.
            return FormatEquals(otherRankCFViewInfo.Format) && condition == otherRankCFViewInfo.Condition && rank == otherRankCFViewInfo.Rank;
        }
        public override void Visit(IConditionalFormattingViewInfoVisitor visitor) {
            visitor.Visit(this);
        }
    }
    #endregion

    #region SpecialFormulaConditionalFormattingViewInfo
    public class SpecialFormulaConditionalFormattingViewInfo : FormulaConditionalFormattingViewInfoBase {
        ConditionalFormattingSpecialCondition condition;

        public SpecialFormulaConditionalFormattingViewInfo() {
        }
        public SpecialFormulaConditionalFormattingViewInfo(SpecialFormulaConditionalFormatting cf) {
            CopyFrom(cf);
        }
        public ConditionalFormattingSpecialCondition Condition { get { return condition; } set { condition = value; } }

        void CopyFrom(SpecialFormulaConditionalFormatting cf) {
            base.CopyFrom(cf);
            condition = cf.Condition;
        }

        /// <summary>
        /// Unknown gets an empty caption before any lookup, so GetCaptionId never has to map it.
        /// </summary>
        protected override string GetCaption() {
            if(condition != ConditionalFormattingSpecialCondition.Unknown)
                return GetLocalized(GetCaptionId());
            else
                return string.Empty;
        }

        /// <summary>
        /// Five conditions have explicit captions. Every other value that is not Unknown falls to
        /// the default and shows the no-errors caption, so a value added to the enum would show
        /// that text until it is given its own case.
        /// </summary>
        private SyvoRiaStringId GetCaptionId() {
            switch (this.condition) {
                case ConditionalFormattingSpecialCondition.ContainBlanks:
                    return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_ContainBlankCaption;
                case ConditionalFormattingSpecialCondition.ContainDuplicateValue:
                    return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_DuplicateValuesCaption;
                case ConditionalFormattingSpecialCondition.ContainError:
                    return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_ContainErrorCaption;
                case ConditionalFormattingSpecialCondition.ContainNonBlanks:
                    return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_ContainNoBlanksCaption;
                case ConditionalFormattingSpecialCondition.ContainUniqueValue:
                    return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_UniqueValuesCaption;
                default:
                    return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_ContainNoErrorsCaption;
            }
        }

        /// <summary>
        /// Compares only the format and the condition, since a special condition carries no extra
        /// parameter.
        /// </summary>
        public override bool Equals(IConditionalFormattingViewInfo other) {
            SpecialFormulaConditionalFormattingViewInfo otherSpecialCFViewInfo = other as SpecialFormulaConditionalFormattingViewInfo;
            if(otherSpecialCFViewInfo == null)
                return false;
            return FormatEquals(otherSpecialCFViewInfo.Format) && condition == otherSpecialCFViewInfo.Condition;
        }
        public override void Visit(IConditionalFormattingViewInfoVisitor visitor) {
            visitor.Visit(this);
        }
    }
    #endregion

    #region AverageFormulaConditionalFormattingViewInfo
    public class AverageFormulaConditionalFormattingViewInfo : FormulaConditionalFormattingViewInfoBase {
        ConditionalFormattingAverageCondition condition;
        /// <summary>
        /// Number of standard deviations; only the values 1, 2 and 3, combined with the Above or
        /// Below condition, change the caption.
        /// </summary>
        int stdDev;

        public AverageFormulaConditionalFormattingViewInfo() {
        }
        public AverageFormulaConditionalFormattingViewInfo(AverageFormulaConditionalFormatting cf) {
            CopyFrom(cf);
        }
        public ConditionalFormattingAverageCondition Condition { get { return condition; } set { condition = value; } }
        public int StdDev { get { return stdDev; } set { stdDev = value; } }

        void CopyFrom(AverageFormulaConditionalFormatting cf) {
            base.CopyFrom(cf);
            condition = cf.Condition;
            stdDev = cf.StdDev;
        }

        protected override string GetCaption() {
            return GetLocalized(GetCaptionCore());
        }

        /// <summary>
        /// Above and Below defer to helpers that look at stdDev; AboveOrEqual ignores stdDev, and
        /// any other condition falls to the equal-or-below caption.
        /// </summary>
        private SyvoRiaStringId GetCaptionCore() {
            switch (this.condition) {
                case ConditionalFormattingAverageCondition.Above:
                    return GetAboveCaptionId();
                case ConditionalFormattingAverageCondition.AboveOrEqual:
                    return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_EqualOrAboveAverageCaption;
                case ConditionalFormattingAverageCondition.Below:
                    return GetBelowCaptionId();
                default:
                    return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_EqualOrBelowAverageCaption;
            }
        }
        /// <summary>
        /// Maps stdDev 1, 2 and 3 to the matching deviation captions, and every other value, such
        /// as 0 or 4, to the plain above-average caption.
        /// </summary>
        private SyvoRiaStringId GetAboveCaptionId() {
            if(stdDev == 1)
                return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_1StdDevAboveAverageCaption;
            else if(stdDev == 2)
                return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_2StdDevAboveAverageCaption;
            else if(stdDev == 3)
                return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_3StdDevAboveAverageCaption;
            else
                return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_AboveAverageCaption;
        }
        /// <summary>
        /// Uses the same mapping as the above helper, with the below-average captions: stdDev 2
        /// gives the two-deviations-below caption, and 0 gives the plain below-average one.
        /// </summary>
        private SyvoRiaStringId GetBelowCaptionId() {
            if(stdDev == 1)
                return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_1StdDevBelowAverageCaption;
            else if(stdDev == 2)
                return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_2StdDevBelowAverageCaption;
            else if(stdDev == 3)
                return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_3StdDevBelowAverageCaption;
            else
                return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_BelowAverageCaption;
        }

        public override bool Equals(IConditionalFormattingViewInfo other) {
            AverageFormulaConditionalFormattingViewInfo otherAverageCFViewInfo = other as AverageFormulaConditionalFormattingViewInfo;
            if(otherAverageCFViewInfo == null)
                return false;
            // stdDev is compared even when the condition ignores it, so two AboveOrEqual views
            // with stdDev 0 and 2 show the same caption yet are unequal.
            return FormatEquals(otherAverageCFViewInfo.Format) &&
                   condition == otherAverageCFViewInfo.Condition &&
                   stdDev == otherAverageCFViewInfo.StdDev;
        }
        public override void Visit(IConditionalFormattingViewInfoVisitor visitor) {
            visitor.Visit(this);
        }
    }
    #endregion

    #region TimePeriodFormulaConditionalFormattingViewInfo
    public class TimePeriodFormulaConditionalFormattingViewInfo : FormulaConditionalFormattingViewInfoBase {
        ConditionalFormattingTimePeriod timePeriod;

        public TimePeriodFormulaConditionalFormattingViewInfo() {
        }
        public TimePeriodFormulaConditionalFormattingViewInfo(TimePeriodFormulaConditionalFormatting cf) {
            CopyFrom(cf);
        }
        public ConditionalFormattingTimePeriod TimePeriod { get { return timePeriod; } set { timePeriod = value; } }

        void CopyFrom(TimePeriodFormulaConditionalFormatting cf) {
            base.CopyFrom(cf);
            timePeriod = cf.TimePeriod;
        }

        /// <summary>
        /// Unknown yields an empty caption without a lookup; every other period goes through
        /// GetCaptionId.
        /// </summary>
        protected override string GetCaption() {
            if(timePeriod != ConditionalFormattingTimePeriod.Unknown)
                return GetLocalized(GetCaptionId());
            else
                return string.Empty;
        }
        /// <summary>
        /// Nine periods have their own string ids; any other period that is not Unknown falls to
        /// the default, which shows the last-seven-days caption.
        /// </summary>
        private SyvoRiaStringId GetCaptionId() {
            switch (timePeriod) {
                case ConditionalFormattingTimePeriod.LastMonth:
                    return SyvoRiaStringId.NewEditConditionalFormattingRuleForm_ConditionalFormattingLastMonthTimePeriod;
                case ConditionalFormattingTimePeriod.LastWeek:
                    return SyvoRiaStringId.NewEditConditionalFormattingRuleForm_ConditionalFormattingLastWeekTimePeriod;
                case ConditionalFormattingTimePeriod.NextMonth:
                    return SyvoRiaStringId.NewEditConditionalFormattingRuleForm_ConditionalFormattingNextMonthTimePeriod;
                case ConditionalFormattingTimePeriod.NextWeek:
                    return SyvoRiaStringId.NewEditConditionalFormattingRuleForm_ConditionalFormattingNextWeekTimePeriod;
                case ConditionalFormattingTimePeriod.ThisMonth:
                    return SyvoRiaStringId.NewEditConditionalFormattingRuleForm_ConditionalFormattingThisMonthTimePeriod;
                case ConditionalFormattingTimePeriod.ThisWeek:
                    return SyvoRiaStringId.NewEditConditionalFormattingRuleForm_ConditionalFormattingThisWeekTimePeriod;
                case ConditionalFormattingTimePeriod.Today:
                    return SyvoRiaStringId.NewEditConditionalFormattingRuleForm_ConditionalFormattingTodayTimePeriod;
                case ConditionalFormattingTimePeriod.Tomorrow:
                    return SyvoRiaStringId.NewEditConditionalFormattingRuleForm_ConditionalFormattingTomorrowTimePeriod;
                case ConditionalFormattingTimePeriod.Yesterday:
                    return SyvoRiaStringId.NewEditConditionalFormattingRuleForm_ConditionalFormattingYesterdayTimePeriod;
                default:
                    return SyvoRiaStringId.ConditionalFormattingRulesManagerForm_Last7DaysCaption;
            }
        }

        /// <summary>
        /// Equal only when the time period and the format match.
        /// </summary>
        public override bool Equals(IConditionalFormattingViewInfo other) {
            TimePeriodFormulaConditionalFormattingViewInfo otherTimePeriodCFViewInfo = other as TimePeriodFormulaConditionalFormattingViewInfo;
            if(otherTimePeriodCFViewInfo == null)
                return false;
            return FormatEquals(otherTimePeriodCFViewInfo.Format) && timePeriod == otherTimePeriodCFViewInfo.TimePeriod;
        }
        /// <summary>
        /// Passes this instance to the visitor's overload for time period views; each formula view
        /// type does the same for its own overload.
        /// </summary>
        public override void Visit(IConditionalFormattingViewInfoVisitor visitor) {
            visitor.Visit(this);
        }
    }
    #endregion
}
