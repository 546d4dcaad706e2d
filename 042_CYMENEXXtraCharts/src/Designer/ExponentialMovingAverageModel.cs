/*
 * Designer model for an ExponentialMovingAverage indicator, shown through
 * MovingAverageTypeConverter; its editable properties all come from MovingAverageModel and its
 * bases.
 */
using CYMENEX.XtraCharts.Designer.Native;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils.Controls;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Design;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(ExponentialMovingAverage))]
	[TypeConverter(typeof(MovingAverageTypeConverter))]
	public class ExponentialMovingAverageModel : MovingAverageModel {
		/// <summary>
		/// Typed view of the inherited Indicator; the constructor accepts only an
		/// ExponentialMovingAverage, which is the type this cast expects.
		/// </summary>
		protected ExponentialMovingAverage Indicator {
			get { return (ExponentialMovingAverage)base.Indicator; }
		}
		protected internal ExponentialMovingAverageModel(ExponentialMovingAverage indicator, CustomModelProvider customModelProvider) : base(indicator, customModelProvider) {
		}
	}
}
