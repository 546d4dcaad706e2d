/*
 * Designer model for a financial expand animation: it declares no members besides its constructor,
 * which forwards the animation and model provider to FinancialAnimationBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region FinancialExpandAnimationModel

	[ModelOf(typeof(FinancialExpandAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FinancialExpandAnimation")]
	public class FinancialExpandAnimationModel : FinancialAnimationBaseModel {
		protected internal FinancialExpandAnimationModel(FinancialExpandAnimation financialAnimation,
			CustomModelProvider customModelProvider) : base(financialAnimation, customModelProvider) {}
	}
	#endregion
}
