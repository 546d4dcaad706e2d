/*
 * Greater-or-equal comparison that returns false whenever the operands' InversedSortType values
 * differ and otherwise returns the base result.
 */
namespace CYMENEX.SyvoRia.Model {
    public class ParsedThingGreaterEqualStrictTypeMatch : ParsedThingGreaterEqual, IHelperParsedThing {
        public static ParsedThingGreaterEqualStrictTypeMatch Instance { get; } = new ParsedThingGreaterEqualStrictTypeMatch();
        protected ParsedThingGreaterEqualStrictTypeMatch() { }
        protected internal override VariantValue EvaluateSimpleOperands(WorkbookDataContext context, VariantValue leftOperand, VariantValue rightOperand) {
            // A mismatch returns without calling the base, so the base never compares values whose
            // sort types differ.
            if (leftOperand.InversedSortType != rightOperand.InversedSortType)
                return new VariantValue(false);
            return base.EvaluateSimpleOperands(context, leftOperand, rightOperand);
        }
    }
}
