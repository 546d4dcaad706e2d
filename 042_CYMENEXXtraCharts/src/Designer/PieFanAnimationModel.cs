/*
 * Designer model for a pie fan animation: it declares no members besides its constructor, which
 * forwards to PieAnimationBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region PieFanAnimationModel

	[ModelOf(typeof(PieFanAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PieFanAnimation")]
	public class PieFanAnimationModel : PieAnimationBaseModel {
		protected internal PieFanAnimationModel(PieFanAnimation pieAnimation,
			CustomModelProvider customModelProvider) : base(pieAnimation, customModelProvider) {}
	}
	#endregion
}
