/*
 * Reduces a filter criteria tree for one column by folding the function calls that test that
 * property inside non-And groups into single composite operators, which still act like the
 * criteria they replace. Each reducer is a visitor: Apply starts it at the root, and group
 * reduction recurses into nested groups through a fresh child reducer that keeps only the column
 * name. Function reduction moves matching calls out of the group into a per-reducer slot. A stack
 * of enclosing group types, pushed and popped around each group walk, decides whether a call may
 * be folded. When a group ends up empty, its collected calls become a composite operator that
 * keeps the group as its original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.XtraEditors;
using CYMENEX.Utils;
using CYMENEX.Utils.Filtering;
using System.IO;

namespace CYMENEX.XtraEditors
{
    public partial class FilterPanel : IFilterCriteriaBindingAware, INotifyPropertyChanged, IFilterPanelDefaultAppearanceProvider,IDisposable
    {
        abstract partial class BaseReducer : IMapper<CriteriaOperator>, IClientCriteriaVisitor<CriteriaOperator>, ICriteriaVisitor<CriteriaOperator> {
            /// <summary>
            /// Mapper entry point for composite custom-function operators; it forwards to the
            /// overridable Reduce so subclasses can handle it like any other node.
            /// </summary>
            CriteriaOperator IMapper<CriteriaOperator>.Visit(ICustomFunctionsOperator customFunctions) {
                return Reduce(customFunctions);
            }
            CriteriaOperator IMapper<CriteriaOperator>.Visit(IStringFunctionsOperator stringFunctions) {
                return Reduce(stringFunctions);
            }
            /// <summary>
            /// Each default Reduce returns its input unchanged, so a subclass overrides only the
            /// node kinds it rewrites and every other part of the tree passes through by reference.
            /// </summary>
            protected virtual CriteriaOperator Reduce(BinaryOperator binary) {
                return binary;
            }
            protected virtual CriteriaOperator Reduce(UnaryOperator unary) {
                return unary;
            }
            protected virtual CriteriaOperator Reduce(GroupOperator group) {
                return group;
            }
            protected virtual CriteriaOperator Reduce(FunctionOperator function) {
                return function;
            }
            protected virtual CriteriaOperator Reduce(BetweenOperator between) {
                return between;
            }
            protected virtual CriteriaOperator Reduce(InOperator @in) {
                return @in;
            }
            protected virtual CriteriaOperator Reduce(JoinOperand join) {
                return join;
            }
            protected virtual CriteriaOperator Reduce(AggregateOperand aggregate) {
                return aggregate;
            }
            /// <summary>
            /// The interface-typed overloads cast back to CriteriaOperator because the composite
            /// operators built by the reducers implement these interfaces while deriving from
            /// CriteriaOperator.
            /// </summary>
            protected virtual CriteriaOperator Reduce(ISetOperator set) {
                return (CriteriaOperator)set;
            }
            protected virtual CriteriaOperator Reduce(IRangeOperator range) {
                return (CriteriaOperator)range;
            }
            protected virtual CriteriaOperator Reduce(IQuartersOperator quarters) {
                return (CriteriaOperator)quarters;
            }
            protected virtual CriteriaOperator Reduce(IDateFunctionsOperator dateFunctions) {
                return (CriteriaOperator)dateFunctions;
            }
            protected virtual CriteriaOperator Reduce(ICustomFunctionsOperator customFunctions) {
                return (CriteriaOperator)customFunctions;
            }
            protected virtual CriteriaOperator Reduce(IStringFunctionsOperator stringFunctions) {
                return (CriteriaOperator)stringFunctions;
            }
        }
        /// <summary>
        /// Adds to the base visitor the column name being reduced and a stack of the group types
        /// currently being walked.
        /// </summary>
        abstract class ColumnReducer : BaseReducer {
            readonly string propertyName;
            /// <summary>
            /// Innermost group type is on top; it is empty when the reducer is visiting outside any
            /// group.
            /// </summary>
            readonly Stack<GroupOperatorType> groupTypes = new Stack<GroupOperatorType>();
            protected ColumnReducer(string propertyName) {
                this.propertyName = propertyName;
            }
            /// <summary>
            /// A child reducer takes only the column name from its parent, so its group stack and
            /// any collected state start empty.
            /// </summary>
            protected ColumnReducer(ColumnReducer parent) {
                this.propertyName = parent.propertyName;
            }
            /// <summary>
            /// Case-insensitive, invariant-culture match on the property name; a null operand (for
            /// example a left operand that is not a property) never matches.
            /// </summary>
            protected bool Match(OperandProperty property) {
                if(CriteriaProcessingExtensions.ReferenceEqualsNull(property)) {
                    return false;
                }
                return string.Equals(property.PropertyName, propertyName, StringComparison.InvariantCultureIgnoreCase);
            }
            /// <summary>
            /// True only for "column &lt;type&gt; constant", with the property on the left and a
            /// plain value on the right.
            /// </summary>
            protected bool MatchValue(BinaryOperator binary, BinaryOperatorType type) {
                return Match(binary.LeftOperand as OperandProperty) && binary.RightOperand is OperandValue && binary.OperatorType == type;
            }
            /// <summary>
            /// Requires every listed operand to be a constant; an empty operand list passes because
            /// All is true on an empty sequence.
            /// </summary>
            protected bool MatchValues(InOperator @in) {
                return Match(@in.LeftOperand as OperandProperty) && @in.Operands.All(x => x is OperandValue);
            }
            /// <summary>
            /// True at the top level or when the innermost group has the given type. The reducers
            /// pass And, so folding happens only directly inside groups of another type.
            /// </summary>
            protected bool ExactOrGrouped(GroupOperatorType type) {
                return groupTypes.Count == 0 || groupTypes.Peek() == type;
            }
            /// <summary>
            /// Callers wrap a group walk in using so the pushed type is popped even if visiting an
            /// operand throws, which keeps the stack balanced.
            /// </summary>
            protected IDisposable Enter(GroupOperator group) {
                return new GroupContext(this, group);
            }
            sealed class GroupContext : IDisposable {
                readonly ColumnReducer reducer;
                internal GroupContext(ColumnReducer reducer, GroupOperator group) {
                    this.reducer = reducer;
                    reducer.groupTypes.Push(group.OperatorType);
                }
                void IDisposable.Dispose() {
                    reducer.groupTypes.Pop();
                    GC.SuppressFinalize(this);
                }
            }
        }
        /// <summary>
        /// Folds calls to registered custom functions of the form Custom(name, column) for the
        /// reduced column.
        /// </summary>
        static class CustomFunctionsReducer {
            /// <summary>
            /// A null tree yields null. Otherwise the result is whatever the root's visit returns,
            /// which may be the original tree when nothing changed.
            /// </summary>
            public static CriteriaOperator Apply(string propertyName, CriteriaOperator value) {
                if(CriteriaProcessingExtensions.ReferenceEqualsNull(value)) {
                    return null;
                }
                return value.Accept(new Reducer(propertyName));
            }
            internal static bool IsCustomFunction(CriteriaOperator @operator) {
                FunctionOperator function;
                return @operator.Is(out function) && IsCustomFunction(function);
            }
            internal static bool IsCustomFunction(FunctionOperator @operator) {
                return IsUnaryCustomFunction(@operator, @operator.OperatorType);
            }
            /// <summary>
            /// A candidate has exactly two operands, and the first must be a constant holding the
            /// function name; whether the second is the column is checked by the reducer.
            /// </summary>
            static bool IsUnaryCustomFunction(FunctionOperator @operator, FunctionOperatorType type) {
                return type == FunctionOperatorType.Custom && @operator.Operands.Count == 2 && @operator.Operands[0] is OperandValue;
            }
            sealed class Reducer : ColumnReducer {
                /// <summary>
                /// Holds the first matching call as a plain FunctionOperator; it is replaced by a
                /// composite Operator once a second call of the same category is merged.
                /// </summary>
                CriteriaOperator customFunctions;
                public Reducer(string propertyName) : base(propertyName) { }
                internal Reducer(Reducer parent) : base(parent) { }
                /// <summary>
                /// Rebuilds a group without the calls that were folded away. A nested group gets
                /// its own reducer, so its calls are collected separately and it returns either
                /// itself, a rewritten group, or a composite.
                /// </summary>
                protected override CriteriaOperator Reduce(GroupOperator group) {
                    var changed = false;
                    var operands = new List<CriteriaOperator>(group.Operands.Count);
                    using(Enter(group)) {
                        foreach(var operand in group.Operands) {
                            GroupOperator nested;
                            var visitor = operand.Is(out nested) ? new Reducer(this) : this;
                            var mapped = operand.Accept(visitor);
                            // A null result means the operand was absorbed into customFunctions,
                            // so it is dropped.
                            if(CriteriaProcessingExtensions.ReferenceEqualsNull(mapped)) {
                                changed = true;
                            }
                            else {
                                // A composite coming back from a nested group, or a nested group
                                // replaced by a new object, also counts as a change.
                                if(mapped.Is<Operator>()) {
                                    changed = true;
                                }
                                if(!CriteriaProcessingExtensions.ReferenceEqualsNull(nested) && !ReferenceEquals(nested, mapped)) {
                                    changed = true;
                                }
                                operands.Add(mapped);
                            }
                        }
                    }
                    // Nothing was absorbed or rewritten, so the same group instance is returned.
                    if(!changed) {
                        return group;
                    }
                    // Only one call was collected and it is still a plain function, while other
                    // operands remain. The group is returned as it was, so a lone call beside
                    // other conditions is not pulled out.
                    if(CustomFunctionsReducer.IsCustomFunction(customFunctions) && operands.Count > 0) {
                        return group;
                    }
                    // Every operand was absorbed, so the whole group collapses into one composite
                    // whose original is this group.
                    if(operands.Count == 0) {
                        return Operator.Originate(customFunctions, group);
                    }
                    // Otherwise the collected call or composite goes first, followed by the
                    // operands that were kept, in a new group of the same type.
                    if(!CriteriaProcessingExtensions.ReferenceEqualsNull(customFunctions)) {
                        operands.Insert(0, customFunctions);
                    }
                    return new GroupOperator(group.OperatorType, operands);
                }
                /// <summary>
                /// Returns null when the call is absorbed, or the call itself when it stays in the
                /// group. Calls at the top level or directly inside an And group are never folded.
                /// </summary>
                protected override CriteriaOperator Reduce(FunctionOperator function) {
                    if(ExactOrGrouped(GroupOperatorType.And)) {
                        return function;
                    }
                    // The first match is stored and removed. Later matches go through Ensure,
                    // which returns null when merged or the call when its category differs,
                    // leaving it in the group.
                    if(IsCustomFunction(function)) {
                        if(CriteriaProcessingExtensions.ReferenceEqualsNull(customFunctions)) {
                            customFunctions = function;
                            return null;
                        }
                        return Operator.Ensure(ref customFunctions, function);
                    }
                    return function;
                }
                bool IsCustomFunction(FunctionOperator function) {
                    return CustomFunctionsReducer.IsCustomFunction(function) && Match(function.Operands[1] as OperandProperty);
                }
            }
            /// <summary>
            /// Composite criteria node standing for several custom-function calls on one property
            /// that share a category; the type names are kept in sorted order.
            /// </summary>
            sealed class Operator : CriteriaOperator, ICustomFunctionsOperator {
                static readonly int HashSeed = HashCodeHelper.StartGeneric(typeof(Operator).Name);
                readonly OperandProperty property;
                readonly SortedSet<string> types;
                readonly FunctionCategory category;
                /// <summary>
                /// The criteria this node replaces: the first call at first, and the whole group
                /// once Originate has run. Plain visitors are sent to it.
                /// </summary>
                CriteriaOperator original;
                Operator(FunctionOperator function) : this(function.Operands[1] as OperandProperty, CreateTypes(function), GetCategory(function), function) { }
                Operator(OperandProperty property, SortedSet<string> types, FunctionCategory category, CriteriaOperator original) {
                    this.property = property;
                    this.types = types;
                    this.original = original;
                    this.category = category;
                }
                OperandProperty ICustomFunctionsOperator.Property {
                    get { return property; }
                }
                ICollection<string> ICustomFunctionsOperator.Types {
                    get { return types; }
                }
                /// <summary>
                /// Returns an existing composite as is and wraps a plain function call; any other
                /// node throws NotSupportedException.
                /// </summary>
                public static Operator Create(CriteriaOperator criteria) {
                    Operator result;
                    if(criteria.Is(out result)) {
                        return result;
                    }
                    FunctionOperator function;
                    if(criteria.Is(out function)) {
                        return new Operator(function);
                    }
                    throw new NotSupportedException();
                }
                /// <summary>
                /// Example: with criteria holding Custom('A', col) and a new Custom('B', col) of
                /// the same category, criteria becomes a composite with types {A, B} and null is
                /// returned. A different category returns the call unchanged.
                /// </summary>
                public static CriteriaOperator Ensure(ref CriteriaOperator criteria, FunctionOperator function) {
                    Operator op;
                    if(!criteria.Is(out op)) {
                        criteria = op = Operator.Create(criteria);
                    }
                    if(op.category == GetCategory(function)) {
                        op.types.Add(GetType(function));
                        return null;
                    }
                    return function;
                }
                /// <summary>
                /// Builds a composite from a single plain call only when the group had one operand.
                /// An existing composite is kept. In both cases the original is set to the group.
                /// When neither applies the result is null.
                /// </summary>
                public static Operator Originate(CriteriaOperator criteria, GroupOperator group) {
                    Operator op;
                    FunctionOperator function;
                    if(!criteria.Is(out op) && group.Operands.Count == 1 && criteria.Is(out function)) {
                        op = new Operator(function);
                    }
                    if(!CriteriaProcessingExtensions.ReferenceEqualsNull(op)) {
                        op.original = group;
                    }
                    return op;
                }
                public sealed override void Accept(ICriteriaVisitor visitor) {
                    original.Accept(visitor);
                }
                /// <summary>
                /// Mappers such as the reducers receive the composite through the interface-typed
                /// Visit. Every other visitor sees the original criteria, so evaluation and
                /// formatting act on the real tree.
                /// </summary>
                public sealed override T Accept<T>(ICriteriaVisitor<T> visitor) {
                    var mapper = visitor as IMapper<T>;
                    if(mapper != null) {
                        return mapper.Visit((ICustomFunctionsOperator)this);
                    }
                    return original.Accept(visitor);
                }
                /// <summary>
                /// The clone is given the same types set and original objects rather than copies.
                /// </summary>
                protected sealed override CriteriaOperator CloneCommon() {
                    return new Operator(property, types, category, original);
                }
                /// <summary>
                /// Equality compares property and type names as sets; category and original are
                /// ignored, so composites built from different groups can be equal.
                /// </summary>
                public override bool Equals(object obj) {
                    if(obj == null || !(obj is CriteriaOperator)) {
                        return false;
                    }
                    Operator other;
                    return ((CriteriaOperator)obj).Is(out other) && (Equals(property, other.property) && types.SetEquals(other.types));
                }
                /// <summary>
                /// Because the set is sorted, the hash does not depend on insertion order: adding B
                /// then A hashes like adding A then B.
                /// </summary>
                public override int GetHashCode() {
                    return HashCodeHelper.FinishGenericList(HashCodeHelper.CombineGeneric(HashSeed, property), types);
                }
                static SortedSet<string> CreateTypes(FunctionOperator function) {
                    return CreateTypes(new[] { GetType(function) });
                }
                static SortedSet<string> CreateTypes(IEnumerable<string> types) {
                    return new SortedSet<string>(types, Comparer<string>.Default);
                }
                /// <summary>
                /// The first operand is the constant function name; its value as text is the stored
                /// type.
                /// </summary>
                static string GetType(FunctionOperator function) {
                    return ((OperandValue)function.Operands[0]).Value.ToString();
                }
                /// <summary>
                /// Looks up the registered custom function by that name. Its category is used only
                /// when it reports a bool result type; otherwise, or when it is not found or not
                /// browsable, the category is FunctionCategory.Custom.
                /// </summary>
                static FunctionCategory GetCategory(FunctionOperator @operator) {
                    OperandValue identifier;
                    if(@operator.Operands[0].Is(out identifier)) {
                        var functionOperator = CriteriaOperator.GetCustomFunction(identifier.Value.ToString()) as ICustomFunctionOperatorBrowsable;
                        if(functionOperator != null && functionOperator.ResultType() == typeof(bool)) {
                            return functionOperator.Category;
                        }
                    }
                    return FunctionCategory.Custom;
                }
            }
        }
        /// <summary>
        /// Same scheme as the custom-function reducer, for built-in functions whose first operand
        /// is the reduced column.
        /// </summary>
        static class DateFunctionsReducer {
            public static CriteriaOperator Apply(string propertyName, CriteriaOperator value) {
                if(CriteriaProcessingExtensions.ReferenceEqualsNull(value)) {
                    return null;
                }
                return value.Accept(new Reducer(propertyName));
            }
            sealed class Reducer : ColumnReducer {
                CriteriaOperator dateFunctions;
                public Reducer(string propertyName) : base(propertyName) { }
                internal Reducer(Reducer parent) : base(parent) { }
                protected override CriteriaOperator Reduce(GroupOperator group) {
                    var changed = false;
                    var operands = new List<CriteriaOperator>(group.Operands.Count);
                    using(Enter(group)) {
                        foreach(var operand in group.Operands) {
                            GroupOperator nested;
                            var visitor = operand.Is(out nested) ? new Reducer(this) : this;
                            var mapped = operand.Accept(visitor);
                            if(ReferenceEquals(mapped, null)) {
                                changed = true;
                            }
                            else {
                                if(mapped.Is<Operator>()) {
                                    changed = true;
                                }
                                if(!CriteriaProcessingExtensions.ReferenceEqualsNull(nested) && !ReferenceEquals(nested, mapped)) {
                                    changed = true;
                                }
                                operands.Add(mapped);
                            }
                        }
                    }
                    if(!changed) {
                        return group;
                    }
                    if(Operator.IsDateFunction(dateFunctions) && operands.Count > 0) {
                        return group;
                    }
                    if(operands.Count == 0) {
                        return Operator.Originate(dateFunctions, group);
                    }
                    if(!CriteriaProcessingExtensions.ReferenceEqualsNull(dateFunctions)) {
                        operands.Insert(0, dateFunctions);
                    }
                    return new GroupOperator(group.OperatorType, operands);
                }
                /// <summary>
                /// Unlike custom functions, every matching call outside And context is absorbed:
                /// there is no category check, so Ensure always merges and this returns null.
                /// </summary>
                protected override CriteriaOperator Reduce(FunctionOperator function) {
                    if(ExactOrGrouped(GroupOperatorType.And)) {
                        return function;
                    }
                    if(IsDateFunction(function)) {
                        if(CriteriaProcessingExtensions.ReferenceEqualsNull(dateFunctions)) {
                            dateFunctions = function;
                        }
                        else {
                            Operator.Ensure(ref dateFunctions, function);
                        }
                        return null;
                    }
                    return function;
                }
                /// <summary>
                /// The column must be the first operand, and the operator type must fall in the
                /// date-function range checked by Operator.IsDateFunction.
                /// </summary>
                bool IsDateFunction(FunctionOperator function) {
                    return Operator.IsDateFunction(function.OperatorType) && Match(function.Operands[0] as OperandProperty);
                }
            }
            /// <summary>
            /// Composite for several date function calls on one property; it stores the operator
            /// types, sorted, instead of function names.
            /// </summary>
            sealed class Operator : CriteriaOperator, IDateFunctionsOperator {
                static readonly int HashSeed = HashCodeHelper.StartGeneric(typeof(Operator).Name);
                readonly OperandProperty property;
                readonly SortedSet<FunctionOperatorType> types;
                CriteriaOperator original;
                Operator(FunctionOperator function) : this(function.Operands[0] as OperandProperty, CreateTypes(function), function) { }
                Operator(OperandProperty property, SortedSet<FunctionOperatorType> types, CriteriaOperator original) {
                    this.property = property;
                    this.types = types;
                    this.original = original;
                }
                OperandProperty IDateFunctionsOperator.Property {
                    get { return property; }
                }
                ICollection<FunctionOperatorType> IDateFunctionsOperator.Types {
                    get { return types; }
                }
                public static Operator Create(CriteriaOperator criteria) {
                    Operator result;
                    if(criteria.Is(out result)) {
                        return result;
                    }
                    FunctionOperator function;
                    if(criteria.Is(out function)) {
                        return new Operator(function);
                    }
                    throw new NotSupportedException();
                }
                /// <summary>
                /// Converts a plain collected call into a composite on first use and adds the new
                /// call's operator type. The returned composite is not used by the reducer.
                /// </summary>
                public static Operator Ensure(ref CriteriaOperator criteria, FunctionOperator function) {
                    Operator op;
                    if(!criteria.Is(out op)) {
                        criteria = op = Operator.Create(criteria);
                    }
                    op.types.Add(function.OperatorType);
                    return op;
                }
                public static Operator Originate(CriteriaOperator criteria, GroupOperator group) {
                    Operator op;
                    FunctionOperator function;
                    if(!criteria.Is(out op) && group.Operands.Count == 1 && criteria.Is(out function)) {
                        op = new Operator(function);
                    }
                    if(!CriteriaProcessingExtensions.ReferenceEqualsNull(op)) {
                        op.original = group;
                    }
                    return op;
                }
                public sealed override void Accept(ICriteriaVisitor visitor) {
                    original.Accept(visitor);
                }
                public sealed override T Accept<T>(ICriteriaVisitor<T> visitor) {
                    var mapper = visitor as IMapper<T>;
                    if(mapper != null) {
                        return mapper.Visit((IDateFunctionsOperator)this);
                    }
                    return original.Accept(visitor);
                }
                protected sealed override CriteriaOperator CloneCommon() {
                    return new Operator(property, types, original);
                }
                public override bool Equals(object obj) {
                    if(obj == null || !(obj is CriteriaOperator)) {
                        return false;
                    }
                    Operator other;
                    return ((CriteriaOperator)obj).Is(out other) && (Equals(property, other.property) && types.SetEquals(other.types));
                }
                public override int GetHashCode() {
                    return HashCodeHelper.FinishGenericList(HashCodeHelper.CombineGeneric(HashSeed, property), types);
                }
                static SortedSet<FunctionOperatorType> CreateTypes(FunctionOperator function) {
                    return CreateTypes(new[] { function.OperatorType });
                }
                static SortedSet<FunctionOperatorType> CreateTypes(IEnumerable<FunctionOperatorType> types) {
                    return new SortedSet<FunctionOperatorType>(types, Comparer<FunctionOperatorType>.Default);
                }
                /// <summary>
                /// Used by the group reduction to detect that only one plain call was collected.
                /// </summary>
                internal static bool IsDateFunction(CriteriaOperator criteria) {
                    FunctionOperator function;
                    return criteria.Is(out function) && IsDateFunction(function.OperatorType);
                }
                /// <summary>
                /// Inclusive bounds on the enum's integer value, so both 72 and 107 count.
                /// </summary>
                internal static bool IsDateFunction(FunctionOperatorType type) {
                    return (int)type >= 72 && (int)type <= 107;
                }
            }
        }
        static partial class DateRangeReducer {
            /// <summary>
            /// Same entry contract as the other reducers: null in gives null out, and otherwise the
            /// root's visit result is returned.
            /// </summary>
            public static CriteriaOperator Apply(string propertyName, CriteriaOperator value) {
                if(CriteriaProcessingExtensions.ReferenceEqualsNull(value)) {
                    return null;
                }
                return value.Accept(new Reducer(propertyName));
            }
            /// <summary>
            /// True only for a date-range composite produced by this reducer that reports a
            /// day-sized range; any other node, including null, gives false.
            /// </summary>
            public static bool IsSameDayRange(CriteriaOperator value) {
                var range = value as Operator;
                return !CriteriaProcessingExtensions.ReferenceEqualsNull(range) && range.IsDayRange;
            }
            /// <summary>
            /// Adds the requirement that the day range is also marked as inverted.
            /// </summary>
            public static bool IsSameDayRangeInverted(CriteriaOperator value) {
                var range = value as Operator;
                return !CriteriaProcessingExtensions.ReferenceEqualsNull(range) && range.IsDayRange && range.IsInverted;
            }
            sealed partial class Reducer : ColumnReducer {
                /// <summary>
                /// Per-reducer slot for the date-range criteria, matching the collected-function
                /// fields of the sibling reducers.
                /// </summary>
                CriteriaOperator dateRange;
            }
        }
    }
}
