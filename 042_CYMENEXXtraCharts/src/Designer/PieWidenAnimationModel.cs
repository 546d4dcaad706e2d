/*
 * Designer model for a pie widen animation: it declares no members besides its constructor, which
 * forwards to PieAnimationBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region PieWidenAnimationModel

	[ModelOf(typeof(PieWidenAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PieWidenAnimation")]
	public class PieWidenAnimationModel : PieAnimationBaseModel {
		protected internal PieWidenAnimationModel(PieWidenAnimation pieAnimation,
			CustomModelProvider customModelProvider) : base(pieAnimation, customModelProvider) {}
	}
	#endregion
}
