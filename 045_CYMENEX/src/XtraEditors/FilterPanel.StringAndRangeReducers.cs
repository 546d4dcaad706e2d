/*
 * Collapses the filter criteria for one column into compact operators: a set of strings matched by
 * one string function, or a range between two bounds. StringFunctionsReducer runs six visitor
 * passes, one per function type and polarity. Each pass folds sibling functions on the named
 * property into one operator. RangeReducer folds a pair of bound comparisons, or a range function,
 * into a range operator. Each operator keeps its source criteria as its original and hands plain
 * visitors to it, so code that does not know these operators still sees the original tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYMENEX.Data;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Utils;
using CYMENEX.Utils.Filtering;

namespace CYMENEX.XtraEditors {
	public partial class FilterPanel : IFilterCriteriaBindingAware, INotifyPropertyChanged, IFilterPanelDefaultAppearanceProvider, IDisposable {
		static partial class SetReducer {
			sealed partial class Operator : CriteriaOperator, ISetOperator {
				/// <summary>
				/// Seeded from the type name, so that operators of different kinds with equal
				/// contents tend to hash apart.
				/// </summary>
				static int HashSeed = HashCodeHelper.StartGeneric(typeof(Operator).Name);
				/// <summary>
				/// Matches another set operator, or an InOperator on the same property whose
				/// OperandValue operands form the same set. This lets an In criteria compare equal
				/// to its reduced form.
				/// </summary>
				public override bool Equals(object obj) {
					if(obj == null || !(obj is CriteriaOperator))
						return false;
					if(((CriteriaOperator)obj).Is(out InOperator @in))
						return object.Equals(property, @in.LeftOperand as OperandProperty) && values.SetEquals(CreateValues(@in));
					return ((CriteriaOperator)obj).Is(out Operator o) && object.Equals(property, o.property) && values.SetEquals(o.values);
				}
				public override int GetHashCode() {
					return HashCodeHelper.FinishGenericList(HashCodeHelper.CombineGeneric(HashSeed, property), values);
				}
				static SortedSet<OperandValue> CreateValues(BinaryOperator binary) {
					return CreateValues(new[] { binary.RightOperand as OperandValue });
				}
				static SortedSet<OperandValue> CreateValues(InOperator @in) {
					return CreateValues(@in.Operands.OfType<OperandValue>());
				}
				/// <summary>
				/// The comparer makes the set ignore order and drop duplicate values, so In(a, b,
				/// a) and In(b, a) give equal sets.
				/// </summary>
				static SortedSet<OperandValue> CreateValues(IEnumerable<OperandValue> values) {
					return new SortedSet<OperandValue>(values, ValuesComparer.Instance);
				}
				sealed class ValuesComparer : IComparer<OperandValue> {
					public static readonly IComparer<OperandValue> Instance = new ValuesComparer();
					ValuesComparer() { }
					/// <summary>
					/// A null entry, such as a right operand that is not an OperandValue, throws
					/// NotSupportedException, so the set cannot be built from it.
					/// </summary>
					public int Compare(OperandValue x, OperandValue y) {
						if(x.ReferenceEqualsNull() || y.ReferenceEqualsNull())
							throw new NotSupportedException();
						if(ReferenceEquals(x, y))
							return 0;
						// Values are compared through ValueComparer.TypeInvariant, so two distinct
						// OperandValue instances with equal values count as one set member.
						return ValueComparer.TypeInvariant.Compare(x.Value, y.Value);
					}
				}
			}
		}
		static class StringFunctionsReducer {
			/// <summary>
			/// A null criteria yields null. Each pass runs on the output of the pass before it, in
			/// the order StartsWith, Contains, EndsWith, with the plain pass before the negated
			/// one.
			/// </summary>
			public static CriteriaOperator Apply(string propertyName, CriteriaOperator value) {
				if(value.ReferenceEqualsNull())
					return null;
				value = value.Accept(new Reducer(propertyName, FunctionOperatorType.StartsWith, false));
				value = value.Accept(new Reducer(propertyName, FunctionOperatorType.StartsWith, true));
				value = value.Accept(new Reducer(propertyName, FunctionOperatorType.Contains, false));
				value = value.Accept(new Reducer(propertyName, FunctionOperatorType.Contains, true));
				value = value.Accept(new Reducer(propertyName, FunctionOperatorType.EndsWith, false));
				value = value.Accept(new Reducer(propertyName, FunctionOperatorType.EndsWith, true));
				return value;
			}
			/// <summary>
			/// One pass for a single function type and polarity. Within a group, matches build up
			/// in stringFunctions, and inversionParent marks the Not being visited.
			/// </summary>
			sealed class Reducer : ColumnReducer {
				readonly FunctionOperatorType type;
				readonly bool useInversion;
				/// <summary>
				/// Set only while the operand of a matching Not is visited, and cleared in finally,
				/// so later functions are never treated as negated.
				/// </summary>
				UnaryOperator inversionParent;
				/// <summary>
				/// Null until the first match, then that FunctionOperator, and from the second
				/// match an Operator built by Ensure.
				/// </summary>
				CriteriaOperator stringFunctions;
				public Reducer(string propertyName, FunctionOperatorType type, bool useInversion) : base(propertyName) {
					this.type = type;
					this.useInversion = useInversion;
				}
				/// <summary>
				/// Nested groups get a fresh reducer, so their matches never merge with the parent
				/// group's. Function type and polarity are inherited.
				/// </summary>
				internal Reducer(Reducer parent) : base(parent) {
					type = parent.type;
					useInversion = parent.useInversion;
				}
				protected override CriteriaOperator Reduce(GroupOperator group) {
					bool useSpecific = false;
					var reduced = new List<CriteriaOperator>(group.Operands.Count);
					using(Enter(group)) {
						foreach(CriteriaOperator operand in group.Operands) {
							// Non-group operands share this reducer, so their matches build up in
							// the same stringFunctions.
							var reducer = operand.Is(out GroupOperator nested) ? new Reducer(this) : this;
							var value = operand.Accept(reducer);

							// Null means the operand was absorbed into stringFunctions.
							if(value == null)
								useSpecific = true;
							else {
								if(value.Is<Operator>())
									useSpecific = true;
								// A nested group that came back as a different object had
								// something reduced inside it.
								if(!nested.ReferenceEqualsNull() && !ReferenceEquals(nested, value))
									useSpecific = true;

								reduced.Add(value);
							}
						}
					}

					// Nothing was absorbed or changed, so the same group instance is returned.
					if(!useSpecific)
						return group;
					// One lone match beside other conditions is not collapsed. For example,
					// And(StartsWith([Name],'a'), [Age] > 5) stays as it is.
					if(Operator.IsStringFunction(stringFunctions, type) && reduced.Count > 0)
						return group;

					// Every operand was absorbed, so the whole group is replaced by one operator.
					// In the plain pass it keeps the group as its original; in the inverted pass
					// the group holds the negated matches, so the operator keeps the Or of the
					// plain matches and is wrapped in Not.
					if(reduced.Count == 0) {
						var stringFunctionsOperator = useInversion ? Operator.Create(stringFunctions) : Operator.Originate(stringFunctions, group);
						if(!useInversion)
							return stringFunctionsOperator;
						return stringFunctionsOperator.Not();
					}

					// When some operands remain, the merged matches go first, negated in the
					// inverted pass, and the group keeps its type.
					if(!stringFunctions.ReferenceEqualsNull())
						reduced.Insert(0, useInversion ? stringFunctions.Not() : stringFunctions);
					return new GroupOperator(group.OperatorType, reduced);
				}
				protected override CriteriaOperator Reduce(UnaryOperator unary) {
					// Only a Not over a function of this pass's type is looked into. Any other
					// unary is kept whole.
					if(useInversion && unary.OperatorType == UnaryOperatorType.Not && Operator.IsStringFunction(unary.Operand, type)) {
						CriteriaOperator value;
						try {
							inversionParent = unary;
							value = unary.Operand.Accept(this);
						}
						finally {
							inversionParent = null;
						}
						return value;
					}
					return unary;
				}
				protected override CriteriaOperator Reduce(FunctionOperator function) {
					// This local shadows the field. It is true only for the exact operand of the
					// current Not.
					bool useInversion = this.useInversion && !inversionParent.ReferenceEqualsNull() && function.Equals(inversionParent.Operand);
					// If the ExactOrGrouped check passes, the function is kept as it was: the Not
					// itself when negated, so the negation is not lost.
					if(ExactOrGrouped(useInversion ? GroupOperatorType.Or : GroupOperatorType.And)) {
						if(!useInversion)
							return function;
						return inversionParent;
					}
					// A matching function is absorbed, and null tells the enclosing group it was
					// taken.
					if(IsStringFunction(function)) {
						if(stringFunctions.ReferenceEqualsNull())
							stringFunctions = function;
						else
							Operator.Ensure(ref stringFunctions, function, useInversion);
						return null;
					}
					if(!useInversion)
						return function;
					return inversionParent;
				}
				/// <summary>
				/// A match needs this pass's type, exactly two operands, this column's property
				/// first and a string OperandValue second. StartsWith([Name],'ab') matches;
				/// StartsWith([Name],5) does not.
				/// </summary>
				bool IsStringFunction(FunctionOperator function) {
					return function.OperatorType == type && function.Operands.Count == 2 && Match(function.Operands[0] as OperandProperty)
						&& function.Operands[1].Is(out OperandValue value) && value.Value is string;
				}
			}
			/// <summary>
			/// Holds the property, function type and sorted strings, and keeps the criteria it
			/// replaced as original for visiting.
			/// </summary>
			sealed class Operator : CriteriaOperator, IStringFunctionsOperator {
				static int HashSeed = HashCodeHelper.StartGeneric(typeof(Operator).Name);
				readonly OperandProperty property;
				readonly FunctionOperatorType type;
				readonly SortedSet<string> values;
				CriteriaOperator original;
				Operator(FunctionOperator function) : this(function.Operands[0] as OperandProperty, function.OperatorType, CreateValues(function), function) { }
				Operator(OperandProperty property, FunctionOperatorType type, SortedSet<string> values, CriteriaOperator original) {
					this.property = property;
					this.type = type;
					this.values = values;
					this.original = original;
				}
				static SortedSet<string> CreateValues(FunctionOperator function) {
					return new SortedSet<string> { (function.Operands[1] as OperandValue).Value as string };
				}
				OperandProperty IStringFunctionsOperator.Property { get { return property; } }
				FunctionOperatorType IStringFunctionsOperator.Type { get { return type; } }
				/// <summary>
				/// Each read builds a new list of new OperandValue objects, so editing it does not
				/// change the operator.
				/// </summary>
				ICollection<OperandValue> IStringFunctionsOperator.Values { get { return new List<OperandValue>(values.Select(x => new OperandValue(x))); } }
				/// <summary>
				/// Returns an existing operator, wraps a single function, or throws
				/// NotSupportedException for anything else.
				/// </summary>
				public static Operator Create(CriteriaOperator criteria) {
					if(criteria.Is(out Operator o))
						return o;
					if(criteria.Is(out FunctionOperator function))
						return new Operator(function);
					throw new NotSupportedException();
				}
				/// <summary>
				/// The first call turns criteria into an Operator. A repeated string leaves the set
				/// unchanged, but its function is still added to original.
				/// </summary>
				public static Operator Ensure(ref CriteriaOperator criteria, FunctionOperator function, bool useInversion) {
					if(!criteria.Is(out Operator o))
						criteria = o = Create(criteria);
					string value = (function.Operands[1] as OperandValue).Value as string;
					o.values.Add(value);
					// Negated and plain matches are both joined with Or; negated ones are wrapped
					// in Not by the caller. Once the original is a group, further functions are
					// appended to that same group.
					if(!o.original.Is(out GroupOperator group)) {
						if(useInversion)
							o.original = CriteriaOperator.Or(o.original, function);
						else
							o.original = CriteriaOperator.Or(o.original, function);
					}
					else
						group.Operands.Add(function);
					return o;
				}
				/// <summary>
				/// Returns null when criteria is not an Operator and the group does not hold
				/// exactly one function.
				/// </summary>
				public static Operator Originate(CriteriaOperator criteria, GroupOperator group) {
					if(!criteria.Is(out Operator o) && group.Operands.Count == 1 && criteria.Is(out FunctionOperator function))
						o = new Operator(function);
					if(!o.ReferenceEqualsNull())
						o.original = group;
					return o;
				}
				public sealed override void Accept(ICriteriaVisitor visitor) {
					original.Accept(visitor);
				}
				/// <summary>
				/// Visitors implementing IMapper&lt;T&gt; receive the operator itself; all others
				/// visit original.
				/// </summary>
				public sealed override T Accept<T>(ICriteriaVisitor<T> visitor) {
					if(visitor is IMapper<T> mapper)
						return mapper.Visit(this);
					return original.Accept(visitor);
				}
				/// <summary>
				/// The clone is handed the same values set and original instances as this operator.
				/// </summary>
				protected sealed override CriteriaOperator CloneCommon() {
					return new Operator(property, type, values, original);
				}
				/// <summary>
				/// The original is ignored, so matches gathered in a different order, such as 'a'
				/// then 'b' versus 'b' then 'a', still compare equal.
				/// </summary>
				public override bool Equals(object obj) {
					if(obj == null || !(obj is CriteriaOperator))
						return false;
					return ((CriteriaOperator)obj).Is(out Operator o) && object.Equals(property, o.property) && type == o.type && values.SetEquals(o.values);
				}
				public override int GetHashCode() {
					return HashCodeHelper.FinishGenericList(HashCodeHelper.CombineGeneric(HashSeed, property, (int)type), values);
				}
				/// <summary>
				/// Checks only the function type, not its operands.
				/// </summary>
				internal static bool IsStringFunction(CriteriaOperator criteria, FunctionOperatorType type) {
					return criteria.Is(out FunctionOperator function) && function.OperatorType == type;
				}
			}
		}
		static partial class RangeReducer {
			/// <summary>
			/// A null criteria yields null; one pass does all the range folding.
			/// </summary>
			public static CriteriaOperator Apply(string propertyName, CriteriaOperator value) {
				if(value.ReferenceEqualsNull())
					return null;
				return value.Accept(new Reducer(propertyName));
			}
			/// <summary>
			/// range is null, then a pending bound (BinaryOperator), then a completed range
			/// Operator.
			/// </summary>
			sealed class Reducer : ColumnReducer {
				CriteriaOperator range;
				public Reducer(string propertyName) : base(propertyName) { }
				internal Reducer(Reducer parent) : base(parent) { }
				protected override CriteriaOperator Reduce(GroupOperator group) {
					bool useSpecific = false;
					var reduced = new List<CriteriaOperator>(group.Operands.Count);
					using(Enter(group)) {
						foreach(CriteriaOperator operand in group.Operands) {
							// Nested groups get a fresh reducer, so a bound pending in the parent
							// never pairs with one inside the group.
							var reducer = operand.Is<GroupOperator>() ? new Reducer(this) : this;
							var value = operand.Accept(reducer);
							if(value == null)
								useSpecific = true;
							else {
								if(value.Is<Operator>())
									useSpecific = true;
								reduced.Add(value);
							}
						}
					}

					if(!useSpecific)
						return group;
					// A single bound with no partner is not a range, so the group is kept.
					if(range is BinaryOperator)
						return group;

					// All operands were absorbed into a completed range; Originate makes the group its
					// original.
					if(reduced.Count == 0)
						return Operator.Originate(range, group);
					// The completed range goes first, ahead of the operands that were not
					// absorbed.
					if(!range.ReferenceEqualsNull())
						reduced.Insert(0, range);
					return new GroupOperator(group.OperatorType, reduced);
				}
				protected override CriteriaOperator Reduce(BinaryOperator binary) {
					// Under the Or check, or once a range is complete, bounds are kept as they
					// are, so each group folds at most one range.
					if(ExactOrGrouped(GroupOperatorType.Or) || range is Operator)
						return binary;
					if(MatchValue(binary, BinaryOperatorType.GreaterOrEqual) || MatchValue(binary, BinaryOperatorType.LessOrEqual)) {
						// The first GreaterOrEqual or LessOrEqual on this column is held back as
						// the pending bound.
						if(range.ReferenceEqualsNull()) {
							range = binary;
							return null;
						}
						var rightValue = (OperandValue)binary.RightOperand;
						// The second bound may come in either order. The kind and value checks
						// must both pass, and the bound that IsRange lists first becomes From.
						if(range.Is(out BinaryOperator rightBinary) && rightBinary.RightOperand.Is(out OperandValue leftValue)) {
							if(Operator.IsRange(rightBinary, binary) && Operator.IsRange(leftValue, rightValue)) {
								Operator.Ensure(ref range, binary);
								return null;
							}
							if(Operator.IsRange(binary, rightBinary) && Operator.IsRange(rightValue, leftValue)) {
								Operator.Ensure(ref range, binary);
								return null;
							}
						}
					}
					// A bound that does not pair with the pending one is returned unchanged, and
					// the pending bound keeps waiting.
					return binary;
				}
				protected override CriteriaOperator Reduce(FunctionOperator function) {
					// A range function becomes an operator only when no bound is pending;
					// otherwise the base reducer handles it.
					if(Operator.IsRangeFunction(function) && range.ReferenceEqualsNull())
						return Operator.Create(function);
					return base.Reduce(function);
				}
				protected override CriteriaOperator Reduce(UnaryOperator unary) {
					// The negated function is reduced by a child reducer whose range starts null,
					// and the result is wrapped back in Not.
					if(unary.Operand.Is(out FunctionOperator function) && Operator.IsRangeFunction(function)
						&& function.Accept(new Reducer(this)).Is(out Operator range))
						return new UnaryOperator(UnaryOperatorType.Not, range);
					return base.Reduce(unary);
				}
			}
			sealed partial class Operator : CriteriaOperator, IRangeOperator {
				readonly OperandProperty property;
				readonly OperandValue from;
				readonly OperandValue to;
				/// <summary>
				/// Records whether the operator came from a range function rather than from a pair
				/// of bounds.
				/// </summary>
				readonly bool isRangeFunction;
				CriteriaOperator original;
				/// <summary>
				/// The original is And(from, to), so visitors see the two bounds as one group.
				/// </summary>
				Operator(OperandProperty property, BinaryOperator from, BinaryOperator to)
					: this(property, from.RightOperand as OperandValue, to.RightOperand as OperandValue, CriteriaOperator.And(from, to) as GroupOperator) { }
				Operator(OperandProperty property, OperandValue from, OperandValue to, FunctionOperator function)
					: this(property, from, to, function, true) { }
				Operator(OperandProperty property, OperandValue from, OperandValue to, GroupOperator group)
					: this(property, from, to, group, false) { }
				Operator(OperandProperty property, OperandValue from, OperandValue to, CriteriaOperator original, bool isRangeFunction) {
					this.property = property;
					this.from = from;
					this.to = to;
					this.original = original;
					this.isRangeFunction = isRangeFunction;
				}
				OperandProperty IRangeOperator.Property { get { return property; } }
				OperandValue IRangeOperator.From { get { return from; } }
				OperandValue IRangeOperator.To { get { return to; } }
				/// <summary>
				/// The property is taken from the stored bound's left operand. If neither order
				/// passes IsRange, NotSupportedException is thrown.
				/// </summary>
				public static Operator Create(CriteriaOperator criteria, BinaryOperator otherBinary) {
					if(criteria.Is(out Operator o))
						return o;
					if(criteria.Is(out BinaryOperator binary)) {
						var property = binary.LeftOperand as OperandProperty;
						if(IsRange(binary, otherBinary))
							return new Operator(property, binary, otherBinary);
						if(IsRange(otherBinary, binary))
							return new Operator(property, otherBinary, binary);
					}
					throw new NotSupportedException();
				}
				/// <summary>
				/// Reads the function's operands as property, from and to, at positions 0, 1 and 2.
				/// </summary>
				public static Operator Create(FunctionOperator function) {
					var property = function.Operands[0] as OperandProperty;
					var from = function.Operands[1] as OperandValue;
					var to = function.Operands[2] as OperandValue;
					return new Operator(property, from, to, function);
				}
				/// <summary>
				/// Only the call that finds no Operator creates one; later calls return it
				/// unchanged and ignore binary.
				/// </summary>
				public static Operator Ensure(ref CriteriaOperator criteria, BinaryOperator binary) {
					if(!criteria.Is(out Operator o))
						criteria = o = Create(criteria, binary);
					return o;
				}
				/// <summary>
				/// Makes the whole group the original; criteria that is not an Operator gives null.
				/// </summary>
				public static Operator Originate(CriteriaOperator criteria, GroupOperator group) {
					if(criteria.Is(out Operator o))
						o.original = group;
					return o;
				}
				/// <summary>
				/// Plain visitors traverse the original criteria instead of this operator.
				/// </summary>
				public sealed override void Accept(ICriteriaVisitor visitor) {
					original.Accept(visitor);
				}
			}
		}
	}
}
