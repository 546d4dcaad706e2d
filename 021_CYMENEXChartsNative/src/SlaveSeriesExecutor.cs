/*
 * Executor that does no work and returns NoChanges for any context.
 */
namespace CYMENEX.Charts.Native { 
	class SlaveSeriesExecutor : IUpdateActionExecutor {
		readonly SeriesController seriesController;
		public SlaveSeriesExecutor(SeriesController seriesController) {
			this.seriesController = seriesController;
		}
		public SeriesControllerChanges Execute(SeriesController.IExecutorContext context) {
			return SeriesControllerChanges.NoChanges;
		}
	}
}
