/*
 * Designer model for a bubble label, built on the point label model. It keeps LineLength hidden
 * and exposes IndentFromMarker as an appearance option.
 */
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {

	[
	ModelOf(typeof(BubbleSeriesLabel)), 
	TypeConverter(typeof(Design.BubbleSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BubbleSeriesLabel")
	]
	public class BubbleSeriesLabelModel : PointSeriesLabelModel {
		protected BubbleSeriesLabel SeriesLabel { get { return (BubbleSeriesLabel)base.SeriesLabel; } }

		/// <summary>
		/// Held only in the model and kept out of the property grid; nothing here passes it to the
		/// label.
		/// </summary>
		[Browsable(false)]
		public int LineLength { get; set; }

		[
		PropertyForOptions("Appearance"),
		DependentUpon("LabelsVisibility"),
		LocalizableCategory(DesignerCategories.Appearance),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BubbleSeriesLabel.IndentFromMarker")
		]
		public double IndentFromMarker { 
			get { return SeriesLabel.IndentFromMarker; } 
			set { SetProperty("IndentFromMarker", value); }
		}

		protected internal BubbleSeriesLabelModel(BubbleSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}
}
