/*
 * Abstract base for bar label models. Each visible property reads from the wrapped BarSeriesLabel
 * and writes through the inherited SetProperty under its own name, so subclasses share one set of
 * bar options.
 */
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {

	[ModelOf(typeof(BarSeriesLabel))]
	public abstract class BarSeriesLabelModel : SeriesLabelBaseModel {
		/// <summary>
		/// Narrows the base label to BarSeriesLabel; the constructor hands a BarSeriesLabel down to
		/// the base, and the cast throws if any other type comes back.
		/// </summary>
		protected BarSeriesLabel SeriesLabel { get { return (BarSeriesLabel)base.SeriesLabel; } }

		[
		LocalizableCategory(DesignerCategories.Behavior),
		TypeConverter(typeof(BooleanTypeConverter)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BarSeriesLabel.ShowForZeroValues")
		]
		public bool ShowForZeroValues {
			get { return SeriesLabel.ShowForZeroValues; }
			set { SetProperty("ShowForZeroValues", value); }
		}

		/// <summary>
		/// Position and Indent are grouped as options and marked as depending on LabelsVisibility;
		/// some subclasses hide both with unbrowsable local properties.
		/// </summary>
		[
		PropertyForOptions,
		DependentUpon("LabelsVisibility"),
		LocalizableCategory(DesignerCategories.Behavior),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BarSeriesLabel.Position")
		]
		public BarSeriesLabelPosition Position {
			get { return SeriesLabel.Position; }
			set { SetProperty("Position", value); }
		}

		[
		PropertyForOptions,
		DependentUpon("LabelsVisibility"),
		LocalizableCategory(DesignerCategories.Behavior),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BarSeriesLabel.Indent")
		]
		public int Indent {
			get { return SeriesLabel.Indent; }
			set { SetProperty("Indent", value); }
		}

		protected internal BarSeriesLabelModel(BarSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}
}
