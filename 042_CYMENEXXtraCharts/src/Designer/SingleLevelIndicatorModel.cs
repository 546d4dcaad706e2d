/*
 * Abstract designer model over a SingleLevelIndicator that adds a ValueLevel property. The getter
 * reads straight from the wrapped indicator, while the setter goes through the inherited
 * SetProperty. SubsetBasedIndicatorModel and RegressionLineModel build on it.
 */
using CYMENEX.XtraCharts.Designer.Native;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils.Controls;
using CYMENEX.XtraCharts;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(SingleLevelIndicator))]
	public abstract class SingleLevelIndicatorModel : IndicatorModel {
		protected SingleLevelIndicator Indicator {
			get { return (SingleLevelIndicator)base.Indicator; }
		}
		[PropertyForOptions("Behavior"), LocalizableCategory(DesignerCategories.Behavior), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SingleLevelIndicator.ValueLevel")]
		public ValueLevel ValueLevel {
			get { return Indicator.ValueLevel; }
			// The name is passed as a string literal, so renaming the property leaves this literal
			// unchanged.
			set { SetProperty("ValueLevel", value); }
		}
		protected internal SingleLevelIndicatorModel(SingleLevelIndicator indicator, CustomModelProvider customModelProvider) : base(indicator, customModelProvider) {
		}
	}
}
