/*
 * Designer model for a funnel grow-up animation: it declares no members besides its constructor,
 * which forwards the animation and provider to FunnelAnimationBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region FunnelGrowUpAnimationModel

	[ModelOf(typeof(FunnelGrowUpAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FunnelGrowUpAnimation")]
	public class FunnelGrowUpAnimationModel : FunnelAnimationBaseModel {
		protected internal FunnelGrowUpAnimationModel(FunnelGrowUpAnimation funnelAnimation,
			CustomModelProvider customModelProvider) : base(funnelAnimation, customModelProvider) {}
	}
	#endregion
}
