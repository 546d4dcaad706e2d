/*
 * Adds manual page breaks to the size check. An item breaks the page when its far edge passes the
 * page size, or when its model index is in the page break collection given at construction.
 */
#region Using Directives

using System; 
using System.Linq; 
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    public class ManualAndAutoPageBreaksChecker : AutoPageBreaksChecker {

        readonly PageBreakCollection pageBreaks;
        public ManualAndAutoPageBreaksChecker(PageBreakCollection pageBreaks, int pageSize) : base(pageSize) {
            Guard.ArgumentNotNull(pageBreaks, "pageBreaks");
            this.pageBreaks = pageBreaks;
        }
        public override bool CheckPageBreak(int gridItemModelIndex, int gridItemFar) {
            return base.CheckPageBreak(gridItemModelIndex, gridItemFar) || this.pageBreaks.Contains(gridItemModelIndex);
        }
    }
}
