/*
 * Pairs a set of ChartElementChange flags with a description of what changed; the Should*
 * properties each test a single flag in Change, which stays settable after construction.
 */
namespace CYMENEX.Charts.Native {
    public class ChartUpdate {
        ChartElementChange change;
        public ChartElementChange Change { get { return change; } set { change = value; } }
        public bool ShouldUpdateAutoSeries { get { return (change & ChartElementChange.UpdateAutoSeries) != 0; } }
        public bool ShouldUpdateAutoSeriesProperties { get { return (change & ChartElementChange.UpdateAutoSeriesProperties) != 0; } }
        public bool ShouldUpdateSeriesBinding { get { return (change & ChartElementChange.UpdateSeriesBinding) != 0; } }
        public ChartUpdateInfoBase UpdateInfo { get; private set; }
        public ChartUpdate(ChartUpdateInfoBase updateInfo)
            : this(ChartElementChange.None, updateInfo) {
        }
        /// <summary>
        /// For updates that carry only flags, the info object records just the sender.
        /// </summary>
        public ChartUpdate(object sender, ChartElementChange change) : this(change, new EmptyUpdateInfo(sender))
        {
        }
        public ChartUpdate(ChartElementChange change, ChartUpdateInfoBase updateInfo) {
            this.change = change;
            this.UpdateInfo = updateInfo;
        }
    }
}
