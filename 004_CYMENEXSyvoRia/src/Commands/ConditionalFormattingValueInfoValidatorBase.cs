/*
 * Validates color-scale and data-bar rules whose low, optional middle and high points each carry a
 * value string and a value type taken from the rule view model. The base constructor collects the
 * points through PopulateValueInfos. ValidateCore does nothing when ShouldValidate is false.
 * Otherwise it validates the points the subclass selects and, if ShouldCompareValues, checks that
 * no point is greater than the next. Validation stores each non-formula point's numeric conversion
 * on its ConditionalFormattingValueInfo, and the comparison reads it, so comparison must come
 * after validation.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands
{
    /// <summary>
    /// One point of a scale or bar: the typed text, its value type, a localized caption for error
    /// messages, and the numeric value filled in during validation.
    /// </summary>
    public class ConditionalFormattingValueInfo
    {
        readonly SyvoRiaStringId captionId;
        readonly string stringValue;
        readonly ConditionalFormattingValueObjectType type;

        /// <summary>
        /// Starts Empty and is replaced only when ValidateValue converts non-formula text. A point
        /// left Empty counts as 0 in CompareValuesCore.
        /// </summary>
        VariantValue value;
        
        public ConditionalFormattingValueInfo(string stringValue, ConditionalFormattingValueObjectType type)
        {
            this.stringValue = stringValue;
            this.type = type;
            value = VariantValue.Empty;
        }

        public ConditionalFormattingValueInfo(string stringValue, ConditionalFormattingValueObjectType type, SyvoRiaStringId captionId)
            : this(stringValue, type)
        {
            this.captionId = captionId;
        }

        public string StringValue { get { return stringValue; } }
        public ConditionalFormattingValueObjectType Type { get { return type; } }

        /// <summary>
        /// Only checks for a leading "=", so a point typed Formula whose text lacks it is not a
        /// formula here.
        /// </summary>
        public bool IsFormula { get { return stringValue.StartsWith("=", StringComparison.Ordinal); } }
        /// <summary>
        /// Meaningful only after validation has filled Value. Before that, Value is Empty and this
        /// is false.
        /// </summary>
        public bool IsNumeric { get { return !IsFormula && Type != ConditionalFormattingValueObjectType.Formula && value.IsNumeric; } }

        public VariantValue Value { get { return value; } set { this.value = value; } }

        /// <summary>
        /// Looked up on every read. Points built with the two-argument constructor keep the default
        /// caption id.
        /// </summary>
        public string ValueCaption { get { return SyvoRiaLocalizer.GetString(captionId); } }
    }

    public abstract class ConditionalFormattingValueInfoValidatorBase : ConditionalFormattingRuleValidatorBase
    {
        readonly ConditionalFormattingRuleViewModelBase viewModel;
        readonly List<ConditionalFormattingValueInfo> valueInfos;

        protected abstract bool ShouldValidateFirst { get; }
        protected abstract bool ShouldValidateLast { get; }

        protected ConditionalFormattingValueInfoValidatorBase(ConditionalFormattingRuleViewModelBase viewModel, Worksheet activeSheet, IErrorHandler errorHandler)
            : base(activeSheet, errorHandler)
        {
            Guard.ArgumentNotNull(viewModel, "viewModel");
            // viewModel must be assigned before PopulateValueInfos runs, because the overrides
            // read ViewModel inside this base constructor, before any derived constructor body.
            this.viewModel = viewModel;
            valueInfos = new List<ConditionalFormattingValueInfo>();
            PopulateValueInfos(valueInfos);
        }

        protected ConditionalFormattingRuleViewModelBase ViewModel { get { return viewModel; } }
        protected List<ConditionalFormattingValueInfo> ValueInfos{ get { return valueInfos; } }
        /// <summary>
        /// First and Last assume the list is not empty. With three points, Last is index 2 and the
        /// middle point is neither.
        /// </summary>
        protected ConditionalFormattingValueInfo First { get { return valueInfos[0]; } }
        protected ConditionalFormattingValueInfo Last { get { return valueInfos[valueInfos.Count - 1]; } }

        protected abstract void PopulateValueInfos(List<ConditionalFormattingValueInfo> list);
        protected virtual bool ShouldCompareValues{ get { return true; } }

        bool ShouldValidate
        {
            get
            {
                // With exactly two points, validation is skipped only when neither point needs
                // checking. For example, a 2-color scale of Min and Max types gives !(true) ||
                // false = false. With three points the first term is always true.
                return !(valueInfos.Count == 2 && !ShouldValidateFirst) || ShouldValidateLast;
            }
        }

        /// <summary>
        /// Unlike the single-string rules, these points reject relative references.
        /// </summary>
        protected override bool ValidateRelativeRefs { get { return true; } }

        protected override IModelErrorInfo ValidateCore()
        {
            // A skipped rule also skips CompareValues.
            if (!ShouldValidate)
                return null;
            IModelErrorInfo error = ValidateValues();
            if (error != null)
                return error;
            if (ShouldCompareValues)
            {
                error = CompareValues();
                if (error != null)
                    return error;
            }
            return null;
        }

        IModelErrorInfo ValidateValues()
        {
            IModelErrorInfo error;
            WorkbookDataContext context = Context;
            if (ShouldValidateFirst)
            {
                error = ValidateValue(First, context);
                if (error != null)
                    return error;
            }

            // Covers only the points between First and Last, so with two points the loop runs zero
            // times.
            for (int i = 1; i < valueInfos.Count - 1; i++)
            {
                error = ValidateValue(valueInfos[i], context);
                if (error != null)
                    return error;
            }

            if (ShouldValidateLast)
            {
                error = ValidateValue(Last, context);
                if (error != null)
                    return error;
            }
            return null;
        }

        IModelErrorInfo ValidateValue(ConditionalFormattingValueInfo info, WorkbookDataContext context)
        {
            // Empty text is reported before the formula test, so IsFormula is never called on null
            // here.
            if (string.IsNullOrEmpty(info.StringValue))
                return GetEmptyValueError(info.Type);
            if (info.IsFormula)
                return ValidateAsFormula(info, context);

            // The conversion result is stored even when it is not numeric, so CompareValues later
            // reads whatever each point held.
            VariantValue value = ToNumeric(info.StringValue, context);
            info.Value = value;
            return ValidateAsNumeric(value, info.Type, info.ValueCaption);
        }

        IModelErrorInfo GetEmptyValueError(ConditionalFormattingValueObjectType type)
        {
            // A Formula-typed point with no text is reported as an invalid formula rather than as
            // an empty value.
            ModelErrorType errorType = type == ConditionalFormattingValueObjectType.Formula ?
                                        ModelErrorType.CondFmtInvalidFormula :
                                        ModelErrorType.CondFmtEmptyValue;
            return new ModelErrorInfo(errorType);
        }

        IModelErrorInfo ValidateAsFormula(ConditionalFormattingValueInfo info, WorkbookDataContext context)
        {
            // A Percentile point cannot be given by formula, and this is reported before any
            // parsing.
            if (info.Type == ConditionalFormattingValueObjectType.Percentile)
                return new ModelErrorInfo(ModelErrorType.CondFmtCannotAdd);

            ParsedExpression expression = CreateParsedExpression(info.StringValue, context);
            if (expression == null)
                return GetInvalidExpressionError(info.Type, info.ValueCaption);
            else
            {
                VariantValue value = expression.Evaluate(context);
                return ValidateParsedExpression(expression, value, context);
            }
        }

        protected virtual IModelErrorInfo GetInvalidExpressionError(ConditionalFormattingValueObjectType type, string valueCaption)
        {
            // Num maps to the number error, and every other non-Formula type maps to the
            // percentage error, each with the point's caption as argument.
            if (type == ConditionalFormattingValueObjectType.Formula)
                return new ModelErrorInfo(ModelErrorType.CondFmtInvalidExpression);
            else if (type == ConditionalFormattingValueObjectType.Num)
                return new ModelErrorInfoWithArgs(ModelErrorType.CondFmtInvalidNumberValue, valueCaption);
            else
                return new ModelErrorInfoWithArgs(ModelErrorType.CondFmtInvalidPercentageValue, valueCaption);
        }

        IModelErrorInfo ValidateAsNumeric(VariantValue value, ConditionalFormattingValueObjectType type, string valueCaption)
        {
            if (value.IsNumeric)
            {
                double numValue = value.NumericValue;
                // For Percent and Percentile the number must lie within 0 to 100 inclusive: 100
                // passes, while 100.5 and -1 fail.
                if (type == ConditionalFormattingValueObjectType.Percent || type == ConditionalFormattingValueObjectType.Percentile)
                    if (numValue < 0 || numValue > 100)
                        return GetInvalidPercentageError(type, valueCaption);
            }
            else
            {
                // Non-numeric text is rejected only for Percentile. For other types it passes here
                // and later counts as 0 when compared.
                if (type == ConditionalFormattingValueObjectType.Percentile)
                    return new ModelErrorInfo(ModelErrorType.CondFmtCannotAdd);
            }

            return null;
        }

        protected virtual IModelErrorInfo GetInvalidPercentageError(ConditionalFormattingValueObjectType type, string valueCaption)
        {
            if (type == ConditionalFormattingValueObjectType.Percent)
                return new ModelErrorInfoWithArgs(ModelErrorType.CondFmtInvalidPercentageValue, valueCaption);
            return new ModelErrorInfoWithArgs(ModelErrorType.CondFmtInvalidPercentileValue, valueCaption);
        }

        IModelErrorInfo CompareValues()
        {
            IModelErrorInfo error;
            // Only neighbours are compared, low with middle and middle with high, so a three-point
            // scale never compares low with high directly.
            for (int i = 0; i < ValueInfos.Count - 1; i++)
            {
                error = CompareValuesCore(ValueInfos[i], ValueInfos[i + 1]);
                if (error != null)
                    return error;
            }
            return null;
        }

        protected virtual IModelErrorInfo CompareValuesCore(ConditionalFormattingValueInfo info1, ConditionalFormattingValueInfo info2)
        {
            // Comparison happens only between points of the same non-formula type whose values are
            // not formulas. A non-numeric value counts as 0, so a min of 5 against a non-numeric
            // max reports an error.
            if (info1.Type != ConditionalFormattingValueObjectType.Formula && info1.Type == info2.Type && !info1.IsFormula && !info2.IsFormula)
            {
                double v1 = info1.Value.IsNumeric ? info1.Value.NumericValue : 0;
                double v2 = info2.Value.IsNumeric ? info2.Value.NumericValue : 0;
                // For example, a low point of 10 and a high point of 5, both Num, gives 10 > 5 and
                // an error, while equal values pass.
                if (v1 > v2)
                {
                    string caption1 = info1.ValueCaption;
                    string caption2 = info2.ValueCaption;
                    // The first argument is the second point's caption with its first character
                    // upper-cased, followed by the first point's caption.
                    string[] args = new string[]{ $"{char.ToUpper(caption2[0])}{caption2.Substring(1)}", caption1 };
                    return new ModelErrorInfoWithArgs(ModelErrorType.CondFmtMinGreaterThenMax, args);
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Two-point scale in which a low point of type Min or a high point of type Max is exempt from
    /// checking.
    /// </summary>
    public class ConditionalFormatting2ColorScaleRuleValidator : ConditionalFormattingValueInfoValidatorBase
    {
        public ConditionalFormatting2ColorScaleRuleValidator(ConditionalFormattingRuleViewModelBase viewModel, Worksheet activeSheet, IErrorHandler errorHandler)
            : base(viewModel, activeSheet, errorHandler)
        {
        }

        protected override bool ShouldValidateFirst { get { return First.Type != ConditionalFormattingValueObjectType.Min; } }
        protected override bool ShouldValidateLast { get { return Last.Type != ConditionalFormattingValueObjectType.Max; } }

        protected override void PopulateValueInfos(List<ConditionalFormattingValueInfo> list)
        {
            list.Add(new ConditionalFormattingValueInfo(ViewModel.LowPointValue, ViewModel.LowPointValueType, SyvoRiaStringId.NewEditConditionalFormattingRuleForm_MinimumPoint));
            list.Add(new ConditionalFormattingValueInfo(ViewModel.HighPointValue, ViewModel.HighPointValueType, SyvoRiaStringId.NewEditConditionalFormattingRuleForm_MaximumPoint));
        }
    }

    /// <summary>
    /// Reuses the 2-color First and Last rules, so only the low and high types can exempt a point,
    /// and the middle point is always validated.
    /// </summary>
    public class ConditionalFormatting3ColorScaleRuleValidator : ConditionalFormatting2ColorScaleRuleValidator
    {
        public ConditionalFormatting3ColorScaleRuleValidator(ConditionalFormattingRuleViewModelBase viewModel, Worksheet activeSheet, IErrorHandler errorHandler)
            : base(viewModel, activeSheet, errorHandler)
        {
        }

        protected override void PopulateValueInfos(List<ConditionalFormattingValueInfo> list)
        {
            list.Add(new ConditionalFormattingValueInfo(ViewModel.LowPointValue, ViewModel.LowPointValueType, SyvoRiaStringId.NewEditConditionalFormattingRuleForm_MinimumPoint));
            list.Add(new ConditionalFormattingValueInfo(ViewModel.MiddlePointValue, ViewModel.MiddlePointValueType, SyvoRiaStringId.NewEditConditionalFormattingRuleForm_MidPoint));
            list.Add(new ConditionalFormattingValueInfo(ViewModel.HighPointValue, ViewModel.HighPointValueType, SyvoRiaStringId.NewEditConditionalFormattingRuleForm_MaximumPoint));
        }
    }

    /// <summary>
    /// Like the 2-color scale, but AutoMin and AutoMax bounds are also left unchecked.
    /// </summary>
    public class ConditionalFormattingDataBarRuleValidator : ConditionalFormattingValueInfoValidatorBase
    {
        public ConditionalFormattingDataBarRuleValidator(ConditionalFormattingRuleViewModelBase viewModel, Worksheet activeSheet, IErrorHandler errorHandler)
            : base(viewModel, activeSheet, errorHandler)
        {
        }

        protected override bool ShouldValidateFirst { get { return First.Type != ConditionalFormattingValueObjectType.Min && First.Type != ConditionalFormattingValueObjectType.AutoMin; } }
        protected override bool ShouldValidateLast { get { return Last.Type != ConditionalFormattingValueObjectType.Max && Last.Type != ConditionalFormattingValueObjectType.AutoMax; } }

        /// <summary>
        /// Bounds are never compared, so a shortest bar value above the longest one is not reported
        /// here.
        /// </summary>
        protected override bool ShouldCompareValues { get { return false; } }

        protected override void PopulateValueInfos(List<ConditionalFormattingValueInfo> list)
        {
            list.Add(new ConditionalFormattingValueInfo(ViewModel.LowBoundValue, ViewModel.LowBoundValueType, SyvoRiaStringId.NewEditConditionalFormattingRuleForm_ShortestBar));
            list.Add(new ConditionalFormattingValueInfo(ViewModel.HighBoundValue, ViewModel.HighBoundValueType, SyvoRiaStringId.NewEditConditionalFormattingRuleForm_LongestBar));
        }
    }
}
