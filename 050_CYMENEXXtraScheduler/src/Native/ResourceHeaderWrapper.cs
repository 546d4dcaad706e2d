/*
 * Captures a resource's expanded state once, at construction, from either a header's resource or a
 * cell layer, and exposes it read-only.
 */
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Drawing;
namespace CYMENEX.XtraScheduler.Native {
	#region ResourceHeaderWrapper
	public class ResourceHeaderWrapper {
		bool isExpanded = false;
		public ResourceHeaderWrapper(SchedulerHeader header) { isExpanded = ((IInternalResource)header.Resource).IsExpanded; }
		public ResourceHeaderWrapper(CellsLayerInfoBase layerInfo) { isExpanded = layerInfo.IsExpanded; }
		public bool IsExpanded { get { return isExpanded; } }
	}
	#endregion
}
