/*
 * Deletes a series through the base delete command. Instead of per-series properties, it caches
 * the chart's annotations as an array and, when restoring, replaces the annotation repository's
 * contents with that array.
 */
using CYMENEX.XtraCharts.Native;

namespace CYMENEX.XtraCharts.Designer.Native {
	public class DeleteOnlySeriesCommand : DeleteSeriesCommand {
		public DeleteOnlySeriesCommand(CommandManager commandManager, SeriesCollection seriesCollection)
			: base(commandManager, seriesCollection) {
		}
		protected override object CreateCollectionPropertiesCache(Series chartElement) {
			return CommonUtils.FindChartContainer(chartElement)
				.Chart.AnnotationRepository.ToArray();
		}
		protected override void RestoreCollectionProperties(Series chartElement, object properties) {
			// The cast requires the Annotation array built by CreateCollectionPropertiesCache.
			Annotation[] annotations = (Annotation[])properties;
			AnnotationRepository annotationRepository = CommonUtils.FindChartContainer(chartElement).Chart.AnnotationRepository;
			// EndUpdate in finally closes the batch even if Clear or AddRange throws.
			annotationRepository.BeginUpdate();
			try {
				annotationRepository.Clear();
				annotationRepository.AddRange(annotations);
			} finally {
				annotationRepository.EndUpdate();
			}
		}
	}
}
