/*
 * Rewrites filter criteria trees for the filter panel, so that familiar patterns become single
 * nodes. The patterns are a half-open time range, a quarter Between and a run of equality tests on
 * one column. Each wrapper node gives visitors that implement IMapper its own interface. Any other
 * visitor is sent to the expression the node replaced, so evaluation still sees the original
 * criteria. NotReducer pushes a Not into the comparison beneath it. OrReducer finds the columns
 * used in a non-And group and passes the group through a per-column reduce delegate, one column
 * after another; QuartersReducer.Apply and SetReducer.Apply both have the shape that delegate
 * needs. SetReducer keeps a per-level set in its reducer while it walks a group's operands, and
 * attaches the original group only after every operand has been visited.
 */
using CYMENEX.Data;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Data.Helpers;
using CYMENEX.Utils;
using CYMENEX.Utils.Filtering;
using CYMENEX.Utils.Filtering.Internal;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CYMENEX.XtraEditors
{
    public partial class FilterPanel : IFilterCriteriaBindingAware, INotifyPropertyChanged, IFilterPanelDefaultAppearanceProvider, IDisposable
    {
        private static partial class TimeRangeReducer
        {
            private sealed partial class Operator : CriteriaOperator, IRangeOperator
            {
                /// <summary>
                /// Seed for GetHashCode, taken from the type name, so range wrappers hash apart
                /// from other types that have the same fields.
                /// </summary>
                private static int HashSeed = HashCodeHelper.StartGeneric(typeof(Operator).Name);

                /// <summary>
                /// Builds a range from two comparisons in either order; the property is always
                /// taken from the left operand of criteria's comparison. For example, with criteria
                /// Date &lt; b and otherBinary Date &gt;= a, the first test fails and the second
                /// passes, so the result is the range (Date, Date &gt;= a, Date &lt; b). A criteria
                /// that is neither a range wrapper nor a matching pair throws
                /// NotSupportedException.
                /// </summary>
                public static Operator Create(CriteriaOperator criteria, BinaryOperator otherBinary)
                {
                    Operator rangeOperator;
                    // If an earlier call already turned criteria into a range, that same instance
                    // is returned, so repeated calls do not wrap it twice.
                    if (criteria.Is<Operator>(out rangeOperator))
                    {
                        return rangeOperator;
                    }
                    BinaryOperator binary;
                    if (criteria.Is<BinaryOperator>(out binary))
                    {
                        OperandProperty leftOperand = binary.LeftOperand as OperandProperty;
                        if (IsTimeRange(binary, otherBinary))
                        {
                            return new Operator(leftOperand, binary, otherBinary);
                        }
                        if (IsTimeRange(otherBinary, binary))
                        {
                            return new Operator(leftOperand, otherBinary, binary);
                        }
                    }
                    throw new NotSupportedException();
                }

                /// <summary>
                /// Precondition: IsRangeFunction(function) holds, because operands 1 and 2 are read
                /// without a count check. Operands of the wrong kind become null through the as
                /// casts. The function is kept as the original for plain visitors.
                /// </summary>
                public static Operator Create(FunctionOperator function)
                {
                    OperandProperty leftOperand = function.Operands[0] as OperandProperty;
                    OperandValue fromOperand = function.Operands[1] as OperandValue;
                    OperandValue toOperand = function.Operands[2] as OperandValue;
                    return new Operator(leftOperand, fromOperand, toOperand, function);
                }

                /// <summary>
                /// Replaces the caller's criteria in place with the range wrapper and returns it.
                /// It throws through Create when the two comparisons do not form a range.
                /// </summary>
                public static Operator Ensure(ref CriteriaOperator criteria, BinaryOperator binary)
                {
                    Operator rangeOperator;
                    if (!criteria.Is<Operator>(out rangeOperator))
                    {
                        criteria = rangeOperator = Create(criteria, binary);
                    }
                    return rangeOperator;
                }

                /// <summary>
                /// Called after a whole group has been folded into criteria, so that plain visitors
                /// see the group and not only its first comparison. When criteria is not a range
                /// wrapper, nothing is changed.
                /// </summary>
                public static Operator Originate(CriteriaOperator criteria, GroupOperator group)
                {
                    Operator rangeOperator;
                    if (criteria.Is<Operator>(out rangeOperator))
                    {
                        rangeOperator.original = group;
                    }
                    return rangeOperator;
                }

                /// <summary>
                /// Only the half-open shape counts: the lower bound must be &gt;= and the upper
                /// bound must be &lt;. For example, Date &gt;= a and Date &lt; b pass, while Date
                /// &gt; a or Date &lt;= b fail.
                /// </summary>
                internal static bool IsTimeRange(BinaryOperator from, BinaryOperator to)
                {
                    return
                        from.OperatorType == BinaryOperatorType.GreaterOrEqual &&
                        to.OperatorType == BinaryOperatorType.Less;
                }

                /// <summary>
                /// The bounds must be present and ordered by ValueComparer.Default. Equal bounds
                /// pass, so a = b gives an empty but accepted range, and a &gt; b fails.
                /// </summary>
                internal static bool IsTimeRange(OperandValue from, OperandValue to)
                {
                    if (from.ReferenceEqualsNull() || to.ReferenceEqualsNull())
                    {
                        return false;
                    }
                    return ValueComparer.Default.Compare(from.Value, to.Value) <= 0;
                }

                /// <summary>
                /// A Range call counts only with exactly three operands, which are property, from
                /// and to in that order.
                /// </summary>
                internal static bool IsRangeFunction(FunctionOperator function)
                {
                    return
                        function.OperatorType == FunctionOperatorType.Range &&
                        function.Operands.Count == 3;
                }

                /// <summary>
                /// When the range is inverted, plain visitors get a fresh Not around the original
                /// on every read; the stored original itself is never changed.
                /// </summary>
                private CriteriaOperator Source
                {
                    get { return isInvertedCore ? new UnaryOperator(UnaryOperatorType.Not, original) : original; }
                }

                public sealed override void Accept(ICriteriaVisitor visitor)
                {
                    // Plain visitors walk the original expression, negated when the range is
                    // inverted, so evaluation and serialisation see exactly what the wrapper
                    // replaced.
                    Source.Accept(visitor);
                }

                /// <summary>
                /// Mapper visitors handle the range as one IRangeOperator node. Every other typed
                /// visitor walks Source, so an inverted range still evaluates as the negated
                /// original.
                /// </summary>
                public sealed override T Accept<T>(ICriteriaVisitor<T> visitor)
                {
                    IMapper<T> customVisitor = visitor as IMapper<T>;
                    if (customVisitor != null)
                    {
                        return customVisitor.Visit((IRangeOperator)this);
                    }
                    return Source.Accept(visitor);
                }

                /// <summary>
                /// The copy is built uninverted and then inverted again when needed, so it keeps
                /// the inverted state as well as the same bounds and original.
                /// </summary>
                protected sealed override CriteriaOperator CloneCommon()
                {
                    Operator clone = new Operator(property, from, to, original, isRangeFunction);
                    return isInvertedCore ? clone.Invert() : clone;
                }

                /// <summary>
                /// The wrapper equals either another wrapper with the same fields, or a
                /// three-operand Range function whose operands match property, from and to. The
                /// function case counts only when this wrapper was itself built from a Range
                /// function, and in that case inversion is not compared.
                /// </summary>
                public sealed override bool Equals(object obj)
                {
                    if (obj == null || !(obj is CriteriaOperator))
                    {
                        return false;
                    }
                    FunctionOperator function;
                    if (((CriteriaOperator)obj).Is(out function) && IsRangeFunction(function))
                    {
                        return isRangeFunction &&
                            Equals(property, function.Operands[0]) &&
                            Equals(from, function.Operands[1]) &&
                            Equals(to, function.Operands[2]);
                    }
                    // Against another wrapper, all five fields must match, including
                    // isRangeFunction and inversion. So two wrappers built from the same
                    // comparisons, where only one is inverted, are unequal.
                    Operator range;
                    return ((CriteriaOperator)obj).Is(out range) &&
                        (Equals(isRangeFunction, range.isRangeFunction) &&
                        Equals(property, range.property) &&
                        Equals(from, range.from) &&
                        Equals(to, range.to) &&
                        Equals(isInvertedCore, range.isInvertedCore));
                }

                /// <summary>
                /// Only property and bounds go into the hash. Every pair that Equals accepts has
                /// the same values for these, so equal objects hash alike.
                /// </summary>
                public override int GetHashCode()
                {
                    return
                        HashCodeHelper.FinishGeneric(HashSeed, property, from, to);
                }
            }
        }

        /// <summary>
        /// Visitor that removes a Not by rewriting what it wraps. A single shared stateless
        /// instance serves every call.
        /// </summary>
        private sealed class NotReducer : ClientCriteriaLazyPatcherBase.AggregatesCommonProcessingBase
        {
            static readonly IClientCriteriaVisitor<CriteriaOperator> Instance = new NotReducer();

            private NotReducer() { }

            /// <summary>
            /// Null in gives null out; everything else is rewritten by the shared instance.
            /// </summary>
            public static CriteriaOperator Apply(CriteriaOperator value)
            {
                if (value.ReferenceEqualsNull())
                {
                    return null;
                }
                return value.Accept(Instance);
            }

            /// <summary>
            /// The operand is negated by NegationReducer. If that produces a new node, the new node
            /// is visited again, so a Not uncovered by the rewrite is reduced in turn. For example,
            /// Not(Not(Price &lt; 10)) becomes Not(Price &lt; 10), which then becomes Price &gt;=
            /// 10.
            /// </summary>
            public sealed override CriteriaOperator Visit(UnaryOperator unary)
            {
                if (unary.OperatorType == UnaryOperatorType.Not)
                {
                    CriteriaOperator operand = unary.Operand;
                    CriteriaOperator updated = operand.Accept(NegationReducer.Instance);
                    // NegationReducer hands back the same reference when it cannot negate. In that
                    // case the Not stays, because dropping it would change the meaning.
                    if (!ReferenceEquals(operand, updated))
                    {
                        return updated.Accept(this);
                    }
                }
                return unary;
            }

            /// <summary>
            /// Negates a single node: it drops a Not, or flips a comparison to its complement.
            /// Anything else is returned as the same reference, which NotReducer reads as "cannot
            /// negate".
            /// </summary>
            private sealed class NegationReducer : FilterPanel.BaseReducer
            {
                internal static readonly IClientCriteriaVisitor<CriteriaOperator> Instance = new NegationReducer();

                private NegationReducer() { }

                /// <summary>
                /// Not(Not(X)) has X as the node's operand, so returning that operand removes both
                /// negations at once.
                /// </summary>
                protected sealed override CriteriaOperator Reduce(UnaryOperator unary)
                {
                    if (unary.OperatorType == UnaryOperatorType.Not)
                    {
                        return unary.Operand;
                    }
                    return unary;
                }

                /// <summary>
                /// Each comparison is swapped for its exact complement, keeping both operands; for
                /// example, Not(Qty &lt;= 5) becomes Qty &gt; 5.
                /// </summary>
                protected sealed override CriteriaOperator Reduce(BinaryOperator binary)
                {
                    switch (binary.OperatorType)
                    {
                        case BinaryOperatorType.Equal:
                            return new BinaryOperator(binary.LeftOperand, binary.RightOperand, BinaryOperatorType.NotEqual);
                        case BinaryOperatorType.NotEqual:
                            return new BinaryOperator(binary.LeftOperand, binary.RightOperand, BinaryOperatorType.Equal);
                        case BinaryOperatorType.LessOrEqual:
                            return new BinaryOperator(binary.LeftOperand, binary.RightOperand, BinaryOperatorType.Greater);
                        case BinaryOperatorType.Less:
                            return new BinaryOperator(binary.LeftOperand, binary.RightOperand, BinaryOperatorType.GreaterOrEqual);
                        case BinaryOperatorType.Greater:
                            return new BinaryOperator(binary.LeftOperand, binary.RightOperand, BinaryOperatorType.LessOrEqual);
                        case BinaryOperatorType.GreaterOrEqual:
                            return new BinaryOperator(binary.LeftOperand, binary.RightOperand, BinaryOperatorType.Less);
                        // Any other operator type cannot be negated by a swap and comes back as
                        // the same reference.
                        default:
                            return binary;
                    }
                }
            }
        }

        /// <summary>
        /// Runs a caller-supplied per-column reducer over every column that a non-And group refers
        /// to.
        /// </summary>
        private sealed class OrReducer : ClientCriteriaLazyPatcherBase.AggregatesCommonProcessingBase
        {
            /// <summary>
            /// Gets a column name and the current criteria, and returns the rewritten criteria.
            /// </summary>
            private readonly Func<string, CriteriaOperator, CriteriaOperator> reduce;

            public OrReducer(Func<string, CriteriaOperator, CriteriaOperator> reduce)
            {
                this.reduce = reduce;
            }

            public override CriteriaOperator Visit(GroupOperator group)
            {
                // And groups are passed over untouched, because only groups of alternatives are
                // reduced here.
                if (group.OperatorType == GroupOperatorType.And)
                {
                    return group;
                }
                // A HashSet is used so that each column is reduced once, however many operands
                // name it. The reduce calls follow the set's enumeration order, not the order of
                // the operands.
                HashSet<string> columns = new HashSet<string>();
                OperandProperty property;
                foreach (CriteriaOperator op in group.Operands)
                {
                    BinaryOperator binary;
                    // A column is found from the property on the left of a comparison or an In.
                    // For example, Or(A = 1, A = 2, B > 0) gives the columns A and B.
                    if (op.Is(out binary) && binary.LeftOperand.Is(out property))
                    {
                        columns.Add(property.PropertyName);
                        continue;
                    }
                    InOperator @in;
                    if (op.Is(out @in) && @in.LeftOperand.Is(out property))
                    {
                        columns.Add(property.PropertyName);
                        continue;
                    }
                    FunctionOperator function;
                    if (op.Is(out function) && function.Operands.Count > 0)
                    {
                        // For a function, the column is its first operand, or, for a custom
                        // function, its second operand.
                        if (function.Operands[0].Is<OperandProperty>(out property))
                        {
                            columns.Add(property.PropertyName);
                        }
                        else if (CustomFunctionsReducer.IsCustomFunction(function) && function.Operands[1].Is(out property))
                        {
                            columns.Add(property.PropertyName);
                        }
                    }
                }
                // Each reduce call receives the result of the previous one, so the reductions for
                // all columns build up on the same tree.
                CriteriaOperator result = group;
                foreach (string propertyName in columns)
                {
                    result = reduce(propertyName, result);
                }
                return result;
            }

            /// <summary>
            /// A new visitor is made for each call, because it holds the delegate. A null value
            /// gives null.
            /// </summary>
            public static CriteriaOperator Apply(CriteriaOperator value, Func<string, CriteriaOperator, CriteriaOperator> reduce)
            {
                if (value.ReferenceEqualsNull())
                {
                    return null;
                }
                return value.Accept(new OrReducer(reduce));
            }
        }

        /// <summary>
        /// Turns GetQuarter(column) Between constants into a single quarters node for the given
        /// column.
        /// </summary>
        private static class QuartersReducer
        {
            public static CriteriaOperator Apply(string propertyName, CriteriaOperator value)
            {
                if (value.ReferenceEqualsNull())
                {
                    return null;
                }
                // Each call gets its own reducer, bound to propertyName through ColumnReducer.
                return value.Accept(new Reducer(propertyName));
            }

            private sealed class Reducer : FilterPanel.ColumnReducer
            {
                public Reducer(string propertyName)
                    : base(propertyName)
                {
                }

                internal Reducer(Reducer parent)
                    : base(parent)
                {
                }

                /// <summary>
                /// The pattern is matched only when the tested expression is GetQuarter over a
                /// property that Match accepts, and both bounds are constants. Anything else
                /// returns the same Between.
                /// </summary>
                protected override CriteriaOperator Reduce(BetweenOperator between)
                {
                    FunctionOperator function;
                    if (between.TestExpression.Is(out function) && function.OperatorType == FunctionOperatorType.GetQuarter)
                    {
                        OperandProperty property;
                        OperandValue begin;
                        OperandValue end;
                        if (Match(property = function.Operands[0] as OperandProperty) &&
                            between.BeginExpression.Is(out begin) &&
                            between.EndExpression.Is(out end))
                        {
                            return new Operator(property, begin, end, between);
                        }
                    }
                    return between;
                }
            }

            /// <summary>
            /// Stands for a quarter-range filter. The bounds are stored as ints, and the display
            /// names of the quarters are built on first use.
            /// </summary>
            private sealed class Operator : CriteriaOperator, IQuartersOperator
            {
                private static int HashSeed = HashCodeHelper.StartGeneric(typeof(Operator).Name);
                private readonly OperandProperty property;
                private readonly int begin;
                private readonly int end;
                private readonly CriteriaOperator original;
                /// <summary>
                /// Cache of quarter names, filled on the first read of Quarters and never cleared.
                /// This is safe to keep because the bounds are readonly.
                /// </summary>
                private System.Collections.Generic.ICollection<string> quarters;

                internal Operator(OperandProperty property, OperandValue begin, OperandValue end, CriteriaOperator original)
                {
                    this.property = property;
                    this.begin = GetValue(begin);
                    this.end = GetValue(end);
                    this.original = original;
                }

                OperandProperty IQuartersOperator.Property
                {
                    get { return property; }
                }

                /// <summary>
                /// The list is built once and then handed back on every later read.
                /// </summary>
                ICollection<string> IQuartersOperator.Quarters
                {
                    get { return quarters ?? (quarters = EnsureQuarters()); }
                }

                private ICollection<string> EnsureQuarters()
                {
                    List<string> quarters = new List<string>(4);
                    for (int i = 0; i <= 3; i++)
                    {
                        // The steps are the quarter numbers 1, 2, 3 and 4 for i = 0 to 3. A quarter
                        // is listed only when its step lies inside [begin, end], both ends
                        // included. With begin = 2 and end = 3, the steps 2 and 3 match, so the
                        // entries for i = 1 and i = 2 are added.
                        int step = i + 1;
                        if (step >= begin && step <= end)
                        {
                            quarters.Add(FilterUIElementLocalizer.GetString((FilterUIElementLocalizerStringId)(110 + i * 2)));
                        }
                    }
                    return quarters;
                }

                /// <summary>
                /// Plain visitors walk the original Between, so evaluation is the same as before
                /// wrapping.
                /// </summary>
                public sealed override void Accept(ICriteriaVisitor visitor)
                {
                    original.Accept(visitor);
                }

                /// <summary>
                /// Mapper visitors get the IQuartersOperator view; every other typed visitor walks
                /// the original.
                /// </summary>
                public sealed override T Accept<T>(ICriteriaVisitor<T> visitor)
                {
                    IMapper<T> customVisitor = visitor as IMapper<T>;
                    if (customVisitor != null)
                    {
                        return customVisitor.Visit((IQuartersOperator)this);
                    }
                    return original.Accept(visitor);
                }

                /// <summary>
                /// The stored ints are turned back into values, and the constructor reads them
                /// again through GetValue, so the copy has the same bounds. The quarter cache is
                /// not copied and is rebuilt when the copy is first read.
                /// </summary>
                protected sealed override CriteriaOperator CloneCommon()
                {
                    return new Operator(property, (OperandValue)begin, (OperandValue)end, original);
                }

                /// <summary>
                /// The node equals a matching Between, or another quarters node. The original
                /// expression is never compared.
                /// </summary>
                public sealed override bool Equals(object obj)
                {
                    if (obj == null || !(obj is CriteriaOperator))
                    {
                        return false;
                    }
                    BetweenOperator between;
                    Operator range;
                    FunctionOperator function;
                    OperandValue beginValue, endValue;
                    // A raw GetQuarter Between counts only with a one-operand call and constant
                    // bounds. Its bounds are read through GetValue, so an int 2 and a long 2
                    // compare equal.
                    if (((CriteriaOperator)obj).Is(out between) && between.TestExpression.Is(out function) && function.OperatorType == FunctionOperatorType.GetQuarter && function.Operands.Count == 1 &&
                        between.BeginExpression.Is(out beginValue) && between.EndExpression.Is(out endValue))
                    {
                        return Equals(function.Operands[0] as OperandProperty, property) && Equals(GetValue(beginValue), begin) && Equals(GetValue(endValue), end);
                    }
                    // Against another quarters node, the property and both int bounds must match.
                    return
                        ((CriteriaOperator)obj).Is(out range) && (Equals(property, range.property) && Equals(begin, range.begin) && Equals(end, range.end));
                }

                /// <summary>
                /// The hash is built from the same three fields that Equals compares.
                /// </summary>
                public sealed override int GetHashCode()
                {
                    return
                        HashCodeHelper.CalculateGeneric(HashSeed, property, begin, end);
                }

                /// <summary>
                /// The constructor passes OperandValue arguments, so this overload is the one used,
                /// and it unwraps constants into their int value.
                /// </summary>
                private static int GetValue(CriteriaOperator valueExpression)
                {
                    OperandValue constValue;
                    if (!valueExpression.Is(out constValue))
                    {
                        // -1 stands for "no usable number". Every step in EnsureQuarters is at
                        // least 1, so a bound of -1 matches no quarter when it is the end, and
                        // matches all quarters up to end when it is the begin.
                        return -1;
                    }
                    return GetValue(constValue.Value);
                }

                /// <summary>
                /// Gives -1 for null, for the rows-keeper null sentinel and for values that are not
                /// convertible. An int is used as it is. Other IConvertible values go through
                /// Convert.ToInt32, which rounds half to even (2.5 gives 2, 3.5 gives 4) and throws
                /// on overflow or on strings that are not numbers.
                /// </summary>
                private static int GetValue(object value)
                {
                    if (value == null || CheckNullObject(value) == null)
                    {
                        return -1;
                    }
                    if (value is int)
                    {
                        return (int)value;
                    }
                    else
                    {
                        if (typeof(IConvertible).IsAssignableFrom(value.GetType()))
                        {
                            return Convert.ToInt32(value);
                        }
                        return -1;
                    }
                }

                /// <summary>
                /// The shared NullObject sentinel is compared by reference and mapped to null, so
                /// that GetValue treats it like a missing value.
                /// </summary>
                private static object CheckNullObject(object value)
                {
                    if (value != BaseRowsKeeper.NullObject)
                    {
                        return value;
                    }
                    return null;
                }
            }
        }

        private static partial class SetReducer
        {
            /// <summary>
            /// Null gives null; any other criteria is walked by a new reducer for propertyName.
            /// </summary>
            public static CriteriaOperator Apply(string propertyName, CriteriaOperator value)
            {
                if (value.ReferenceEqualsNull())
                {
                    return null;
                }
                return value.Accept(new Reducer(propertyName));
            }

            /// <summary>
            /// Folds the equality and In tests on its column, within one group level, into a single
            /// set held in the set field.
            /// </summary>
            private sealed class Reducer : ColumnReducer
            {
                /// <summary>
                /// Holds the first matching comparison or In as it is. When a second one matches,
                /// it is turned into a set Operator and later matches are added to that. Each
                /// nested group gets its own reducer, so sets never mix across levels.
                /// </summary>
                private CriteriaOperator set;

                public Reducer(string propertyName)
                    : base(propertyName)
                {
                }

                internal Reducer(Reducer parent)
                    : base(parent)
                {
                }

                /// <summary>
                /// Walks the operands inside Enter(group). The base class uses that scope to answer
                /// ExactOrGrouped for the operands. Absorbed operands drop out of the list, and the
                /// rest are kept in order.
                /// </summary>
                protected override CriteriaOperator Reduce(GroupOperator group)
                {
                    bool reduced = false;
                    List<CriteriaOperator> operands = new List<CriteriaOperator>(group.Operands.Count);
                    GroupOperator innerGroup;
                    using (Enter(group))
                    {
                        foreach (CriteriaOperator original in group.Operands)
                        {
                            // A nested group gets a child reducer that shares the column setup, so
                            // its values are not merged into this level's set.
                            ColumnReducer reducer = original.Is(out innerGroup)
                                ? new Reducer(this) : (ColumnReducer)this;
                            CriteriaOperator updated = original.Accept(reducer);
                            // A null result means the operand was absorbed into the set.
                            if (updated == null)
                            {
                                reduced = true;
                            }
                            else
                            {
                                // A nested group that collapsed into a set node counts as a
                                // change.
                                if (updated.Is<Operator>())
                                {
                                    reduced = true;
                                }
                                // A nested group that came back as a different object was
                                // rewritten, so this group must be rebuilt too.
                                if (!innerGroup.ReferenceEqualsNull() && !ReferenceEquals(innerGroup, updated))
                                {
                                    reduced = true;
                                }
                                operands.Add(updated);
                            }
                        }
                    }
                    // Returning the same reference when nothing changed lets callers detect that
                    // nothing was rewritten.
                    if (!reduced)
                    {
                        return group;
                    }
                    // If only one test was absorbed and other operands remain, one value is not
                    // worth a set, so the original group is returned. Any changes made to its
                    // operands during this pass are not kept.
                    if ((set is BinaryOperator || set is InOperator) && operands.Count > 0)
                    {
                        return group;
                    }
                    // Every operand was absorbed, so the set stands for the whole group. Originate
                    // then makes plain visitors see the group itself.
                    if (operands.Count == 0)
                    {
                        return Operator.Originate(set, group);
                    }
                    // The set is placed first, followed by the remaining operands. For example, if
                    // MatchValue accepts A = 1 and A = 2, then Or(A = 1, A = 2, B = 5) becomes
                    // Or(set of A in {1, 2}, B = 5).
                    if (!set.ReferenceEqualsNull())
                    {
                        operands.Insert(0, set);
                    }
                    return new GroupOperator(group.OperatorType, operands);
                }

                protected override CriteriaOperator Reduce(BinaryOperator binary)
                {
                    // When the base class's ExactOrGrouped check for And holds, the comparison is
                    // left in place and not absorbed.
                    if (ExactOrGrouped(GroupOperatorType.And))
                    {
                        return binary;
                    }
                    // The first match is kept as it is; later matches promote the set and add this
                    // right-hand value. Null is returned so the group drops the operand.
                    if (MatchValue(binary, BinaryOperatorType.Equal))
                    {
                        if (set.ReferenceEqualsNull())
                        {
                            set = binary;
                        }
                        else
                        {
                            Operator.Ensure(ref set, binary);
                        }
                        return null;
                    }
                    return binary;
                }

                /// <summary>
                /// Same flow as for comparisons, except that a promoted set gains every value of
                /// the In list.
                /// </summary>
                protected override CriteriaOperator Reduce(InOperator @in)
                {
                    if (ExactOrGrouped(GroupOperatorType.And))
                    {
                        return @in;
                    }
                    if (MatchValues(@in))
                    {
                        if (set.ReferenceEqualsNull())
                        {
                            set = @in;
                        }
                        else
                        {
                            Operator.Ensure(ref set, @in);
                        }
                        return null;
                    }
                    return @in;
                }
            }

            private sealed partial class Operator : CriteriaOperator, ISetOperator
            {
                private readonly OperandProperty property;
                /// <summary>
                /// A SortedSet keeps the values ordered and drops repeats, so A = 1 OR A = 1 yields
                /// one value.
                /// </summary>
                private readonly SortedSet<OperandValue> values;
                /// <summary>
                /// Not readonly, because Originate replaces it with the enclosing group once all of
                /// the group's operands have been folded in.
                /// </summary>
                private CriteriaOperator original;

                private Operator(BinaryOperator binary)
                    : this(binary.LeftOperand as OperandProperty, CreateValues(binary), binary)
                {
                }

                private Operator(InOperator @in)
                    : this(@in.LeftOperand as OperandProperty, CreateValues(@in), @in)
                {
                }

                private Operator(OperandProperty property, SortedSet<OperandValue> values, CriteriaOperator original)
                {
                    this.property = property;
                    this.values = values;
                    this.original = original;
                }

                OperandProperty ISetOperator.Property
                {
                    get { return property; }
                }

                ICollection<OperandValue> ISetOperator.Values
                {
                    get { return values; }
                }

                /// <summary>
                /// An existing set is returned unchanged. A comparison or an In starts a new set
                /// from its values, and anything else throws NotSupportedException.
                /// </summary>
                public static Operator Create(CriteriaOperator criteria)
                {
                    Operator setOperator;
                    if (criteria.Is<Operator>(out setOperator))
                    {
                        return setOperator;
                    }
                    BinaryOperator binary;
                    if (criteria.Is(out binary))
                    {
                        return new Operator(binary);
                    }
                    InOperator @in;
                    if (criteria.Is(out @in))
                    {
                        return new Operator(@in);
                    }
                    throw new NotSupportedException();
                }

                /// <summary>
                /// Promotes criteria to a set in place if needed, then adds the comparison's right
                /// operand. An operand that is not a constant is added as null by the as cast.
                /// </summary>
                public static Operator Ensure(ref CriteriaOperator criteria, BinaryOperator binary)
                {
                    Operator setOperator;
                    if (!criteria.Is<Operator>(out setOperator))
                    {
                        criteria = setOperator = Create(criteria);
                    }
                    setOperator.values.Add(binary.RightOperand as OperandValue);
                    return setOperator;
                }

                /// <summary>
                /// After promotion, every value of the In list is merged in; values already present
                /// stay single.
                /// </summary>
                public static Operator Ensure(ref CriteriaOperator criteria, InOperator @in)
                {
                    Operator setOperator;
                    if (!criteria.Is<Operator>(out setOperator))
                    {
                        criteria = setOperator = Create(criteria);
                    }
                    setOperator.values.UnionWith(CreateValues(@in));
                    return setOperator;
                }

                /// <summary>
                /// When criteria is a set node, the group becomes what plain visitors see;
                /// otherwise nothing is changed.
                /// </summary>
                public static Operator Originate(CriteriaOperator criteria, GroupOperator group)
                {
                    Operator setOperator;
                    if (criteria.Is<Operator>(out setOperator))
                    {
                        setOperator.original = group;
                    }
                    return setOperator;
                }

                public sealed override void Accept(ICriteriaVisitor visitor)
                {
                    original.Accept(visitor);
                }

                /// <summary>
                /// Mapper visitors get the ISetOperator view of column and values; every other
                /// typed visitor walks the original.
                /// </summary>
                public sealed override T Accept<T>(ICriteriaVisitor<T> visitor)
                {
                    IMapper<T> customVisitor = visitor as IMapper<T>;
                    if (customVisitor != null)
                    {
                        return customVisitor.Visit((ISetOperator)this);
                    }
                    return original.Accept(visitor);
                }

                /// <summary>
                /// The copy is given the same SortedSet instance, so values added to one node
                /// through Ensure also appear in the other.
                /// </summary>
                protected sealed override CriteriaOperator CloneCommon()
                {
                    return new Operator(property, values, original);
                }
            }
        }
    }
}
