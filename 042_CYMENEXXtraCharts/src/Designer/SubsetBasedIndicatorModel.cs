/*
 * Abstract designer model over a SubsetBasedIndicator that adds PointsCount on top of the
 * ValueLevel it inherits. Reads come directly from the indicator, and writes pass through the
 * inherited SetProperty.
 */
using CYMENEX.XtraCharts.Designer.Native;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils.Controls;
using CYMENEX.XtraCharts;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(SubsetBasedIndicator))]
	public abstract class SubsetBasedIndicatorModel : SingleLevelIndicatorModel {
		protected SubsetBasedIndicator Indicator {
			get { return (SubsetBasedIndicator)base.Indicator; }
		}
		[PropertyForOptions("Behavior"), LocalizableCategory(DesignerCategories.Behavior), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SubsetBasedIndicator.PointsCount")]
		public int PointsCount {
			get { return Indicator.PointsCount; }
			// No range check happens here, so any int, including zero or a negative value, is
			// handed to SetProperty as is.
			set { SetProperty("PointsCount", value); }
		}
		protected internal SubsetBasedIndicatorModel(SubsetBasedIndicator indicator, CustomModelProvider customModelProvider) : base(indicator, customModelProvider) {
		}
	}
}
