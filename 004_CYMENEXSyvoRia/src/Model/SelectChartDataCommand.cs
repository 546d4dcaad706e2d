/*
 * Applies the select-data dialog's choices to a chart: it optionally modifies the ranges through
 * the base command, and always sets PlotVisibleOnly to the inverse of ShowDataInHiddenRowsColumns.
 * ModifyChartRanges defaults to true; when it is false, Validate passes without running the base
 * checks, and only the hidden-data setting changes.
 */
using CYMENEX.Office;
namespace CYMENEX.SyvoRia.Model
{
    public class SelectChartDataCommand : ModifyChartRangesCommand, IChartSelectDataInfoEx
    {
        public SelectChartDataCommand(IDocumentModelPart documentModelPart, IErrorHandler errorHandler) :
            base(documentModelPart, errorHandler) {
            ModifyChartRanges = true;
        }
        #region IChartSelectDataInfoEx Members
        public bool ShowDataInHiddenRowsColumns { get; set; }
        public bool ModifyChartRanges { get; set; }
        #endregion

        protected internal override bool Validate()
        {
            if (!ModifyChartRanges)
                return true;
            return base.Validate();
        }
        protected internal override void ExecuteCore()
        {
            Chart.BeginUpdate();
            try
            {
                if (ModifyChartRanges)
                    base.ExecuteCore();
                Chart.PlotVisibleOnly = !ShowDataInHiddenRowsColumns;
            }
            finally
            {
                Chart.EndUpdate();
            }
        }
    }
}
