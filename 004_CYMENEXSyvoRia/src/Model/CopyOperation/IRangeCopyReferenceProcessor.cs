/*
 * Updates chart references, and looks up target slicers and timelines by their source names.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IRangeCopyReferenceProcessor {
		void UpdateChartReferences(Chart chart);
		Slicer GetTargetSlicerBySourceSlicerName(string name);
		Timeline GetTargetTimelineBySourceTimelineName(string name);
	}
}
