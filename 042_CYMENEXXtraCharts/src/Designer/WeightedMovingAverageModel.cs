/*
 * Designer model for a WeightedMovingAverage indicator, shown through MovingAverageTypeConverter;
 * its editable properties all come from MovingAverageModel and its bases.
 */
using CYMENEX.XtraCharts.Designer.Native;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils.Controls;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Design;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(WeightedMovingAverage))]
	[TypeConverter(typeof(MovingAverageTypeConverter))]
	public class WeightedMovingAverageModel : MovingAverageModel {
		/// <summary>
		/// Typed view of the inherited Indicator, matching the WeightedMovingAverage that the
		/// constructor takes.
		/// </summary>
		protected WeightedMovingAverage Indicator {
			get { return (WeightedMovingAverage)base.Indicator; }
		}
		protected internal WeightedMovingAverageModel(WeightedMovingAverage indicator, CustomModelProvider customModelProvider) : base(indicator, customModelProvider) {
		}
	}
}
