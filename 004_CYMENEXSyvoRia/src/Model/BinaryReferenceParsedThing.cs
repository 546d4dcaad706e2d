/*
 * Evaluates a binary operator whose operands must both be cell ranges, checking each side in turn
 * before calling the subclass's EvaluateCellRanges. Non-range or error operands never reach that
 * method.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System;
namespace CYMENEX.SyvoRia.Model {
	#region BinaryReferenceParsedThing
	public abstract class BinaryReferenceParsedThing : BinaryParsedThing {
		#region Methods
		protected internal abstract VariantValue EvaluateCellRanges(CellRangeBase leftCellRange, CellRangeBase rightCellRange);
		#endregion
		#region IParsedThing implementation
		public override void Evaluate(Stack<VariantValue> stack, WorkbookDataContext context) {
			Debug.Assert(stack.Count >= 2);
			VariantValue rightOperand = stack.Pop();
			VariantValue leftOperand = stack.Pop();
			// Checks run left before right, so a left error or non-range wins over any problem on
			// the right.
			if (leftOperand.IsError)
				stack.Push(leftOperand);
			else if (!leftOperand.IsCellRange)
				stack.Push(VariantValue.ErrorInvalidValueInFunction);
			else if (rightOperand.IsError)
				stack.Push(rightOperand);
			else if (!rightOperand.IsCellRange)
				stack.Push(VariantValue.ErrorInvalidValueInFunction);
			else {
				CellRangeBase leftCellRange = leftOperand.CellRangeValue;
				CellRangeBase rightCellRange = rightOperand.CellRangeValue;
				// Each range must be a union range or be tied to a worksheet; otherwise the result
				// is the invalid-value error.
				if ((leftCellRange.RangeType == CellRangeType.UnionRange || leftCellRange.Worksheet != null) && 
					(rightCellRange.RangeType == CellRangeType.UnionRange || rightCellRange.Worksheet != null)) {
					VariantValue result = EvaluateCellRanges(leftCellRange, rightCellRange);
					// On ErrorGettingData both operands stay on the stack beneath the result.
					if (result.Equals(VariantValue.ErrorGettingData)) {
						stack.Push(leftOperand);
						stack.Push(rightOperand);
					}
					stack.Push(result);
				}
				else
					stack.Push(VariantValue.ErrorInvalidValueInFunction);
			}
		}
		#endregion
		#region Methods
		protected internal override VariantValue EvaluateSimpleOperands(WorkbookDataContext context, VariantValue leftOperand, VariantValue rightOperand) {
			// Reference operators have no simple-value path, so this always throws.
			throw new ArgumentException();
		}
		#endregion
	}
	#endregion
}
