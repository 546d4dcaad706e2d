/*
 * The result of a layout: the surface size that covers every cell, and the cells in input order.
 * The cell list is a read-only wrapper around the list passed in, not a copy. The debugger shows
 * it through SvgCacheLayoutDebugView.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;

namespace CYMENEX.Utils.DirectXPaint.Svg
{
    [DebuggerTypeProxy(typeof(SvgCacheLayoutDebugView))]
    public sealed class SvgCacheLayout
    {
        internal SvgCacheLayout(Size requiredSize, IList<SvgCacheCell> coreList)
        {
            this.requiredSize = requiredSize;
            this.cellList = new ReadOnlyCollection<SvgCacheCell>(coreList);
        }

        public Size RequiredSize
        {
            get { return this.requiredSize; }
        }

        public IReadOnlyCollection<SvgCacheCell> CellList
        {
            get { return this.cellList; }
        }

        private readonly ReadOnlyCollection<SvgCacheCell> cellList;

        private readonly Size requiredSize;
    }
}
