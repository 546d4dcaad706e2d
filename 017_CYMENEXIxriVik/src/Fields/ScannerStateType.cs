/*
 * The five states a field code scanner can be in, from Simple to EqInstructions.
 */
namespace CYMENEX.IxriVik.Fields {
    #region ScannerStateType
    public enum ScannerStateType {
        Simple,
        Expression,
        Instructions,
        EqSwitches,
        EqInstructions,
    }
    #endregion
}
