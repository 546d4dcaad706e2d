/*
 * In-memory IOfficeScrollbar whose properties just store values, with no range checks or clamping.
 * Scroll handlers passed to add or remove are discarded, so no Scroll event is ever raised, and
 * BeginUpdate and EndUpdate do nothing.
 */
using CYMENEX.Office.Internal;
using CYMENEX.Portable;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public class WebIOfficeScrollBar : IOfficeScrollbar {
        int val;
        int min;
        int max;
        int smallChange;
        int largeChange;
        bool enabled;
        public int Value { get { return val; } set { val = value; } }
        public int Minimum { get { return min; } set { min = value; } }
        public int Maximum { get { return max; } set { max = value; } }
        public int LargeChange { get { return largeChange; } set { largeChange = value; } }
        public int SmallChange { get { return smallChange; } set { smallChange = value; } }
        public bool Enabled { get { return enabled; } set { enabled = value; } }
        public event PortableScrollEventHandler Scroll {
            add {
            }
            remove {
            }
        }
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
}
