/*
 * Cache of unique workbook window settings. Its default item is visible and not minimized, shows
 * both scroll bars and the sheet tabs, has a tab ratio of 600, and groups auto-filter dates.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model
{
    #region WorkbookWindowInfoCache
    public class WorkbookWindowInfoCache : UniqueItemsCache<WorkbookWindowInfo>
    {
        public WorkbookWindowInfoCache(IDocumentModelUnitConverter unitConverter)
            : base(unitConverter)
        {
        }
        protected override WorkbookWindowInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter)
        {
            WorkbookWindowInfo result = new WorkbookWindowInfo();
            result.Visibility = SheetVisibleState.Visible;
            result.Minimized = false;
            result.ShowHorizontalScroll = true;
            result.ShowVerticalScroll = true;
            result.ShowSheetTabs = true;
            result.TabRatio = 600;
            result.AutoFilterDateGrouping = true;
            return result;
        }
    }
    #endregion
}
