/*
 * Designer model for a pie fly-in animation: it declares no members besides its constructor, which
 * forwards to PieAnimationBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region PieFlyInAnimationModel

	[ModelOf(typeof(PieFlyInAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PieFlyInAnimation")]
	public class PieFlyInAnimationModel : PieAnimationBaseModel {
		protected internal PieFlyInAnimationModel(PieFlyInAnimation pieAnimation,
			CustomModelProvider customModelProvider) : base(pieAnimation, customModelProvider) {}
	}
	#endregion
}
