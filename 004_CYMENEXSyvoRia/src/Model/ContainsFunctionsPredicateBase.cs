/*
 * Decides facts about a parsed formula by walking its tokens with a visitor.
 * ContainsFunctionsPredicateBase starts from True and drops to False once a visited function call
 * matches the code a subclass supplies; the subtotal subclass supplies the subtotal function code.
 * ContainsOnlySubtotalFunctionPredicate instead counts calls and checks that the one call is
 * subtotal and ends the processed expression.
 */
namespace CYMENEX.SyvoRia.Model {
	#region ContainsFunctionsPredicateBase
	public abstract class ContainsFunctionsPredicateBase : ParsedThingVisitor {
		#region Fields
		ConditionCalculationResult result;
		VariantValue error;
		#endregion
		#region Properties		
		protected internal ConditionCalculationResult Result { get { return result; } protected set { result = value; } }
		protected internal VariantValue Error { get { return error; } protected set { error = value; } }
		#endregion
		/// <summary>
		/// SetFunctionCodes runs before the walk so CheckFunctionCodes compares against set codes,
		/// and result is reset to True on each call.
		/// </summary>
		protected internal ConditionCalculationResult Calculate(ParsedExpression expression) {
			SetFunctionCodes();
			result = ConditionCalculationResult.True;
			Process(expression);
			return result;
		}
		#region Abstract methods
		protected abstract void SetFunctionCodes();
		protected abstract bool CheckFunctionCodes(ParsedThingFuncVar expression);
		#endregion
		#region Visit methods
		public override void Visit(ParsedThingFuncVar expression) {
			// Nothing sets result back to True during the walk, so one matching call anywhere
			// decides the outcome.
			if (CheckFunctionCodes(expression))
				result = ConditionCalculationResult.False;
			base.Visit(expression);
		}
		#endregion
	}
	#endregion
	#region ContainsSubtotalFunctionPredicate
	public class ContainsSubtotalFunctionPredicate : ContainsFunctionsPredicateBase {
		#region Fields
		int subtotalCode;
		#endregion
		protected override void SetFunctionCodes() {
			subtotalCode = FormulaCalculator.FuncSubtotalCode;
		}
		protected override bool CheckFunctionCodes(ParsedThingFuncVar expression) {
			return expression.FuncCode == subtotalCode;
		}
	}
	#endregion
	#region ContainsOnlySubtotalFunctionPredicate
	public class ContainsOnlySubtotalFunctionPredicate : ParsedThingVisitor {
		#region Fields
		int functionCount = 0;
		bool hasSubtotalFunction = false;
		#endregion
		/// <summary>
		/// The counters are fields that are not reset here, so a second call on the same instance
		/// adds to earlier counts. Example: one subtotal call placed last gives true, while any
		/// second function call makes functionCount 2 and the answer false.
		/// </summary>
		public bool Calculate(ParsedExpression expression) {
			ReplaceThingsVisitorResult preprocessedReplace = Process(expression);
			if (preprocessedReplace.IsValidFormula) {
				int lastIndex = preprocessedReplace.Expression.Count - 1;
				return hasSubtotalFunction && functionCount == 1 && preprocessedReplace.Expression[lastIndex] is ParsedThingFuncVar;
			}
			return false;
		}
		#region Visit methods
		public override void Visit(ParsedThingFuncVar thing) {
			functionCount++;
			if (thing.FuncCode == FormulaCalculator.FuncSubtotalCode)
				hasSubtotalFunction = true;
			base.Visit(thing);
		}
		#endregion
	}
	#endregion
}
