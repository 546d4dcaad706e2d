/*
 * Lets subtotal commands check whether a cell's formula calls the Subtotal function.
 */
namespace CYMENEX.SyvoRia.Model {
public abstract class SubtotalModelCommandBase : ErrorHandledWorksheetCommand {
protected SubtotalModelCommandBase(Worksheet worksheet, IErrorHandler errorHandler)
: base(worksheet, errorHandler) {
}
protected bool ContainsSubtotal(ICell cell) {
// A null cell, or a cell without a formula, never counts as containing a subtotal.
if (cell == null || !cell.HasFormula)
return false;
FormulaFindFunctionVisitor visitor = new FormulaFindFunctionVisitor(cell.Formula.Expression);
return visitor.FindFunction(Function.Subtotal);
}
}
}
