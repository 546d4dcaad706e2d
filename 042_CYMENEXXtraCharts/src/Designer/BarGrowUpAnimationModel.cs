/*
 * Designer model for a bar grow-up animation: it declares no members besides its constructor,
 * which passes the animation and model provider on to BarAnimationBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region BarGrowUpAnimationModel

	[ModelOf(typeof(BarGrowUpAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BarGrowUpAnimation")]
	public class BarGrowUpAnimationModel : BarAnimationBaseModel {
		protected internal BarGrowUpAnimationModel(BarGrowUpAnimation barAnimation,
			CustomModelProvider customModelProvider) : base(barAnimation, customModelProvider) {}
	}
	#endregion
}
