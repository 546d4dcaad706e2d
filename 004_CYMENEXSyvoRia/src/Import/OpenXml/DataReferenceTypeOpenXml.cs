/*
 * Chart data reference kinds as distinct bits; All is 31, the OR of all five values (1+2+4+8+16).
 */
namespace CYMENEX.SyvoRia.Import.OpenXml
{
    #region DataReferenceTypeOpenXml
    public enum DataReferenceTypeOpenXml
    {
        MultiLevelString = 1,
        StringLiteral = 2,
        NumberLiteral = 4,
        NumberReference = 8,
        StringReference = 16,
        All = 31
    }
    #endregion
}
