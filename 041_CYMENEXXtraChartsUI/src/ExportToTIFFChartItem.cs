/*
 * A chart toolbar button whose only customization is its command id; all four constructors pass
 * their arguments unchanged to the base button.
 */
namespace CYMENEX.XtraCharts.UI {
    public class ExportToTIFFChartItem : ChartCommandBarButtonItem {
        public ExportToTIFFChartItem() : base() {
        }
        public ExportToTIFFChartItem(CYMENEX.XtraBars.BarManager manager) : base(manager) {
        }
        public ExportToTIFFChartItem(string caption) : base(caption) {
        }
        public ExportToTIFFChartItem(CYMENEX.XtraBars.BarManager manager, string caption) : base(manager, caption) {
        }
        /// <summary>
        /// Returns the fixed ExportToTIFF value on every read, so every instance maps to the same
        /// command whichever constructor built it.
        /// </summary>
        protected override CYMENEX.XtraCharts.Commands.ChartCommandId CommandId {
            get { return CYMENEX.XtraCharts.Commands.ChartCommandId.ExportToTIFF; }
        }
    }
}
