/*
 * Holds per-paint state for drawing day-view columns: the column, its cell containers, the visible
 * index range, the viewport and scroll offset, and an orientation that starts as vertical.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System.Drawing;

    using System.Windows.Forms;

    public class DayViewColumnsPaintArgs {
        public DayViewColumnsPaintArgs() {
            this.Orientation = Orientation.Vertical;
        }

        public SchedulerViewCellContainerCollection Containers { get; set; }
        public DayViewColumn Column { get; set; }

        public int FirstVisibleIndex { get; set; }
        public int LastVisibleIndex { get; set; }
        public Rectangle ViewPort { get; set; }
        public int ScrollOffset { get; set; }

        public Orientation Orientation { get; set; }
    }
}
