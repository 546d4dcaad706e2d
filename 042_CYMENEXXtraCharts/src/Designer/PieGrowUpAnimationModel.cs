/*
 * Designer model for a pie grow-up animation: it declares no members besides its constructor,
 * which forwards to PieAnimationBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region PieGrowUpAnimationModel

	[ModelOf(typeof(PieGrowUpAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PieGrowUpAnimation")]
	public class PieGrowUpAnimationModel : PieAnimationBaseModel {
		protected internal PieGrowUpAnimationModel(PieGrowUpAnimation pieAnimation,
			CustomModelProvider customModelProvider) : base(pieAnimation, customModelProvider) {}
	}
	#endregion
}
