/*
 * Collapses filter criteria on one column into range operators, one kind for date values and one
 * for time-of-day values. Each Reducer walks a criteria tree as a visitor. Inside a group it pulls
 * out a >= bound and a < bound on date (or TimeOnly) values, pairs them into an Operator, and puts
 * that Operator first in the rebuilt group. A three-operand Between call becomes an Operator
 * directly. A Not over such a pair becomes either the range with its inverted flag set (a single
 * day, or a single minute) or a Not wrapped around the range. The date Operator keeps the criteria
 * it replaced and passes that to every visitor except IMapper, so evaluation sees the unreduced
 * filter while mappers see the range.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CYMENEX.Data;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors
{
    partial class FilterPanel
    {
        static partial class DateRangeReducer
        {
            sealed partial class Reducer : ColumnReducer
            {
                public Reducer(string propertyName) : base(propertyName) {}
                /// <summary>
                /// Child reducer built from this one. It is used for nested groups and for the
                /// operand of a Not.
                /// </summary>
                internal Reducer(Reducer parent) : base(parent) {}

                protected override CriteriaOperator Reduce(UnaryOperator unary)
                {
                    // Handles Not(A And B). The pair is reduced by a child reducer, and only a
                    // result that is a whole range Operator is taken.
                    if(unary.Operand.Is<GroupOperator>(out var group) && group.OperatorType == GroupOperatorType.And
                        && group.Operands.Count == 2
                        && group.Accept(new Reducer(this)).Is<Operator>(out var range))
                    {
                        // A range covering one day is returned with its inverted flag toggled, so
                        // IsInverted reports it. Any other range keeps an explicit Not around it.
                        if(!range.IsDayRange)
                            return new UnaryOperator(UnaryOperatorType.Not, range);

                        return range.Invert();
                    }

                    // Not(Between(...)) on dates becomes Not(range). It never sets the inverted
                    // flag, even for a single day.
                    if(unary.Operand.Is(out FunctionOperator function) && Operator.IsDateRangeFunction(function)
                        && function.Accept(new Reducer(this)).Is<Operator>(out range))
                    {
                        return new UnaryOperator(UnaryOperatorType.Not, range);
                    }

                    return base.Reduce(unary);
                }

                protected override CriteriaOperator Reduce(GroupOperator group)
                {
                    var modified = false;
                    var operands = new List<CriteriaOperator>(group.Operands.Count);
                    // Operands are visited inside the Enter scope. The result is built only after
                    // that scope is disposed.
                    using(Enter(group))
                    {
                        foreach(var operand in group.Operands)
                        {
                            // A nested group gets its own child reducer, so it pairs bounds only
                            // among its own operands. Sibling comparisons share this reducer, so a
                            // >= in one operand can pair with a < in another.
                            var reducer = operand is GroupOperator g ? new Reducer(this) : this;
                            var result = operand.Accept(reducer);
                            // A null result means the operand was absorbed as a date bound. It is
                            // dropped from the list, and the group counts as changed.
                            if(result is null)
                                modified = true;
                            else
                            {
                                // An Operator result (for example from a Between) also forces the
                                // group to be rebuilt.
                                if(result is Operator)
                                    modified = true;
                                operands.Add(result);
                            }
                        }
                    }

                    if(!modified)
                        return group;

                    // Only one bound was found, or a second bound could not be paired. The
                    // absorbed bound is missing from operands, so returning the untouched group
                    // keeps it. For example, [D] >= x And [E] = 1 stays as it is.
                    if(dateRange is BinaryOperator)
                        return group;

                    // Every operand was absorbed, for example an And of exactly the two bounds.
                    // The group collapses to the range itself, and its original becomes this
                    // group.
                    if(operands.Count == 0)
                        return Operator.Originate(dateRange, group);

                    // Operands remain, so the range is put first. For example, [D] >= a And [E] =
                    // 1 And [D] < b becomes And(range, [E] = 1).
                    if(!dateRange.ReferenceEqualsNull())
                        operands.Insert(0, dateRange);

                    return new GroupOperator(group.OperatorType, operands);
                }

                protected override CriteriaOperator Reduce(BinaryOperator binary)
                {
                    // Comparisons under an Or are never paired, because only an And of two bounds
                    // means a range.
                    if(ExactOrGrouped(GroupOperatorType.Or))
                        return binary;

                    // Once a range has formed, further bounds stay in the group as plain
                    // comparisons.
                    if(dateRange is Operator)
                        return binary;

                    if(MatchDate(binary, BinaryOperatorType.GreaterOrEqual)
                        || MatchDate(binary, BinaryOperatorType.Less))
                    {
                        // The first matching bound is stored and removed from the group. It waits
                        // for its partner.
                        if(dateRange.ReferenceEqualsNull())
                        {
                            dateRange = binary;
                            return null;
                        }

                        var from     = (OperandValue)binary.RightOperand;
                        CYMENEX.Data.Filtering.OperandValue otherBinaryRight;
                        if(dateRange.Is(out BinaryOperator otherBinary) && otherBinary.RightOperand.Is(out otherBinaryRight))
                        {
                            // The stored bound is >= a, the current one is < b, and a <= b. Ensure
                            // replaces the stored bound with a range from a to b, and the current
                            // operand is removed.
                            if(Operator.IsDateRange(otherBinary, binary) && Operator.IsDateRange(otherBinaryRight, from))
                            {
                                Operator.Ensure(ref dateRange, binary);
                                return null;
                            }

                            // Same pairing when the < bound came first. The current >= value must
                            // not exceed the stored < value.
                            if(Operator.IsDateRange(binary, otherBinary) && Operator.IsDateRange(from, otherBinaryRight))
                            {
                                Operator.Ensure(ref dateRange, binary);
                                return null;
                            }
                        }
                    }

                    // Two bounds of the same kind, or from > to, are left alone. The stored bound
                    // stays, and the group later returns unchanged.
                    return binary;
                }
                bool MatchDate(BinaryOperator binary, BinaryOperatorType type) => MatchValue(binary, type) && IsDate(binary);
                /// <summary>
                /// Only DateTime and DateOnly values count as dates here. TimeOnly values go to
                /// TimeRangeReducer.
                /// </summary>
                static bool IsDate(BinaryOperator binary)
                {
                    var value = ((OperandValue)binary.RightOperand).Value;
                    return value is DateTime || value is DateOnly;
                }

                protected override CriteriaOperator Reduce(FunctionOperator function)
                {
                    // Between(prop, from, to) is tested by building the two comparisons it implies
                    // and matching them like ordinary bounds. It is taken only while no bound is
                    // pending.
                    if(Operator.IsDateRangeFunction(function) && dateRange.ReferenceEqualsNull()
                        && MatchDate(new BinaryOperator(function.Operands[0], function.Operands[1], BinaryOperatorType.GreaterOrEqual), BinaryOperatorType.GreaterOrEqual)
                        && MatchDate(new BinaryOperator(function.Operands[0], function.Operands[2], BinaryOperatorType.Less), BinaryOperatorType.Less))
                        return Operator.Create(function);
                    return base.Reduce(function);
                }
            }

            /// <summary>
            /// Range over one date property. It is built either from a &gt;=/&lt; pair, where the
            /// bounds are made inclusive whole days, or from a Between call, where the values are
            /// kept exactly.
            /// </summary>
            sealed class Operator : CriteriaOperator, IRangeOperator
            {
                readonly OperandProperty property;
                readonly OperandValue    from;
                readonly OperandValue    to;
                /// <summary>
                /// Not readonly, because Originate replaces it with the enclosing group when that
                /// group collapses to this range.
                /// </summary>
                CriteriaOperator         original;
                readonly bool            isRangeFunction;

                /// <summary>
                /// The original becomes the And of the two comparisons.
                /// </summary>
                Operator(OperandProperty property, BinaryOperator from, BinaryOperator to)
                    : this(property, from.RightOperand as OperandValue, to.RightOperand as OperandValue, CriteriaOperator.And(from, to) as GroupOperator) {}
                Operator(OperandProperty property, OperandValue from, OperandValue to, FunctionOperator function)
                    : this(property, from, to, function, true) {}
                /// <summary>
                /// The grouped form stores inclusive day bounds rather than the raw values.
                /// </summary>
                Operator(OperandProperty property, OperandValue from, OperandValue to, GroupOperator group)
                    : this(property, GetDateFrom(from), GetDateTo(to), group, false) {}

                /// <summary>
                /// A DateTime loses its time part. For example, day N 08:30 becomes day N 00:00,
                /// and DateOnly passes through.
                /// </summary>
                static    OperandValue GetDateFrom(OperandValue from)
                {
                    var value = from.Value;
                    if(value is DateOnly)
                        return from;
                    return new OperandValue(((DateTime)value).Date);
                }
                /// <summary>
                /// The exclusive upper bound becomes the last day included. For example, &lt; day
                /// N+1 00:00 gives day N, and &lt; day N+1 10:00 also gives day N.
                /// </summary>
                static OperandValue GetDateTo(OperandValue to)
                {
                    var value = to.Value;
                    if(value is DateOnly dateOnly)
                        return new OperandValue(dateOnly.AddDays(-1));

                    var dt    = (DateTime)value;
                    dt        = dt.AddDays(-1);
                    return new OperandValue(dt.Date);
                }
                Operator(OperandProperty property, OperandValue from, OperandValue to, CriteriaOperator original, bool isRangeFunction)
                {
                    this.property        = property;
                    this.from            = from;
                    this.to              = to;
                    this.original        = original;
                    this.isRangeFunction = isRangeFunction;
                }


                #region IRangeOperator
                OperandProperty IRangeOperator.Property => property;
                OperandValue IRangeOperator.From => from;
                OperandValue IRangeOperator.To => to;
                #endregion

                static readonly int HashSeed = HashCodeHelper.StartGeneric(nameof(Operator));
                bool                isInvertedCore;

                /// <summary>
                /// The Between form compares the stored values in full, so the same day with
                /// different times is not a day range. The grouped form compares date parts of the
                /// already-normalized bounds. For example, &gt;= day N 00:00 with &lt; day N+1
                /// 00:00 gives from = to = day N, which is true.
                /// </summary>
                public bool IsDayRange
                {
                    get
                    {
                        if(isRangeFunction)
                        {
                            var f = from.Value;
                            var t = to.Value;
                            if(f is DateOnly pf)
                                return pf == (DateOnly)t;
                            else
                                return (DateTime)f == (DateTime)t;
                        }
                        else
                        {
                            var f = from.Value;
                            var t = to.Value;
                            if(f is DateOnly pf)
                                return pf == (DateOnly)t;
                            else
                            {
                                var dtf = ((DateTime)f).Date;
                                var dtt = ((DateTime)t).Date;
                                return dtf == dtt;
                            }
                        }
                    }
                }

                public bool IsInverted => isInvertedCore;

                /// <summary>
                /// Mutates this instance and returns it, so every holder of the reference sees the
                /// flip.
                /// </summary>
                public Operator Invert()
                {
                    isInvertedCore = !isInvertedCore;
                    return this;
                }

                /// <summary>
                /// Returns an existing range unchanged. Otherwise it orders the stored and new
                /// comparisons so the &gt;= one becomes from, taking the property from the stored
                /// comparison's left operand.
                /// </summary>
                public static Operator Create(CriteriaOperator criteria, BinaryOperator otherBinary)
                {
                    if(criteria.Is(out Operator self))
                        return self;

                    if(criteria.Is(out BinaryOperator binary))
                    {
                        var property    = binary.LeftOperand as OperandProperty;
                        if(IsDateRange(binary, otherBinary))
                            return new Operator(property, binary, otherBinary);
                        if(IsDateRange(otherBinary, binary))
                            return new Operator(property, otherBinary, binary);
                    }

                    // Reached when neither order is a >= then < pair, for example two >= bounds.
                    throw new NotSupportedException();
                }
                public static Operator Create(FunctionOperator function)
                {
                    var property   = function.Operands[0] as OperandProperty;
                    var from       = function.Operands[1] as OperandValue;
                    var to         = function.Operands[2] as OperandValue;
                    return new Operator(property, from, to, function);
                }
                /// <summary>
                /// Turns a pending single bound into a range at most once. The new Operator is
                /// written back through ref, so the reducer's field now holds the range.
                /// </summary>
                public static Operator Ensure(ref CriteriaOperator criteria, BinaryOperator binary)
                {
                    if(!criteria.Is(out Operator dateRange))
                        criteria   = dateRange = Create(criteria, binary);
                    return dateRange;
                }
                /// <summary>
                /// Used when a whole group reduced to the range. It makes that group the original
                /// the range stands for.
                /// </summary>
                public static Operator Originate(CriteriaOperator criteria, GroupOperator group)
                {
                    if(criteria.Is(out Operator operand))
                        operand.original = group;
                    return operand;
                }

                #region CriteriaOperator
                /// <summary>
                /// Visitors other than IMapper see the original criteria, negated when the range is
                /// inverted. Evaluation and serialization therefore behave as if no reduction happened.
                /// </summary>
                CriteriaOperator Source => isInvertedCore ? new UnaryOperator(UnaryOperatorType.Not, original) : original;
                /// <summary>
                /// Non-generic visitors always walk the original criteria (negated if inverted),
                /// never this node.
                /// </summary>
                public sealed override void Accept(ICriteriaVisitor visitor) => Source.Accept(visitor);
                /// <summary>
                /// Only IMapper visitors see the range itself. Every other visitor gets Source, so
                /// results match the unreduced criteria.
                /// </summary>
                public sealed override T   Accept<T>(ICriteriaVisitor<T> visitor)
                {
                    switch (visitor)
                    {
                        case IMapper<T> mapper:
                            return mapper.Visit(this);
                        default:
                            return Source.Accept(visitor);
                    }
                }
                /// <summary>
                /// The copy starts uninverted. Invert then flips it, so the clone keeps the
                /// inverted state.
                /// </summary>
                protected sealed override CriteriaOperator CloneCommon() => isInvertedCore ? new Operator(property, from, to, original, isRangeFunction).Invert() : new Operator(property, from, to, original, isRangeFunction);
                #endregion

                /// <summary>
                /// Compares equal to a Between call with the same three operands, as long as this
                /// range was built from Between.
                /// </summary>
                public sealed override bool Equals(object obj)
                {
                    if(obj is null || obj is not CriteriaOperator)
                        return false;
                    if(((CriteriaOperator)obj).Is(out FunctionOperator function) && IsDateRangeFunction(function))
                    {
                        return isRangeFunction
                            && Equals(property,  function.Operands[0])
                            && Equals(from,      function.Operands[1])
                            && Equals(to,        function.Operands[2]);
                    }
                    // Two ranges are equal only when kind, property, both bounds and inverted
                    // state all match.
                    return ((CriteriaOperator)obj).Is(out Operator range)
                            && (Equals(isRangeFunction,  range.isRangeFunction)
                            && Equals(property,          range.property)
                            && Equals(from,              range.from)
                            && Equals(to,                range.to)
                            && Equals(isInvertedCore,    range.isInvertedCore)
                            );
                }

                /// <summary>
                /// Hashes only the property and bounds, a subset of what Equals checks, so equal
                /// ranges still get equal hashes.
                /// </summary>
                public override int GetHashCode() => HashCodeHelper.FinishGeneric(HashSeed, property, from, to);
                #region Equality
                internal static bool IsDateRange(BinaryOperator from, BinaryOperator to)
                {
                    // Order matters: the first comparison must be >= and the second <.
                    return from.OperatorType == BinaryOperatorType.GreaterOrEqual && to.OperatorType == BinaryOperatorType.Less;
                }
                internal static bool IsDateRange(OperandValue from, OperandValue to)
                {
                    // Equal bounds count as a range, and a null value never does.
                    if(from.ReferenceEqualsNull() || to.ReferenceEqualsNull())
                        return false;
                    return ValueComparer.Default.Compare(from.Value, to.Value) <= 0;
                }
                /// <summary>
                /// Only a Between with exactly three operands (property, from, to) counts as a
                /// range call.
                /// </summary>
                internal static bool IsDateRangeFunction(FunctionOperator function)
                {
                    return function.OperatorType == FunctionOperatorType.Between && function.Operands.Count == 3;
                }
                #endregion
            }
        }
        static partial class TimeRangeReducer
        {
            /// <summary>
            /// A null criteria yields null. Otherwise a fresh Reducer rewrites the tree, so no
            /// state carries over between calls.
            /// </summary>
            public static CriteriaOperator Apply(string propertyName, CriteriaOperator value)
            {
                if(value.ReferenceEqualsNull())
                    return null;
                var reducer = new Reducer(propertyName);
                var result  = value.Accept(reducer);
                return result;
            }

            /// <summary>
            /// True only for a time range whose bounds share hour and minute. A Not-wrapped range
            /// is a UnaryOperator and does not count.
            /// </summary>
            public static bool IsSameMinuteRange(CriteriaOperator value)
            {
                var selfOperator = value as Operator;
                return !selfOperator.ReferenceEqualsNull() && selfOperator.IsSameMinuteRange;
            }
            /// <summary>
            /// True for the inverted single-minute form produced by the Not(A And B) case.
            /// </summary>
            public static bool IsSameMinuteRangeInverted(CriteriaOperator value)
            {
                var selfOperator = value as Operator;
                return !selfOperator.ReferenceEqualsNull() && selfOperator.IsSameMinuteRange && selfOperator.IsInverted;
            }

            /// <summary>
            /// Same pairing rules as the date reducer, but on TimeOnly values with minute
            /// granularity instead of days.
            /// </summary>
            sealed class Reducer : ColumnReducer
            {
                /// <summary>
                /// Holds the first unpaired time bound, then the paired range. Every new Reducer,
                /// including the child reducers used for nested groups and Not operands, starts
                /// with null.
                /// </summary>
                CriteriaOperator TimeRange = null;

                public Reducer(string propertyName) : base(propertyName) {}
                internal Reducer(Reducer parent) : base(parent) {}

                protected override CriteriaOperator Reduce(UnaryOperator unary)
                {
                    if(unary.Operand.Is(out GroupOperator group) && group.OperatorType == GroupOperatorType.And
                        && group.Operands.Count == 2
                        && group.Accept(new Reducer(this)).Is<Operator>(out var range))
                    {
                        // A Not over a single-minute range is kept as the range with its inverted
                        // flag toggled. A wider range keeps an explicit Not.
                        if(!range.IsSameMinuteRange)
                            return new UnaryOperator(UnaryOperatorType.Not, range);

                        return range.Invert();
                    }

                    if(unary.Operand.Is(out FunctionOperator function)
                        && Operator.IsRangeFunction(function)
                        && function.Accept(new Reducer(this)).Is<Operator>(out range))
                    {
                        return new UnaryOperator(UnaryOperatorType.Not, range);
                    }

                    return base.Reduce(unary);
                }

                protected override CriteriaOperator Reduce(GroupOperator group)
                {
                    var modified = false;
                    var operands = new List<CriteriaOperator>(group.Operands.Count);
                    using(Enter(group))
                    {
                        foreach(var operand in group.Operands)
                        {
                            var reducer = operand is GroupOperator g ? new Reducer(this) : this;
                            var result  = operand.Accept(reducer);
                            if(result.ReferenceEqualsNull())
                                modified = true;
                            else
                            {
                                if(result is Operator)
                                    modified = true;
                                operands.Add(result);
                            }
                        }
                    }

                    if(!modified)
                        return group;

                    // One bound was absorbed but never paired, so the original group is returned
                    // to keep it.
                    if(TimeRange is BinaryOperator)
                        return group;

                    // Both bounds were the whole group, so the range stands for the group.
                    if(operands.Count == 0)
                        return Operator.Originate(TimeRange, group);

                    if(!TimeRange.ReferenceEqualsNull())
                        operands.Insert(0, TimeRange);

                    return new GroupOperator(group.OperatorType, operands);
                }
                protected override CriteriaOperator Reduce(BinaryOperator binary)
                {
                    if(ExactOrGrouped(GroupOperatorType.Or))
                        return binary;

                    // Only one range forms per reducer. Later time comparisons stay in the group.
                    if(TimeRange is Operator)
                        return binary;

                    if(MatchTime(binary, BinaryOperatorType.GreaterOrEqual)
                        || MatchTime(binary, BinaryOperatorType.Less))
                    {
                        if(TimeRange.ReferenceEqualsNull())
                        {
                            // First time bound, held back from the group until a partner arrives.
                            TimeRange = binary;
                            return null;
                        }

                        var from     = (OperandValue)binary.RightOperand;
                        OperandValue otherBinaryRight;
                        if(TimeRange.Is(out BinaryOperator otherBinary) && otherBinary.RightOperand.Is(out otherBinaryRight))
                        {
                            if(Operator.IsTimeRange(otherBinary, binary) && Operator.IsTimeRange(otherBinaryRight, from))
                            {
                                Operator.Ensure(ref TimeRange, binary);
                                return null;
                            }

                            // The < bound came first. The current >= value must not be later than
                            // it.
                            if(Operator.IsTimeRange(binary, otherBinary) && Operator.IsTimeRange(from, otherBinaryRight))
                            {
                                Operator.Ensure(ref TimeRange, binary);
                                return null;
                            }
                        }
                    }

                    return binary;
                }
                bool MatchTime(BinaryOperator binary, BinaryOperatorType type) => MatchValue(binary, type) && IsTime(binary);
                static bool IsTime(BinaryOperator binary)
                {
                    // Only TimeOnly values are treated as times.
                    return ((OperandValue)binary.RightOperand).Value is TimeOnly;
                }

                protected override CriteriaOperator Reduce(FunctionOperator function)
                {
                    // Between over TimeOnly values becomes a range only while no bound is pending
                    // and both implied comparisons match.
                    if(Operator.IsRangeFunction(function) && TimeRange.ReferenceEqualsNull()
                        && MatchTime(new BinaryOperator(function.Operands[0], function.Operands[1], BinaryOperatorType.GreaterOrEqual), BinaryOperatorType.GreaterOrEqual)
                        && MatchTime(new BinaryOperator(function.Operands[0], function.Operands[2], BinaryOperatorType.Less), BinaryOperatorType.Less))
                        return Operator.Create(function);
                    return base.Reduce(function);
                }
            }

            sealed partial class Operator : CriteriaOperator, IRangeOperator
            {
                readonly OperandProperty property;
                readonly OperandValue    from;
                readonly OperandValue    to;
                CriteriaOperator         original;
                readonly bool            isRangeFunction;

                Operator(OperandProperty property, BinaryOperator from, BinaryOperator to)
                    : this(property, from.RightOperand as OperandValue, to.RightOperand as OperandValue, CriteriaOperator.And(from, to) as GroupOperator) {}
                Operator(OperandProperty property, OperandValue from, OperandValue to, FunctionOperator function)
                    : this(property, from, to, function, true) {}
                /// <summary>
                /// The grouped form normalizes both bounds together, because each bound depends on
                /// the distance between the two.
                /// </summary>
                Operator(OperandProperty property, OperandValue from, OperandValue to, GroupOperator group)
                    : this(property, GetTimeFrom(from, to), GetTimeTo(from, to), group, false) {}

                /// <summary>
                /// TimeOnly subtraction measures forward around the clock, so a to earlier than
                /// from gives almost 24 hours. When the bounds are at most one minute apart, from
                /// snaps to the start of its minute. For example, 10:15:00 to 10:16:00 gives
                /// 10:15:00, while wider spans keep hour, minute and second of from.
                /// </summary>
                static OperandValue GetTimeFrom(OperandValue from, OperandValue to)
                {
                    var fromTime = (TimeOnly)from.Value;
                    var toTime   = (TimeOnly)to.Value;
                    if(Math.Abs((toTime - fromTime).TotalMinutes) <= 1)
                        return new OperandValue(new TimeOnly(fromTime.Hour, fromTime.Minute, 0));
                    return new OperandValue(new TimeOnly(fromTime.Hour, fromTime.Minute, fromTime.Second));
                }
                /// <summary>
                /// For a span of at most one minute, to becomes second 59 of from's minute. For
                /// example, 10:15:00 to 10:16:00 gives 10:15:59. Otherwise to keeps its own hour,
                /// minute and second, dropping fractions.
                /// </summary>
                static OperandValue GetTimeTo(OperandValue from, OperandValue to)
                {
                    var fromTime = (TimeOnly)from.Value;
                    var toTime   = (TimeOnly)to.Value;
                    if(Math.Abs((toTime - fromTime).TotalMinutes) <= 1)
                        return new OperandValue(new TimeOnly(fromTime.Hour, fromTime.Minute, 59));
                    return new OperandValue(new TimeOnly(toTime.Hour, toTime.Minute, toTime.Second));
                }

                Operator(OperandProperty property, OperandValue from, OperandValue to, CriteriaOperator original, bool isRangeFunction)
                {
                    this.property        = property;
                    this.from            = from;
                    this.to              = to;
                    this.original        = original;
                    this.isRangeFunction = isRangeFunction;
                }

                #region IRangeOperator
                OperandProperty IRangeOperator.Property => property;
                OperandValue IRangeOperator.From => from;
                OperandValue IRangeOperator.To => to;
                #endregion

                /// <summary>
                /// Seconds are ignored. For example, 10:15:00 to 10:15:59 counts as one minute, but
                /// 10:15 to 11:15 does not, because the hours differ.
                /// </summary>
                public bool IsSameMinuteRange
                {
                    get
                    {
                        var left  = from.Value;
                        var right = to.Value;
                        var tlh   = ((TimeOnly)left).Hour;
                        var trh   = ((TimeOnly)right).Hour;
                        var tlm   = ((TimeOnly)left).Minute;
                        var trm   = ((TimeOnly)right).Minute;
                        return tlh == trh && tlm == trm;
                    }
                }
                public bool IsInverted => isInvertedCore;
                bool        isInvertedCore;

                /// <summary>
                /// Flips the flag on this same instance and returns it, so the Not case can hand
                /// back the range itself.
                /// </summary>
                public Operator Invert()
                {
                    isInvertedCore = !isInvertedCore;
                    return this;
                }
            }
        }
    }
}
