/*
 * Callback for Open XML import that receives a spreadsheet CellValue and returns nothing.
 */
namespace CYMENEX.SyvoRia.Import.OpenXml
{
    #region AssignCellValuePropertyDelegate
    public delegate void AssignCellValuePropertyDelegate(CYMENEX.Spreadsheet.CellValue value);
    #endregion
}
