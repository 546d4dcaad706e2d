/*
 * Designer model for a pie spin animation: it inherits Direction and RotationCount from
 * PieSpinAnimationBaseModel and declares only its constructor.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region PieSpinAnimationModel

	[ModelOf(typeof(PieSpinAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PieSpinAnimation")]
	public class PieSpinAnimationModel : PieSpinAnimationBaseModel {
		protected internal PieSpinAnimationModel(PieSpinAnimation pieAnimation,
			CustomModelProvider customModelProvider) : base(pieAnimation, customModelProvider) {}
	}
	#endregion
}
