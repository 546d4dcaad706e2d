/*
 * Designer model for an indicator unwrap animation, exposing Direction as an
 * IndicatorAnimationUnwrapDirection. The getter reads the wrapped element, and the setter passes
 * "Direction" and the value to SetProperty.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region IndicatorUnwrapAnimationModel

	[ModelOf(typeof(IndicatorUnwrapAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.IndicatorUnwrapAnimation")]
	public class IndicatorUnwrapAnimationModel : IndicatorAnimationBaseModel {
		/// <summary>
		/// Throws InvalidCastException if ChartElement is not an IndicatorUnwrapAnimation.
		/// </summary>
		IndicatorUnwrapAnimation Animation { get { return (IndicatorUnwrapAnimation)ChartElement; } }
		#region Properties
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.IndicatorUnwrapAnimation.Direction")]
		public IndicatorAnimationUnwrapDirection Direction { 
			get { return Animation.Direction; }
			set { SetProperty("Direction", value); }
		}
		#endregion
		/// <summary>
		/// Although the parameter is named seriesAnimation, its type limits it to an
		/// IndicatorUnwrapAnimation, which is passed on to IndicatorAnimationBaseModel.
		/// </summary>
		protected internal IndicatorUnwrapAnimationModel(IndicatorUnwrapAnimation seriesAnimation,
			CustomModelProvider customModelProvider) : base(seriesAnimation, customModelProvider) {}
	}
	#endregion
}
