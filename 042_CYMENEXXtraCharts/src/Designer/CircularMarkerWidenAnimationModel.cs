/*
 * Designer model for a circular-marker widen animation: it declares no members besides its
 * constructor, which forwards the animation and model provider to
 * CircularMarkerAnimationBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	#region CircularMarkerWidenAnimationModel

	[ModelOf(typeof(CircularMarkerWidenAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CircularMarkerWidenAnimation")]
	public class CircularMarkerWidenAnimationModel : CircularMarkerAnimationBaseModel {
		protected internal CircularMarkerWidenAnimationModel(CircularMarkerWidenAnimation markerAnimation,
			CustomModelProvider customModelProvider) : base(markerAnimation, customModelProvider) {}
	}
	#endregion
}
