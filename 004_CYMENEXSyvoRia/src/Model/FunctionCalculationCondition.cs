/*
 * Turns a criteria value into a comparison operator and a right-hand value, then tests cell values
 * against it. Text such as ">=5" is split into its leading operator characters and a test value,
 * while numbers and other non-text values are first turned into text and parsed the same way. A
 * null range or an unusable operator yields a constant False condition. ConditionComparer orders
 * conditions by priority, which is High for constant conditions and comes from the operator
 * otherwise.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region ConditionComparer
	public class ConditionComparer : IComparer<FunctionCalculationCondition> {
		#region IComparer<FunctionCalculationCondition> Members
		public int Compare(FunctionCalculationCondition x, FunctionCalculationCondition y) {
			return Comparer<ConditionPriority>.Default.Compare(x.Priority, y.Priority);
		}
		#endregion
	}
	#endregion
	#region FunctionCalculationCondition
	public class FunctionCalculationCondition {
		readonly CellRangeBase conditionRange;
		VariantValue rightValue;
		VariantValue constantResult = VariantValue.Empty;
		BinaryBooleanParsedThing binaryOperator;
		ConditionPriority priority;
		public ConditionPriority Priority { get { return priority; } }
		public CellRangeBase ConditionRange { get { return conditionRange; } }
		public VariantValue RightValue { get { return rightValue; } }
		public BinaryBooleanParsedThing BinaryOperator { get { return binaryOperator; } }
		public FunctionCalculationCondition(CellRangeBase conditionRange, VariantValue condition, WorkbookDataContext context) {
			this.conditionRange = conditionRange;
			if (conditionRange != null) {
				// Numbers become text with G17 in the context culture, so no digits are lost
				// before text parsing.
				if (!condition.IsText && !condition.IsEmpty) {
					if (condition.IsNumeric)
						condition = condition.NumericValue.ToString("G17", context.Culture);
					else
						condition = condition.ToText(context);
				}
				CreateConditionExpression(condition, context);
			}
			else
				constantResult = false;
			CalculatePriority();
		}
		void CalculatePriority() {
			if (!constantResult.IsEmpty)
				priority = ConditionPriority.High;
			else
				priority = binaryOperator.Priority;
		}
		protected internal virtual void CreateConditionExpression(VariantValue condition, WorkbookDataContext context) {
			if (condition.IsText)
				TryCreateConditionExpressionFromText(condition.GetTextValue(context.StringTable), context);
			else
				CreateEqualsConditionExpression(condition, context);
		}
		protected void CreateEqualsConditionExpression(VariantValue condition, WorkbookDataContext context) {
			binaryOperator = ImplicitParsedThingEqual.Instance;
			rightValue = condition;
		}
		protected internal virtual void TryCreateConditionExpressionFromText(string condition, WorkbookDataContext context) {
			int offset = ParseLogicalOperator(condition);
			string testValue = condition.Substring(offset);
			// An operator with nothing after it, such as "<", gives Empty, while a wholly empty
			// string gives an empty text value to match.
			if (string.IsNullOrEmpty(testValue))
				rightValue = offset > 0 ? VariantValue.Empty : (VariantValue)"";
			else {
				// "50%" becomes a number through percentage conversion, and if that fails the raw
				// text is kept.
				if (testValue.EndsWith("%")) {
					rightValue = VariantValue.ConvertStringToDoublePercentage(testValue, context);
					if (rightValue.IsError || rightValue.IsEmpty)
						rightValue = testValue;
				}
				else
					rightValue = context.ConvertTextToVariantValueWithCaching(testValue);
			}
			// With no operator, this is plain equality that honours string wildcards, applied
			// after the PrepareRightValue hook.
			if (offset <= 0) {
				rightValue = PrepareRightValue(rightValue, testValue);
				binaryOperator = ParsedThingEqualWithStringWildcards.Instance;
			}
			else {
				binaryOperator = CreateLogicalConditionExpression(condition.Substring(0, offset));
				// Only = and <> may compare against nothing, so "<" on its own is rejected and the
				// condition becomes constant False.
				if (binaryOperator != null && !binaryOperator.GetOperatorText(context).Equals("=") && !binaryOperator.GetOperatorText(context).Equals("<>") && rightValue.IsEmpty)
					binaryOperator = null;
				if (binaryOperator == null)
					constantResult = false;
			}
		}
		protected virtual VariantValue PrepareRightValue(VariantValue rightValue, string condition) {
			return rightValue;
		}
		BinaryBooleanParsedThing CreateLogicalConditionExpression(string logicalOperator) {
			switch (logicalOperator) {
				case "=":
					return ParsedThingEqualWithStringWildcards.Instance;
				case "<>":
					return ParsedThingNotEqualWithStringWildcards.Instance;
				case ">":
					return ParsedThingGreaterStrictTypeMatch.Instance;
				case ">=":
					return ParsedThingGreaterEqualStrictTypeMatch.Instance;
				case "<":
					return ParsedThingLessStrictTypeMatch.Instance;
				case "<=":
					return ParsedThingLessEqualStrictTypeMatch.Instance;
			}
			// Unknown combinations such as "=>" or "<<" return null.
			return null;
		}
		/// <summary>
		/// Counts the leading =, &gt; or &lt; characters: "&gt;=5" gives 2, "abc" gives 0, and
		/// "&lt;=" gives 2.
		/// </summary>
		int ParseLogicalOperator(string expressionText) {
			int count = expressionText.Length;
			for (int i = 0; i < count; i++) {
				char c = expressionText[i];
				if (c != '=' && c != '>' && c != '<')
					return i;
			}
			return count;
		}
		public ConditionCalculationResult Calculate(WorkbookDataContext context, int relativeRowIndex, int relativeColumnIndex) {
			if (!constantResult.IsEmpty)
				return constantResult.BooleanValue ? ConditionCalculationResult.True : ConditionCalculationResult.False;
			// The column index comes before the row index in this call.
			VariantValue leftValue = conditionRange.GetCellValueRelativeInRangeCore(relativeColumnIndex, relativeRowIndex);
			return Calculate(context, leftValue);
		}
		public ConditionCalculationResult Calculate(WorkbookDataContext context, VariantValue leftValue) {
			if (!constantResult.IsEmpty)
				return constantResult.BooleanValue ? ConditionCalculationResult.True : ConditionCalculationResult.False;
			if (leftValue == VariantValue.ErrorGettingData || rightValue == VariantValue.ErrorGettingData)
				return ConditionCalculationResult.ErrorGettingData;
			// The condition-calculation flag is popped in finally, so it is restored even if
			// evaluation throws.
			context.PushConditionCalculation(true);
			try {
				VariantValue result = binaryOperator.EvaluateSimpleOperands(context, leftValue, rightValue);
				// Only a Boolean true counts as a match, and errors or non-Boolean results give
				// False.
				if (result.IsBoolean && result.BooleanValue)
					return ConditionCalculationResult.True;
				return ConditionCalculationResult.False;
			} finally {
				context.PopConditionCalculation();
			}
		}
		#region Equality
		public override int GetHashCode() {
			return HashCodeHelper.Calculate(RightValue.GetHashCode(), ConditionRange == null ? 0 : ConditionRange.GetHashCode(), BinaryOperator == null ? 0 : BinaryOperator.GetHashCode(), (int)Priority);
		}
		public override bool Equals(object obj) {
			FunctionCalculationCondition objSource = obj as FunctionCalculationCondition;
			if (objSource != null)
				return RightValue.Equals(objSource.RightValue) && object.Equals(ConditionRange, objSource.ConditionRange) && BinaryOperator == objSource.BinaryOperator && Priority == objSource.Priority;
			return false;
		}
		#endregion
	}
	#endregion
}
