/*
 * Designer model for a pie drop-in animation: it declares no members besides its constructor,
 * which forwards to PieAnimationBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region PieDropInAnimationModel

	[ModelOf(typeof(PieDropInAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PieDropInAnimation")]
	public class PieDropInAnimationModel : PieAnimationBaseModel {
		protected internal PieDropInAnimationModel(PieDropInAnimation pieAnimation,
			CustomModelProvider customModelProvider) : base(pieAnimation, customModelProvider) {}
	}
	#endregion
}
