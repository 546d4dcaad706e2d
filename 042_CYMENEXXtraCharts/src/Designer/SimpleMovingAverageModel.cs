/*
 * Designer model for a SimpleMovingAverage indicator, shown through MovingAverageTypeConverter; it
 * adds nothing beyond a typed Indicator getter and relies on MovingAverageModel for its
 * properties.
 */
using CYMENEX.XtraCharts.Designer.Native;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils.Controls;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Design;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(SimpleMovingAverage))]
	[TypeConverter(typeof(MovingAverageTypeConverter))]
	public class SimpleMovingAverageModel : MovingAverageModel {
		/// <summary>
		/// Casts the base Indicator back to the type that the constructor received.
		/// </summary>
		protected SimpleMovingAverage Indicator {
			get { return (SimpleMovingAverage)base.Indicator; }
		}
		protected internal SimpleMovingAverageModel(SimpleMovingAverage indicator, CustomModelProvider customModelProvider) : base(indicator, customModelProvider) {
		}
	}
}
