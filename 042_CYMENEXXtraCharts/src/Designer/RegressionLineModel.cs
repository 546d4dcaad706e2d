/*
 * Designer model for a RegressionLine indicator, converted by RegressionLineTypeConverter instead
 * of the moving-average converter; it inherits ValueLevel from SingleLevelIndicatorModel and adds
 * no property of its own.
 */
using CYMENEX.XtraCharts.Designer.Native;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils.Controls;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Design;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(RegressionLine))]
	[TypeConverter(typeof(RegressionLineTypeConverter))]
	public class RegressionLineModel : SingleLevelIndicatorModel {
		/// <summary>
		/// Hides the base Indicator with a RegressionLine-typed getter, matching the constructor's
		/// parameter type.
		/// </summary>
		protected RegressionLine Indicator {
			get { return (RegressionLine)base.Indicator; }
		}
		protected internal RegressionLineModel(RegressionLine indicator, CustomModelProvider customModelProvider) : base(indicator, customModelProvider) {
		}
	}
}
