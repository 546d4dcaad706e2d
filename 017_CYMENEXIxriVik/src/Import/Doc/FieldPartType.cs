/*
 * The three parts of a Doc field: begin, separator and end.
 */
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
    #region FieldPartType
    public enum FieldPartType {
    Begin, Separator, End
    }
    #endregion
}
