/*
 * Returns an IFunctionCalculator for a function name and its argument nodes.
 */
namespace CYMENEX.IxriVik.Fields {
    public interface IFieldFunctionCalculatorFactory {
        IFunctionCalculator GetCalculator(string functionName, FormulaNodeBase[] arguments);
    }
}
