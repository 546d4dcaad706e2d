/*
 * Compares content controls against a fixed run index, one class by end run and the other by start
 * run. Each CompareTo returns only -1, 0 or 1.
 */
namespace CYMENEX.IxriVik.Model {
    public class ContentControlEndRunIndexComparable : System.IComparable<ContentControlBase> {
        readonly RunIndex runIndex;
        public ContentControlEndRunIndexComparable(RunIndex runIndex) {
            this.runIndex = runIndex;
        }
        public int CompareTo(ContentControlBase contentControl) {
            // Returns -1 when the control ends before the run index, 1 when it ends after it, and
            // 0 when it ends exactly at it.
            if (contentControl.EndRunIndex < this.runIndex)
                return -1;
            else if (contentControl.EndRunIndex > this.runIndex)
                return 1;
            else
                return 0;
        }
    }
    public class ContentControlStartRunIndexComparable : System.IComparable<ContentControlBase> {
        readonly RunIndex runIndex;
        public ContentControlStartRunIndexComparable(RunIndex runIndex) {
            this.runIndex = runIndex;
        }
        /// <summary>
        /// The sign is reversed compared with the end-run comparer. A control starting after the
        /// run index gives -1, and one starting before it gives 1.
        /// </summary>
        public int CompareTo(ContentControlBase contentControl) {
            if (contentControl.StartRunIndex > this.runIndex)
                return -1;
            else if (contentControl.StartRunIndex < this.runIndex)
                return 1;
            else
                return 0;
        }
    }
}
