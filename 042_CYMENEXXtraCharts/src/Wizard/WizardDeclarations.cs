/*
 * Declares an internal parameterless change callback and two wizard event handler delegates, the
 * latter marked obsolete with a message pointing users to ChartDesigner.
 */
using System;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Wizard {
    internal delegate void SelectedElementChangedEventHandler();
    [Obsolete("The ChartWizard is obsolete now. Use the ChartDesigner instead.")]
    public delegate void ApplyChangesEventHandler(object sender, ApplyChangesEventArgs e);
    [Obsolete("The ChartWizard is obsolete now. Use the ChartDesigner instead.")]
    public delegate void InitializePageEventHandler(object sender, InitializePageEventArgs e);
}
