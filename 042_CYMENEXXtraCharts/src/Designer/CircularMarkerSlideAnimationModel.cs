/*
 * Designer model for a circular-marker slide animation, exposing Direction as a
 * CircularMarkerAnimationDirection rather than the AnimationDirection used by the bar, box-plot,
 * financial and funnel slide models. Reads go to the wrapped element, and writes go through
 * SetProperty.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region CircularMarkerSlideAnimationModel

	[ModelOf(typeof(CircularMarkerSlideAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CircularMarkerSlideAnimation")]
	public class CircularMarkerSlideAnimationModel : CircularMarkerAnimationBaseModel {
		/// <summary>
		/// Throws InvalidCastException if ChartElement is not a CircularMarkerSlideAnimation.
		/// </summary>
		CircularMarkerSlideAnimation MarkerAnimation { get { return (CircularMarkerSlideAnimation)ChartElement; } }
		#region Properties
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CircularMarkerSlideAnimation.Direction")]
		public CircularMarkerAnimationDirection Direction { get { return MarkerAnimation.Direction; } set {
			// The model keeps no copy, so the next get reads whatever the element holds after
			// SetProperty.
			SetProperty("Direction", value);
		}
		#endregion
		}
		protected internal CircularMarkerSlideAnimationModel(CircularMarkerSlideAnimation markerAnimation,
			CustomModelProvider customModelProvider) : base(markerAnimation, customModelProvider) {}
	}
	#endregion
}
