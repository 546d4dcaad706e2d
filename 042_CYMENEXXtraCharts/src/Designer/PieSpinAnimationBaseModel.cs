/*
 * Abstract designer model shared by the pie spin and pie spin grow-up models. It exposes Direction
 * and RotationCount by reading the wrapped element and writing through SetProperty.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {

	#region PieSpinAnimationBaseModel

	[ModelOf(typeof(PieSpinAnimationBase))]
	public abstract class PieSpinAnimationBaseModel : PieAnimationBaseModel {
		/// <summary>
		/// Throws InvalidCastException if ChartElement is not a PieSpinAnimationBase; both derived
		/// models pass their own spin animation, which satisfies this cast.
		/// </summary>
		PieSpinAnimationBase PieAnimation { get { return (PieSpinAnimationBase)ChartElement; } }
		#region Properties
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PieSpinAnimationBase.Direction")]
		public PieSweepDirection Direction { get { return PieAnimation.Direction; } set { SetProperty("Direction", value); } }

		/// <summary>
		/// RotationCount is a float, so fractional values such as 1.5 can be carried through.
		/// </summary>
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PieSpinAnimationBase.RotationCount")]
		public float RotationCount { get { return PieAnimation.RotationCount; } set { SetProperty("RotationCount", value); } }
		#endregion
		protected internal PieSpinAnimationBaseModel(PieSpinAnimationBase pieAnimation,
			CustomModelProvider customModelProvider) : base(pieAnimation, customModelProvider) {}
	}
	#endregion
}
