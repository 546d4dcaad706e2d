/*
 * Inequality operator for formula evaluation in which a right text operand containing wildcards is
 * treated as a pattern, and the result is true when the left text does not match it. Evaluate pops
 * right, then left, and on ErrorGettingData puts both back under the result. Errors and wildcard
 * text are handled here, and everything else goes to the base inequality.
 */
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
    public class ParsedThingNotEqualWithStringWildcards : ParsedThingNotEqual, IHelperParsedThing {
        public static ParsedThingNotEqualWithStringWildcards Instance { get; } = new ParsedThingNotEqualWithStringWildcards();
        protected ParsedThingNotEqualWithStringWildcards() { }
        public override void Evaluate(Stack<VariantValue> stack, WorkbookDataContext context) {
            Debug.Assert(stack.Count >= 2);
            VariantValue rightOperand = stack.Pop();
            VariantValue leftOperand = stack.Pop();
            VariantValue result = EvaluateCore(context, leftOperand, rightOperand);
            // The operands are restored in their original left-then-right order below the result.
            if (result.Equals(VariantValue.ErrorGettingData)) {
                stack.Push(leftOperand);
                stack.Push(rightOperand);
            }
            stack.Push(result);
        }
        protected internal override VariantValue EvaluateSimpleOperands(WorkbookDataContext context, VariantValue leftOperand, VariantValue rightOperand) {
            // An error on either side returns the != comparison of the two values themselves, not
            // the base result.
            if (leftOperand.IsError || rightOperand.IsError)
                return leftOperand != rightOperand;
            else if (leftOperand.IsText && rightOperand.IsText) {
                string wildcardText = rightOperand.GetTextValue(context.StringTable);
                // For example, right "a?" against left "ab" is a match, so the result is false;
                // right text without wildcards goes to the base.
                if (WildcardComparer.IsWildcard(wildcardText)) {
                    string text = leftOperand.GetTextValue(context.StringTable);
                    return new VariantValue(!WildcardComparer.Match(wildcardText, text));
                }
            }
            return base.EvaluateSimpleOperands(context, leftOperand, rightOperand);
        }
    }
}
