/*
 * Delegate type that produces a CalculatedFieldBase and takes no arguments.
 */
namespace CYMENEX.IxriVik.Fields {
    public delegate CalculatedFieldBase CreateFieldDelegate();
}
