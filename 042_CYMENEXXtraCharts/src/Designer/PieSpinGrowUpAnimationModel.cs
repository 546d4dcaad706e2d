/*
 * Designer model for a pie spin grow-up animation: it inherits Direction and RotationCount from
 * PieSpinAnimationBaseModel and declares only its constructor.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region PieSpinGrowUpAnimationModel

	[ModelOf(typeof(PieSpinGrowUpAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PieSpinGrowUpAnimation")]
	public class PieSpinGrowUpAnimationModel : PieSpinAnimationBaseModel {
		protected internal PieSpinGrowUpAnimationModel(PieSpinGrowUpAnimation pieAnimation,
			CustomModelProvider customModelProvider) : base(pieAnimation, customModelProvider) {}
	}
	#endregion
}
