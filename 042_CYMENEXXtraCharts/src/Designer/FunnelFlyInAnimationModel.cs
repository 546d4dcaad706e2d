/*
 * Designer model for a funnel fly-in animation: it declares no members besides its constructor,
 * which forwards to FunnelAnimationBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region FunnelFlyInAnimationModel

	[ModelOf(typeof(FunnelFlyInAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FunnelFlyInAnimation")]
	public class FunnelFlyInAnimationModel : FunnelAnimationBaseModel {
		protected internal FunnelFlyInAnimationModel(FunnelFlyInAnimation funnelAnimation,
			CustomModelProvider customModelProvider) : base(funnelAnimation, customModelProvider) {}
	}
	#endregion
}
