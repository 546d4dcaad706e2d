/*
 * Bundles what building one direction's page grids needs: a page break checker and a page size.
 * Both are checked at construction. It also holds a repeated area interval, which starts empty and
 * can be set later.
 */
#region Using Directives

using CYMENEX.Utils;

#endregion

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    public class PageSetGridBuilderContext {
        readonly IPageBreaksChecker pageBreaksChecker;
        readonly int pageSize;
        PageModelInterval repeatedArea;

        public PageSetGridBuilderContext(IPageBreaksChecker pageBreaksChecker, int pageSize) {
            Guard.ArgumentNotNull(pageBreaksChecker, "pageBreaksChecker");
            Guard.ArgumentNonNegative(pageSize, "pageSize");

            this.pageBreaksChecker = pageBreaksChecker;
            this.pageSize = pageSize;
            this.repeatedArea = PageModelInterval.Empty;
        }

        #region Properties
        public PageModelInterval RepeatedArea { get { return this.repeatedArea; } set { this.repeatedArea = value; } }
        public IPageBreaksChecker PageBreaksChecker { get { return this.pageBreaksChecker; } }
        public int PageSize { get { return this.pageSize; } }
        #endregion
    }
}
