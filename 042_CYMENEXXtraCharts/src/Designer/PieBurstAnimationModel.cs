/*
 * Designer model for a pie burst animation: it declares no members besides its constructor, which
 * forwards to PieAnimationBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region PieBurstAnimationModel

	[ModelOf(typeof(PieBurstAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PieBurstAnimation")]
	public class PieBurstAnimationModel : PieAnimationBaseModel {
		protected internal PieBurstAnimationModel(PieBurstAnimation pieAnimation,
			CustomModelProvider customModelProvider) : base(pieAnimation, customModelProvider) {}
	}
	#endregion
}
