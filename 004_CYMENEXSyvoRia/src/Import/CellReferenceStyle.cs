/*
 * Cell reference notation choices; WorkbookDefined is -1, so A1 stays at 0 and R1C1 at 1.
 */
namespace CYMENEX.SyvoRia.Import
{
    public enum CellReferenceStyle
    {
        A1,
        R1C1,
        WorkbookDefined = -1,
    }
}
