/*
 * Designer model for a TriangularMovingAverage indicator, shown through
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
	[ModelOf(typeof(TriangularMovingAverage))]
	[TypeConverter(typeof(MovingAverageTypeConverter))]
	public class TriangularMovingAverageModel : MovingAverageModel {
		/// <summary>
		/// Typed view of the inherited Indicator; the constructor accepts only a
		/// TriangularMovingAverage, which is the type this cast expects.
		/// </summary>
		protected TriangularMovingAverage Indicator {
			get { return (TriangularMovingAverage)base.Indicator; }
		}
		protected internal TriangularMovingAverageModel(TriangularMovingAverage indicator, CustomModelProvider customModelProvider) : base(indicator, customModelProvider) {
		}
	}
}
