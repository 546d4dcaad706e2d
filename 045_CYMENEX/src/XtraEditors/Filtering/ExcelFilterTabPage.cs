/*
 * Tab page type that adds nothing to XtraTabPage and stays out of the toolbox.
 */
namespace CYMENEX.XtraEditors.Filtering
{
    using CYMENEX.XtraTab;
    using System.ComponentModel;

    [ToolboxItem(false)]
    public class ExcelFilterTabPage : XtraTabPage
    {
    }
}
