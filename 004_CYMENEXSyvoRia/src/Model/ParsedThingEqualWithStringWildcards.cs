/*
 * Equality operator for formula evaluation in which a right text operand containing wildcards is
 * matched as a pattern against the left text instead of being compared literally. Evaluate pops
 * both operands, gets the result from EvaluateCore, and on ErrorGettingData leaves the operands on
 * the stack under the result. EvaluateSimpleOperands handles errors, empty values, wildcard text
 * and text-to-number conversion, then hands off to the base equality.
 */
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
    public class ParsedThingEqualWithStringWildcards : ParsedThingEqual, IHelperParsedThing {
        public static ParsedThingEqualWithStringWildcards Instance { get; } = new ParsedThingEqualWithStringWildcards();
        protected ParsedThingEqualWithStringWildcards() { }
        public override void Evaluate(Stack<VariantValue> stack, WorkbookDataContext context) {
            Debug.Assert(stack.Count >= 2);
            // The right operand was pushed last, so it comes off first.
            VariantValue rightOperand = stack.Pop();
            VariantValue leftOperand = stack.Pop();
            VariantValue result = EvaluateCore(context, leftOperand, rightOperand);
            // On ErrorGettingData, left and right go back in their original order below the
            // result, so the stack grows by one instead of shrinking by one.
            if (result.Equals(VariantValue.ErrorGettingData)) {
                stack.Push(leftOperand);
                stack.Push(rightOperand);
            }
            stack.Push(result);
        }
        protected internal override VariantValue EvaluateSimpleOperands(WorkbookDataContext context, VariantValue leftOperand, VariantValue rightOperand) {
            // Only the left side is checked here: if it equals the right operand the result is
            // true, otherwise the left error is returned.
            if (leftOperand.IsError)
                return leftOperand == rightOperand ? new VariantValue(true) : leftOperand;
            if (leftOperand.IsEmpty && rightOperand.IsEmpty)
                return new VariantValue(true);
            if (leftOperand.IsText && rightOperand.IsText) {
                string wildcardText = rightOperand.GetTextValue(context.StringTable);
                // The pattern is taken only from the right operand: right "a*" matches left "abc",
                // but right "abc" against left "a*" falls through to the base comparison.
                if (WildcardComparer.IsWildcard(wildcardText)) {
                    string text = leftOperand.GetTextValue(context.StringTable);
                    return new VariantValue(WildcardComparer.Match(wildcardText, text));
                }
            }
            else {
                // When the operands are not both text, non-empty text is converted with ToNumeric,
                // and a conversion error is returned at once; empty text is left as it is.
                if (rightOperand.IsText && !string.IsNullOrEmpty(rightOperand.GetTextValue(context.StringTable)))
                    rightOperand = rightOperand.ToNumeric(context);
                if (rightOperand.IsError)
                    return rightOperand;
                if (leftOperand.IsText && !string.IsNullOrEmpty(leftOperand.GetTextValue(context.StringTable)))
                    leftOperand = leftOperand.ToNumeric(context);
                if (leftOperand.IsError)
                    return leftOperand;
            }
            // An empty left against a non-text right, such as the number 0, gives false before the
            // base comparison runs.
            if (leftOperand.IsEmpty && !rightOperand.IsText)
                return new VariantValue(false);
            return base.EvaluateSimpleOperands(context, leftOperand, rightOperand);
        }
    }
}
