/*
 * Evaluates a binary arithmetic operator on a value stack by popping both operands, settling error
 * cases, then delegating to EvaluateCore. Subclasses supply only the numeric operation and a
 * default result.
 */
using System.Collections.Generic;
using System.Diagnostics;
namespace CYMENEX.SyvoRia.Model {
	#region BinaryArithmeticParsedThing
	public abstract class BinaryArithmeticParsedThing : BinaryParsedThing {
		#region Methods
		protected abstract VariantValue GetDefaultResult();
		protected abstract VariantValue GetNumericResult(WorkbookDataContext context, double left, double right);
		#endregion
		#region IParsedThing implementation
		public override void Evaluate(Stack<VariantValue> stack, WorkbookDataContext context) {
			Debug.Assert(stack.Count >= 2);
			// The right operand is on top, so it is popped first.
			VariantValue rightOperand = stack.Pop();
			VariantValue leftOperand = stack.Pop();
			if (leftOperand.IsError)
				stack.Push(leftOperand);
			else {
				if (rightOperand.IsError) {
					// A right error with empty text on the left becomes the invalid-value error
					// instead.
					if (leftOperand.IsText && string.IsNullOrEmpty(leftOperand.GetTextValue(context.StringTable))) {
						stack.Push(VariantValue.ErrorInvalidValueInFunction);
						return;
					}
				}
				VariantValue result = EvaluateCore(context, leftOperand, rightOperand);
				// Here both operands go back beneath the result.
				if (result.Equals(VariantValue.ErrorGettingData)) {
					stack.Push(leftOperand);
					stack.Push(rightOperand);
				}
				stack.Push(result);
			}
		}
		#endregion
		#region implementation
		protected internal override VariantValue EvaluateSimpleOperands(WorkbookDataContext context, VariantValue leftOperand, VariantValue rightOperand) {
			// Empty operands count as zero: empty + 5 reaches GetNumericResult with 0 and 5.
			if (leftOperand.IsEmpty) leftOperand = 0.0;
			if (rightOperand.IsEmpty) rightOperand = 0.0;
			VariantValue result = leftOperand.ToNumeric(context);
			if (result.IsError) return result;
			// A left conversion error wins over a right error.
			if (rightOperand.IsError) return rightOperand;
			VariantValue right = rightOperand.ToNumeric(context);
			if (right.IsError) return right;
			return GetNumericResult(context, result.NumericValue, right.NumericValue);
		}
		#endregion
	}
	#endregion
}
