/*
 * Designer model for a nested doughnut view, adding InnerIndent, Weight and Group to the doughnut
 * properties it inherits. Each getter reads the wrapped NestedDoughnutSeriesView directly. Each
 * setter hands a name-and-value pair to the inherited SetProperty rather than writing the view
 * itself.
 */
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.Charts.Native;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(NestedDoughnutSeriesView)), GroupPrefix("View: "), TypeConverter(typeof(NestedDoughnutSeriesViewTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnNestedDoughnut", "NestedDoughnutSeriesView")]
    public class NestedDoughnutSeriesViewModel : DoughnutSeriesViewModel {
		/// <summary>
		/// Shadows the doughnut model's typed SeriesView with a narrower cast, so members here see
		/// nested-doughnut properties. The cast throws if the underlying view is another type.
		/// </summary>
		protected NestedDoughnutSeriesView SeriesView {
			get { return (NestedDoughnutSeriesView)base.SeriesView; }
		}
		

		internal override XtraCharts.Localization.ChartStringId LocalizationStringId {
			get { return XtraCharts.Localization.ChartStringId.SvnNestedDoughnut; }
		}
		

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.NestedDoughnutSeriesView.InnerIndent")]
		[PropertyForOptions]
		public double InnerIndent {
			get {
				return SeriesView.InnerIndent;
			}
			set {
				SetProperty("InnerIndent", value);
			}
		}
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.NestedDoughnutSeriesView.Weight")]
		[PropertyForOptions]
		public double Weight {
			get {
				return SeriesView.Weight;
			}
			set {
				SetProperty("Weight", value);
			}
		}
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.NestedDoughnutSeriesView.Group")]
		[UseEditor(typeof(StackedGroupControl), typeof(StackedGroupControlAdapter)), TypeConverter(typeof(ObjectTypeConverter)), Editor(typeof(SeriesGroupModelEditor), typeof(UITypeEditor))]
		[PropertyForOptions]
		public object Group {
			get {
				return SeriesView.Group;
			}
			set {
				SetProperty("Group", value);
			}
		}

		#region ViewController

		protected internal NestedDoughnutSeriesViewModel(NestedDoughnutSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
		#endregion
	}
}
