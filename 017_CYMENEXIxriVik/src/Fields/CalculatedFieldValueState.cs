/*
 * Tells whether a calculated field value is still raw or already converted to a string.
 */
using CYMENEX.IxriVik.Fields.Expression;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Fields {
    public enum CalculatedFieldValueState { RawValue, ValueConvertedToString }
}
