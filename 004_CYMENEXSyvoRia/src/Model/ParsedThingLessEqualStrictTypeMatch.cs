/*
 * Less-or-equal comparison that returns false when the operands' InversedSortType values differ
 * and otherwise uses the base result.
 */
namespace CYMENEX.SyvoRia.Model {
    public class ParsedThingLessEqualStrictTypeMatch : ParsedThingLessEqual, IHelperParsedThing {
        public static ParsedThingLessEqualStrictTypeMatch Instance { get; } = new ParsedThingLessEqualStrictTypeMatch();
        protected ParsedThingLessEqualStrictTypeMatch() { }
        protected internal override VariantValue EvaluateSimpleOperands(WorkbookDataContext context, VariantValue leftOperand, VariantValue rightOperand) {
            // A mismatch returns false without calling the base, so values of differing sort types
            // are never ordered.
            if (leftOperand.InversedSortType != rightOperand.InversedSortType)
                return new VariantValue(false);
            return base.EvaluateSimpleOperands(context, leftOperand, rightOperand);
        }
    }
}
