/*
 * Declares an action button handler delegate, a struct pairing a ChartAppearance with a palette
 * index, and an enum naming the Undo and Redo buttons.
 */
using CYMENEX.Utils.Collections;
using System.Windows.Forms;
using CYMENEX.XtraCharts.Native;
using CYMENEX.Charts.Core;

namespace CYMENEX.XtraCharts.Designer.Native {
    public delegate void ActionButtonPressedEventHandler(object sender, ActionButtonPressedEventArgs e);
    public struct ChartAppearanceModel
    {
        public ChartAppearance Appearance;
        public int CurrentPaletteIndex;
    }

    public enum ActionButtonType
    {
        Undo,
        Redo,
    }
}
