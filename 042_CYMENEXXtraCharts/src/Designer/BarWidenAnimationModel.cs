/*
 * Designer model for a bar widen animation: it declares no members besides its constructor, which
 * passes the animation and model provider on to BarAnimationBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region BarWidenAnimationModel

	[ModelOf(typeof(BarWidenAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BarWidenAnimation")]
	public class BarWidenAnimationModel : BarAnimationBaseModel {
		protected internal BarWidenAnimationModel(BarWidenAnimation barAnimation,
			CustomModelProvider customModelProvider) : base(barAnimation, customModelProvider) {}
	}
	#endregion
}
