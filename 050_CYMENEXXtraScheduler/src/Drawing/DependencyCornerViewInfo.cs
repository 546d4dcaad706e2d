/*
 * Holds a dependency corner's type, its connection point and the dependency view infos adjacent to
 * it; that collection starts empty, not null.
 */
using System.Drawing;
namespace CYMENEX.XtraScheduler.Drawing {
	#region DependencyCornerViewInfo
	public class DependencyCornerViewInfo {
		public DependencyCornerViewInfo() {
			AdjacentDependencyViewInfos = new DependencyViewInfoCollection();
		}
		public DependencyCornerType Type { get; set; }
		public Point ConnectionPoint { get; set; }
		public DependencyViewInfoCollection AdjacentDependencyViewInfos { get; set; }
	}
	#endregion
}
