/*
 * Two-value enum distinguishing an editor's enabled state from its visibility.
 */
using CYMENEX.XtraCharts.Native;
using System.Windows.Forms;

namespace CYMENEX.XtraCharts.Designer.Native {
    public enum EditorActivity {
        Enable,
        Visible
    }
}
