/*
 * Greater-than comparison that returns false when the operands' InversedSortType values differ and
 * otherwise defers to the base.
 */
namespace CYMENEX.SyvoRia.Model {
    public class ParsedThingGreaterStrictTypeMatch : ParsedThingGreater, IHelperParsedThing {
        public static ParsedThingGreaterStrictTypeMatch Instance { get; } = new ParsedThingGreaterStrictTypeMatch();
        protected ParsedThingGreaterStrictTypeMatch() { }
        protected internal override VariantValue EvaluateSimpleOperands(WorkbookDataContext context, VariantValue leftOperand, VariantValue rightOperand) {
            // Because of this early exit, the base never sees operands of differing sort types.
            if (leftOperand.InversedSortType != rightOperand.InversedSortType)
                return new VariantValue(false);
            return base.EvaluateSimpleOperands(context, leftOperand, rightOperand);
        }
    }
}
