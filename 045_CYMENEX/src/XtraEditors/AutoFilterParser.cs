/*
 * Translates between filter criteria trees and per-column auto-filter settings made of a column, a
 * condition and a value. Parsing strips one outer Not, then tries function, binary and group
 * shapes in that order, using GuessColumn and GuessValue to pull the property and the constant out
 * of each node; anything unrecognised yields the shared Empty result. CreateFilter goes the other
 * way and builds a criteria node for a chosen condition. Subclasses supply column lookup, value
 * conversion, result construction and equality criteria through the abstract members, which both
 * directions call.
 */
using System;
using System.Linq;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// TColumn is a reference type so that a null column can mean "no match", which GuessColumn,
    /// the parse methods and the Empty result rely on.
    /// </summary>
    public abstract class AutoFilterParser<TColumn> : IAutoFilterParser<TColumn>
        where TColumn : class
    {
        #region IAutoFilterCriteriaHelper<TColumn>.Parse
        /// <summary>
        /// Shared result for criteria that cannot be mapped: no column, Default condition, no value
        /// and IsValid false.
        /// </summary>
        public static readonly IAutoFilterParseResult<TColumn> Empty = new EmptyAutoFilterParseResult();
        sealed class EmptyAutoFilterParseResult : IAutoFilterParseResult<TColumn>
        {
            public TColumn Column { get { return null; } }
            public ColumnAutoFilterCondition Condition { get { return ColumnAutoFilterCondition.Default; } }
            public object Value { get { return null; } }
            public bool IsValid { get { return false; } }
        }

        /// <summary>
        /// Only one level of Not is removed, so Not(Not(x)) reaches ParseCore as an inverted Not
        /// node, which matches no branch and yields Empty.
        /// </summary>
        IAutoFilterParseResult<TColumn> IAutoFilterParser<TColumn>.Parse(CriteriaOperator criteria)
        {
            bool isInverted;
            return ParseCore(CheckIsInverted(criteria, out isInverted), isInverted);
        }
        static CriteriaOperator CheckIsInverted(CriteriaOperator criteria, out bool isInverted)
        {
            isInverted = false;
            UnaryOperator inverted;
            if (criteria.Is(out inverted) && inverted.OperatorType == UnaryOperatorType.Not)
            {
                isInverted = true;
                return inverted.Operand;
            }
            return criteria;
        }
        /// <summary>
        /// Each shape is tested by node type, and a failed TryParse falls through to the next test
        /// and finally to Empty. A group with a single operand is unwrapped recursively and keeps
        /// the inversion, so a one-operand group around A = 1 parses like A = 1 itself.
        /// </summary>
        protected virtual IAutoFilterParseResult<TColumn> ParseCore(CriteriaOperator criteria, bool isInverted)
        {
            IAutoFilterParseResult<TColumn> result;

            FunctionOperator function;
            if (criteria.Is(out function) && TryParseFunction(function, isInverted, out result))
                return result;

            BinaryOperator binary;
            if (criteria.Is(out binary) && TryParseBinary(binary, isInverted, out result))
                return result;

            GroupOperator group;
            if (criteria.Is(out group))
            {
                if (group.Operands.Count == 1)
                    return ParseCore(group.Operands[0], isInverted);
                else if (TryParseGroup(group, isInverted, out result))
                    return result;
            }
            return Empty;
        }
        /// <summary>
        /// Recognises an And of exactly two conditions on the same rounded-date column whose values
        /// lie at most one day apart, and folds it into a single Equals, or DoesNotEqual when
        /// inverted, whose value is the first operand's; the operators inside the two operands are
        /// not checked.
        /// </summary>
        protected virtual bool TryParseGroup(GroupOperator filter, bool isInverted, out IAutoFilterParseResult<TColumn> result)
        {
            result = Empty;
            if (filter.OperatorType != GroupOperatorType.And || filter.Operands.Count != 2)
                return false;

            TColumn column = GuessColumn(filter.Operands[0]);
            // The column comes from the first operand and must use date rounding; the second
            // operand must resolve to the very same column instance, since != here compares
            // references.
            if (!IsRoundDateTime(column))
                return false;
            if (column != GuessColumn(filter.Operands[1]))
                return false;

            object minValue = GuessValue(filter.Operands[0]);
            object maxValue = GuessValue(filter.Operands[1]);
            // TimeSpan.Days truncates, so a span of 1 day 23 hours gives 1 and passes while
            // exactly 2 days gives 2 and is rejected; Math.Abs drops the sign, so operand order
            // does not matter. Values of other or mixed types skip both span checks and are
            // accepted.
            if (minValue is DateTime && maxValue is DateTime)
            {
                TimeSpan diff = ((DateTime)maxValue).Subtract((DateTime)minValue);
                if (Math.Abs(diff.Days) > 1)
                    return false;
            }

            if (minValue is DateOnly && maxValue is DateOnly)
            {
                var minDate = (DateOnly)minValue;
                var maxDate = (DateOnly)maxValue;
                // Same one-day limit for DateOnly, measured as the difference of day numbers.
                if (Math.Abs(maxDate.DayNumber - minDate.DayNumber) > 1)
                    return false;
            }

            var condition = isInverted ? ColumnAutoFilterCondition.DoesNotEqual : ColumnAutoFilterCondition.Equals;
            result = Create(column, condition, minValue);
            return true;
        }
        /// <summary>
        /// Column and value may sit on either side of the operator, because GuessColumn and
        /// GuessValue each check both operands.
        /// </summary>
        protected virtual bool TryParseBinary(BinaryOperator filter, bool isInverted, out IAutoFilterParseResult<TColumn> result)
        {
            TColumn column = GuessColumn(filter);
            result = Empty;
            // A binary node with no property operand, or whose name resolves to no column, is not
            // a column filter.
            if (column == null)
                return false;

            object value = GuessValue(filter);
            // Ordering comparisons have no negated condition, so when inverted they return false
            // and ParseCore ends with Empty; uninverted they map one to one.
            switch (filter.OperatorType)
            {
                case BinaryOperatorType.Greater:
                    result = Create(column, ColumnAutoFilterCondition.Greater, value, !isInverted);
                    return !isInverted;
                case BinaryOperatorType.GreaterOrEqual:
                    result = Create(column, ColumnAutoFilterCondition.GreaterOrEqual, value, !isInverted);
                    return !isInverted;
                case BinaryOperatorType.Less:
                    result = Create(column, ColumnAutoFilterCondition.Less, value, !isInverted);
                    return !isInverted;
                case BinaryOperatorType.LessOrEqual:
                    result = Create(column, ColumnAutoFilterCondition.LessOrEqual, value, !isInverted);
                    return !isInverted;
                // Equal and NotEqual absorb the inversion by swapping conditions, so Not(A <> 5)
                // becomes Equals with value 5.
                case BinaryOperatorType.Equal:
                    {
                        var condition = isInverted ? ColumnAutoFilterCondition.DoesNotEqual : ColumnAutoFilterCondition.Equals;
                        result = Create(column, condition, value);
                        return true;
                    }
                case BinaryOperatorType.NotEqual:
                    {
                        var condition = isInverted ? ColumnAutoFilterCondition.Equals : ColumnAutoFilterCondition.DoesNotEqual;
                        result = Create(column, condition, value);
                        return true;
                    }
            }
            return false;
        }
        /// <summary>
        /// The column comes from the first property operand and the value from the first constant
        /// operand; FirstOrDefault gives null when there is none, and GuessColumn and GuessValue
        /// turn null into a null result.
        /// </summary>
        protected virtual bool TryParseFunction(FunctionOperator filter, bool isInverted, out IAutoFilterParseResult<TColumn> result)
        {
            TColumn column = GuessColumn(filter.Operands.FirstOrDefault(q => q is OperandProperty));
            result = Empty;
            if (column == null)
                return false;
            object value = GuessValue(filter.Operands.FirstOrDefault(q => q is OperandValue));

            switch (filter.OperatorType)
            {
                case FunctionOperatorType.StartsWith:
                    // StartsWith and EndsWith have no negated condition, so an inverted one is
                    // rejected.
                    if (isInverted) return false;
                    result = Create(column, ColumnAutoFilterCondition.BeginsWith, value);
                    return true;
                case FunctionOperatorType.EndsWith:
                    if (isInverted) return false;
                    result = Create(column, ColumnAutoFilterCondition.EndsWith, value);
                    return true;
                case FunctionOperatorType.Contains:
                    {
                        var condition = isInverted ? ColumnAutoFilterCondition.DoesNotContain : ColumnAutoFilterCondition.Contains;
                        result = Create(column, condition, value);
                        return true;
                    }
                case FunctionOperatorType.Custom:
                    // A custom function carries its name as the first constant operand: with
                    // operands 'Like', [Name], 'A%' the first constant is 'Like' and the last,
                    // 'A%', is the pattern. A null name becomes an empty string and does not
                    // match.
                    if ((value ?? string.Empty).ToString() == "Like")
                    {
                        var condition = isInverted ? ColumnAutoFilterCondition.NotLike : ColumnAutoFilterCondition.Like;
                        var pattern = GuessValue(filter.Operands.LastOrDefault(q => q is OperandValue));
                        result = Create(column, condition, pattern);
                        return true;
                    }
                    break;
            }

            return false;
        }
        /// <summary>
        /// Mirror of GuessColumn: from a binary node it takes the right operand when that is a
        /// constant, else the left; a node that is not a constant yields null.
        /// </summary>
        object GuessValue(CriteriaOperator criteria, bool toString = false)
        {
            var binary = criteria as BinaryOperator;
            if (binary != null)
                criteria = binary.RightOperand is OperandValue ? binary.RightOperand : binary.LeftOperand;
            var value = criteria as OperandValue;
            if (value == null)
                return null;

            if (toString)
            {
                if (value.Value is DateTime)
                    return value.ToString().Replace("#", "");
                if (value.Value is DateOnly)
                    return value.ToString().Replace("#", "").Replace("!", "");
                return value.ToString();
            }

            return value.Value;
        }
        #endregion
        #region IAutoFilterParser<TColumn>.CreateFilter
        /// <summary>
        /// Text conditions use textValue as typed, comparisons pass value through ConvertValue, and
        /// equality conditions delegate to CalcColumnFilterCriteriaByValue with the column's
        /// rounding flag.
        /// </summary>
        CriteriaOperator IAutoFilterParser<TColumn>.CreateFilter(TColumn column, ColumnAutoFilterCondition condition, object value, string textValue)
        {
            var columnName = new OperandProperty(GetFilterFieldName(column));
            switch (condition)
            {
                // Default builds exactly the same criterion as Equals.
                case ColumnAutoFilterCondition.Default:
                    return CalcColumnFilterCriteriaByValue(column, value, true, IsRoundDateTime(column));
                case ColumnAutoFilterCondition.Equals:
                    return CalcColumnFilterCriteriaByValue(column, value, true, IsRoundDateTime(column));
                case ColumnAutoFilterCondition.DoesNotEqual:
                    return CalcColumnFilterCriteriaByValue(column, value, false, IsRoundDateTime(column));
                case ColumnAutoFilterCondition.Contains:
                    return new FunctionOperator(FunctionOperatorType.Contains, columnName, textValue);
                case ColumnAutoFilterCondition.BeginsWith:
                    return new FunctionOperator(FunctionOperatorType.StartsWith, columnName, textValue);
                case ColumnAutoFilterCondition.EndsWith:
                    return new FunctionOperator(FunctionOperatorType.EndsWith, columnName, textValue);
                case ColumnAutoFilterCondition.Greater:
                    return new BinaryOperator(columnName, new OperandValue(ConvertValue(column, value)), BinaryOperatorType.Greater);
                case ColumnAutoFilterCondition.GreaterOrEqual:
                    return new BinaryOperator(columnName, new OperandValue(ConvertValue(column, value)), BinaryOperatorType.GreaterOrEqual);
                case ColumnAutoFilterCondition.Less:
                    return new BinaryOperator(columnName, new OperandValue(ConvertValue(column, value)), BinaryOperatorType.Less);
                case ColumnAutoFilterCondition.LessOrEqual:
                    return new BinaryOperator(columnName, new OperandValue(ConvertValue(column, value)), BinaryOperatorType.LessOrEqual);
                case ColumnAutoFilterCondition.Like:
                    return new FunctionOperator("Like", columnName, textValue);
                case ColumnAutoFilterCondition.NotLike:
                    // NotLike and DoesNotContain are the Like and Contains nodes negated with the
                    // criteria ! operator.
                    return !new FunctionOperator("Like", columnName, textValue);
                case ColumnAutoFilterCondition.DoesNotContain:
                    return !new FunctionOperator(FunctionOperatorType.Contains, columnName, textValue);
                case ColumnAutoFilterCondition.CompatibilityContains:
                    return new FunctionOperator(FunctionOperatorType.Contains, columnName, textValue);
                case ColumnAutoFilterCondition.CompatibilityLike:
                    // A leading wildcard turns the rest into Contains: "%abc" becomes Contains
                    // 'abc', "abc" becomes StartsWith 'abc', and a lone "%" returns null. Null or
                    // empty text breaks out of the switch to the equality criterion.
                    if (!string.IsNullOrEmpty(textValue))
                    {
                        if (Array.IndexOf(wildcardChars, textValue[0]) != -1)
                        {
                            if (textValue.Length <= 1)
                                return null;
                            return new FunctionOperator(FunctionOperatorType.Contains, columnName, textValue.Substring(1));
                        }
                        return new FunctionOperator(FunctionOperatorType.StartsWith, columnName, textValue);
                    }
                    break;
            }
            // Conditions with no case here, and CompatibilityLike with no text, fall back to an
            // equality criterion.
            return CalcColumnFilterCriteriaByValue(column, value, true, IsRoundDateTime(column));
        }
        /// <summary>
        /// Passed to CalcColumnFilterCriteriaByValue as its rounding flag, and required by
        /// TryParseGroup before a two-part range is folded into one equality.
        /// </summary>
        protected abstract bool IsRoundDateTime(TColumn column);
        /// <summary>
        /// Builds every non-empty parse result; isValid is false only for the inverted ordering
        /// comparisons in TryParseBinary.
        /// </summary>
        protected abstract IAutoFilterParseResult<TColumn> Create(TColumn column, ColumnAutoFilterCondition condition, object value, bool isValid = true);
        /// <summary>
        /// Called by GuessColumn only with a non-empty property name; a null return is treated as
        /// no match.
        /// </summary>
        protected abstract TColumn GetColumnByName(string name);
        protected abstract string GetFilterFieldName(TColumn column);
        protected abstract object ConvertValue(TColumn column, object value);
        protected abstract CriteriaOperator CalcColumnFilterCriteriaByValue(TColumn column, object columnValue, bool equal, bool roundDateTime);
        #endregion
        #region GuessColumn
        /// <summary>
        /// Takes the left operand of a binary node when it is a property, else the right; a node
        /// that is not a property, or has an empty name, gives null.
        /// </summary>
        TColumn GuessColumn(CriteriaOperator criteria)
        {
            var binary = criteria as BinaryOperator;
            if (binary != null)
                criteria = binary.LeftOperand is OperandProperty ? binary.LeftOperand : binary.RightOperand;
            var property = criteria as OperandProperty;
            if (property == null)
                return null;
            var columnPropertyName = property.PropertyName;
            if (string.IsNullOrEmpty(columnPropertyName))
                return null;
            return GetColumnByName(columnPropertyName);
        }
        #endregion
        /// <summary>
        /// Leading characters that CompatibilityLike treats as a wildcard prefix to strip.
        /// </summary>
        static char[] wildcardChars = new char[] { '*', '%', '?', '_' };
    }
}
