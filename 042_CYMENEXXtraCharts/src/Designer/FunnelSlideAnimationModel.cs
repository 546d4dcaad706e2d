/*
 * Designer model for a funnel slide animation that exposes one Direction. Reads come from the
 * wrapped element, and writes are handed to the inherited SetProperty with the property's name.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region FunnelSlideAnimationModel

	[ModelOf(typeof(FunnelSlideAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FunnelSlideAnimation")]
	public class FunnelSlideAnimationModel : FunnelAnimationBaseModel {
		/// <summary>
		/// Throws InvalidCastException if ChartElement is not a FunnelSlideAnimation; the
		/// constructor accepts only that type.
		/// </summary>
		FunnelSlideAnimation FunnelAnimation { get { return (FunnelSlideAnimation)ChartElement; } }
		#region Properties
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FunnelSlideAnimation.Direction")]
		public AnimationDirection Direction { 
			get { return FunnelAnimation.Direction; }
			set { SetProperty("Direction", value); }
		}
		#endregion
		protected internal FunnelSlideAnimationModel(FunnelSlideAnimation funnelAnimation,
			CustomModelProvider customModelProvider) : base(funnelAnimation, customModelProvider) {}
	}
	#endregion
}
