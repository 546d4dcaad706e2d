/*
 * Designer model for a bar slide animation that exposes one editable Direction. Reads come
 * straight from the wrapped element, and writes are handed to the inherited SetProperty with the
 * property's name.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	#region BarSlideAnimationModel

	[ModelOf(typeof(BarSlideAnimation))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BarSlideAnimation")]
	public class BarSlideAnimationModel : BarAnimationBaseModel {
		/// <summary>
		/// Throws InvalidCastException if ChartElement is not a BarSlideAnimation; the constructor
		/// accepts only that type.
		/// </summary>
		BarSlideAnimation BarAnimation { get { return (BarSlideAnimation)ChartElement; } }
		#region Properties
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BarSlideAnimation.Direction")]
		public AnimationDirection Direction { get { return BarAnimation.Direction; } set {
				SetProperty("Direction", value);
		}
		#endregion
		}
		protected internal BarSlideAnimationModel(BarSlideAnimation barAnimation,
			CustomModelProvider customModelProvider) : base(barAnimation, customModelProvider) {}
	}
	#endregion
}
