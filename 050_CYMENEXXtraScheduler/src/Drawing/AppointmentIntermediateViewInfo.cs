/*
 * Holds the layout state of one appointment placed across visually continuous cells: its size,
 * relative position, truncation flag, and the last cell index and end-border flag it had before
 * any change. The wrapped AppointmentViewInfo holds the bounds. The comparer orders these items by
 * passing an appointment comparer to its base class.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Html;

namespace CYMENEX.XtraScheduler.Drawing
{
    #region AppointmentIntermediateViewInfo
    public class AppointmentIntermediateViewInfo : AppointmentIntermediateViewInfoCore
    {
        IVisuallyContinuousCellsInfo cellsInfo;
        int relativePosition;
        /// <summary>
        /// Only Height and Width read and write this size. Bounds is stored on the wrapped view
        /// info instead.
        /// </summary>
        Size size;
        bool isTruncated;
        int originalLastCellIndex;
        bool originalHasEndBorder;

        public int Height
        {
            get { return size.Height; }
            set { size.Height = value; }
        }
        public int Width
        {
            get { return size.Width; }
            set { size.Width = value; }
        }

        public Rectangle Bounds
        {
            get { return ViewInfo.Bounds; }
            set { ViewInfo.Bounds = value; }
        }

        public int RelativePosition
        {
            get { return relativePosition; }
            set { relativePosition = value; }
        }

        public bool IsTruncated
        {
            get { return isTruncated; }
            set { isTruncated = value; }
        }

        public int OriginalLastCellIndex
        {
            get { return originalLastCellIndex; }
            set { originalLastCellIndex = value; }
        }

        public bool OriginalHasEndBorder
        {
            get { return originalHasEndBorder; }
            set { originalHasEndBorder = value; }
        }

        public AppointmentViewInfo ViewInfo
        {
            // The cast relies on the base holding an AppointmentViewInfo, which is what both the
            // constructor and the internal setter here store.
            get { return (AppointmentViewInfo)base.ViewInfo; }
            internal set { base.ViewInfo = (IAppointmentViewInfo)value; }
        }

        public IVisuallyContinuousCellsInfo CellsInfo { get { return this.cellsInfo; } }

        internal DxHtmlRootElement HtmlElement { get; set; }

        public AppointmentIntermediateViewInfo(AppointmentViewInfo viewInfo, IVisuallyContinuousCellsInfo cellsInfo)
            : base(viewInfo)
        {
            // A null cells info throws here. A null view info is tolerated: the null-conditional
            // below then leaves HtmlElement null.
            Guard.ArgumentNotNull(cellsInfo, "cellsInfo"); 
            this.cellsInfo = cellsInfo;
            // The HTML element reference is copied once, at construction. Assigning ViewInfo later
            // does not update it.
            this.HtmlElement = viewInfo?.HtmlElement;
        }
    }
    #endregion

    public class AppointmentIntermediateViewInfoComparer : AppointmentIntermediateViewInfoCoreComparer<AppointmentIntermediateViewInfo>
    {
        /// <summary>
        /// Adds no logic of its own. Ordering comes from the base comparer, using the supplied
        /// appointment comparer.
        /// </summary>
        public AppointmentIntermediateViewInfoComparer(AppointmentBaseComparer aptComparer) : base(aptComparer) { }
    }
}
