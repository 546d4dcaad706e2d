/*
 * Computes a function's numeric value from argument nodes. Begin, MoveNext and End methods iterate
 * the function's results within a field of a piece table.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Fields {
    public interface IFunctionCalculator {
        double CalculateValue(FormulaNodeBase[] arguments);
        bool BeginFunctionResultIteration(PieceTable pieceTable, Field field, FormulaNodeBase[] arguments);
        bool MoveNextFunctionResult();
        void EndFunctionResultIteration();
    }
}
