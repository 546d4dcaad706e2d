/*
 * Designer model for a pie fan grow-up animation: it declares no members besides its constructor,
 * which forwards to PieAnimationBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region PieFanGrowUpAnimationModel

	[ModelOf(typeof(PieFanGrowUpAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PieFanGrowUpAnimation")]
	public class PieFanGrowUpAnimationModel : PieAnimationBaseModel {
		protected internal PieFanGrowUpAnimationModel(PieFanGrowUpAnimation pieAnimation,
			CustomModelProvider customModelProvider) : base(pieAnimation, customModelProvider) {}
	}
	#endregion
}
