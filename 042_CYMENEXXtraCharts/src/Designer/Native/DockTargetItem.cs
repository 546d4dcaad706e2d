/*
 * Wraps a model for display in a list of dock targets. ToString gives the dock target's name, and
 * two items are equal when they refer to the same dock target object.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
	using CYMENEX.XtraCharts;
	using CYMENEX.XtraCharts.Native;
	
	public class DockTargetItem {
		private readonly ChartElementModel dockTargetModel;
		private readonly IDockTarget dockTarget;

		public ChartElementModel DockTargetModel {
			get { return dockTargetModel; }
		}

		public DockTargetItem(ChartElementModel dockTargetModel) {
			this.dockTargetModel = dockTargetModel;
			// Null when the model is null or when its element is not an IDockTarget.
			this.dockTarget = dockTargetModel != null ? this.dockTargetModel.ChartElement as IDockTarget : null;
		}
		public override string ToString() {
			return AnnotationHelper.GetDockTargetName(dockTarget);
		}
		public override bool Equals(object obj) {
			var item = obj as DockTargetItem;
			if (item == null)
				return false;
			return item.dockTarget == dockTarget;
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}
}
