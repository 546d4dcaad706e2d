/*
 * Designer model for a pie pop-up animation: it declares no members besides its constructor, which
 * forwards to PieAnimationBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region PiePopUpAnimationModel

	[ModelOf(typeof(PiePopUpAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PiePopUpAnimation")]
	public class PiePopUpAnimationModel : PieAnimationBaseModel {
		protected internal PiePopUpAnimationModel(PiePopUpAnimation pieAnimation,
			CustomModelProvider customModelProvider) : base(pieAnimation, customModelProvider) {}
	}
	#endregion
}
