/*
 * Declares event handler delegates in the usual sender-plus-args shape for chart element
 * selection, structure updates and dropped data, plus one for hot key presses in the Native
 * namespace.
 */
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
    public delegate void ChartElementSelectingEventHandler(object sender, ChartElementSelectingEventArgs e);
    public delegate void ChartStructureUpdatingEventHandler(object sender, ChartStructureChangingEventArgs e);
    public delegate void DataDroppedEventHandler(object sender, DataDroppedEventArgs e);
}

namespace CYMENEX.XtraCharts.Designer.Native {
    public delegate void HotKeyPressedEventHandler(object sender, HotKeyPressedEventArgs e);
}
