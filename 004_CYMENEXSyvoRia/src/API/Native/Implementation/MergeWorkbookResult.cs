using System.ComponentModel;
using CYMENEX.Spreadsheet;

namespace CYMENEX.SyvoRia.API.Native.Implementation;
/// <summary>
/// Represents result of merge several workbooks.
/// </summary>
[Obsolete("This class is now obsolete. You don't need it anymore.", false)]
[Browsable(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public class MergeWorkbookResult : IWorkbookMergeResult
{
    /// <summary>
    /// Only holds the workbook; the attributes above hide the type from designers and code
    /// completion.
    /// </summary>
    public IWorkbook Workbook { get; set; }
}
