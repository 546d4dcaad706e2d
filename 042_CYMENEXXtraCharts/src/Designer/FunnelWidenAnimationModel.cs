/*
 * Designer model for a funnel widen animation: it declares no members besides its constructor,
 * which forwards to FunnelAnimationBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region FunnelWidenAnimationModel

	[ModelOf(typeof(FunnelWidenAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FunnelWidenAnimation")]
	public class FunnelWidenAnimationModel : FunnelAnimationBaseModel {
		protected internal FunnelWidenAnimationModel(FunnelWidenAnimation funnelAnimation,
			CustomModelProvider customModelProvider) : base(funnelAnimation, customModelProvider) {}
	}
	#endregion
}
