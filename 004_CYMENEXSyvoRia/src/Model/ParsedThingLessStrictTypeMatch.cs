/*
 * Less-than comparison that returns false when InversedSortType differs between the operands and
 * otherwise defers to the base.
 */
namespace CYMENEX.SyvoRia.Model {
    public class ParsedThingLessStrictTypeMatch : ParsedThingLess, IHelperParsedThing {
        public static ParsedThingLessStrictTypeMatch Instance { get; } = new ParsedThingLessStrictTypeMatch();
        protected ParsedThingLessStrictTypeMatch() { }
        protected internal override VariantValue EvaluateSimpleOperands(WorkbookDataContext context, VariantValue leftOperand, VariantValue rightOperand) {
            // Because of this early exit, the base comparison only ever receives operands of
            // matching sort type.
            if (leftOperand.InversedSortType != rightOperand.InversedSortType)
                return new VariantValue(false);
            return base.EvaluateSimpleOperands(context, leftOperand, rightOperand);
        }
    }
}
