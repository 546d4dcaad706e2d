/*
 * Designer model for a range bar label. Kind, Position and Indent are behavior options that read
 * the wrapped RangeBarSeriesLabel and write through SetProperty, while the four connector-line
 * settings are unbrowsable values kept only in the model. It derives directly from the common
 * label base, not from the bar label model, so it defines its own Position and Indent.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {

	[
	ModelOf(typeof(RangeBarSeriesLabel)),
	TypeConverter(typeof(Design.RangeBarSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeBarSeriesLabel")
	]
	public class RangeBarSeriesLabelModel : SeriesLabelBaseModel {
		protected RangeBarSeriesLabel SeriesLabel { get { return (RangeBarSeriesLabel)base.SeriesLabel; } }

		/// <summary>
		/// These four line properties are plain auto-properties; changing them does not touch the
		/// label.
		/// </summary>
		[Browsable(false)]
		public int LineLength { get; set; }

		[Browsable(false)]
		public Color LineColor { get; set; }

		[Browsable(false)]
		public LineStyleModel LineStyle { get; set; }

		[Browsable(false)]
		public DefaultBoolean LineVisibility { get; set; }

		/// <summary>
		/// All three options are marked as depending on LabelsVisibility, and each sends its own
		/// name to SetProperty.
		/// </summary>
		[
		PropertyForOptions,
		DependentUpon("LabelsVisibility"),
		LocalizableCategory(DesignerCategories.Behavior),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeBarSeriesLabel.Kind")
		]
		public RangeBarLabelKind Kind {
			get { return SeriesLabel.Kind; }
			set { SetProperty("Kind", value); }
		}

		[
		PropertyForOptions, 
		DependentUpon("LabelsVisibility"),
		LocalizableCategory(DesignerCategories.Behavior),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeBarSeriesLabel.Position")
		]
		public RangeBarLabelPosition Position { 
			get { return SeriesLabel.Position; } 
			set { SetProperty("Position", value); }
		}

		[
		PropertyForOptions,
		DependentUpon("LabelsVisibility"),
		LocalizableCategory(DesignerCategories.Behavior),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeBarSeriesLabel.Indent")
		]
		public int Indent {
			get { return SeriesLabel.Indent; }
			set { SetProperty("Indent", value); }
		}

		protected internal RangeBarSeriesLabelModel(RangeBarSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}
}
