/*
 * Designer model for a financial slide animation that exposes one Direction. Its getter reads the
 * wrapped element each time, and its setter passes the name "Direction" and the value to the
 * inherited SetProperty.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	#region FinancialSlideAnimationModel

	[ModelOf(typeof(FinancialSlideAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FinancialSlideAnimation")]
	public class FinancialSlideAnimationModel : FinancialAnimationBaseModel {
		/// <summary>
		/// Throws InvalidCastException if ChartElement is not a FinancialSlideAnimation; the
		/// constructor accepts only that type.
		/// </summary>
		FinancialSlideAnimation FinancialAnimation { get { return (FinancialSlideAnimation)ChartElement; } }
		#region Properties
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FinancialSlideAnimation.Direction")]
		public AnimationDirection Direction { get { return FinancialAnimation.Direction; } set { SetProperty("Direction", value); } }
		#endregion
		protected internal FinancialSlideAnimationModel(FinancialSlideAnimation financialAnimation,
			CustomModelProvider customModelProvider) : base(financialAnimation, customModelProvider) {}
	}
	#endregion
}
