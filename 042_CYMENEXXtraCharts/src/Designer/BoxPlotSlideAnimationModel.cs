/*
 * Designer model for a box-plot slide animation that exposes one editable Direction. The getter
 * reads the wrapped element each time, and the setter passes the name "Direction" and the value to
 * the inherited SetProperty.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region BoxPlotSlideAnimationModel

	[ModelOf(typeof(BoxPlotSlideAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSlideAnimation")]
	public class BoxPlotSlideAnimationModel : BoxPlotAnimationBaseModel {
		/// <summary>
		/// Throws InvalidCastException if ChartElement is not a BoxPlotSlideAnimation; the
		/// constructor accepts only that type.
		/// </summary>
		BoxPlotSlideAnimation BoxPlotAnimation { get { return (BoxPlotSlideAnimation)ChartElement; } }
		#region Properties
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BoxPlotSlideAnimation.Direction")]
		public AnimationDirection Direction { get { return BoxPlotAnimation.Direction; } set {
				SetProperty("Direction", value);
		}
		#endregion
		}
		protected internal BoxPlotSlideAnimationModel(BoxPlotSlideAnimation boxPlotAnimation,
			CustomModelProvider customModelProvider) : base(boxPlotAnimation, customModelProvider) {}
	}
	#endregion
}
