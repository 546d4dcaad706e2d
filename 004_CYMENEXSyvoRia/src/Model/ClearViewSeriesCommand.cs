/*
 * Removes all series of one chart view, then renumbers the series orders of the whole chart.
 */
namespace CYMENEX.SyvoRia.Model {
    public class ClearViewSeriesCommand : ErrorHandledWorksheetCommand {
        readonly IChartView view;
        public ClearViewSeriesCommand(IErrorHandler errorHandler, IChartView view) : base(view.Parent.DocumentModel, errorHandler) {
            this.view = view;
        }
        protected internal override void ExecuteCore() {
            ChartViewCollection views = view.Parent.Views;
            int viewIndex = view.IndexOfView;
            // The first view is kept and only emptied; any other view is removed entirely after
            // its secondary axes are cleared, and the remaining series are then renumbered from 0.
            if (viewIndex == 0)
                view.Series.Clear();
            else {
                SwitchAxesHelper.ClearSecondaryAxes(view);
                views.RemoveAt(viewIndex);
            }
            ChangeAllSeriesOrdersCommand.Execute(ErrorHandler, view.Parent);
        }
        /// <summary>
        /// There is nothing to do for a detached view or for one that has no series.
        /// </summary>
        protected internal override bool Validate() {
            return view.IsContained && (view.Series.Count > 0);
        }
    }
}
