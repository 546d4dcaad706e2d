/*
 * Designer models for chart ranges and strip limits: two RangeModel subclasses and two
 * StripLimitModel subclasses, each tied to its chart type by ModelOf and given a display-name key.
 * Each narrows the base object with a cast. Only WholeRangeModel adds a property of its own, and
 * its setter goes through SetProperty like the other models.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	[ ModelOf(typeof(VisualRange)),
	TypeConverter(typeof(VisualRangeTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.VisualRange"), ]
	public class VisualRangeModel : RangeModel {
		/// <summary>
		/// Casts the inherited Range and throws InvalidCastException if the model was built around
		/// another range type.
		/// </summary>
		protected VisualRange VisualRange { get { return (VisualRange)Range; } }

		protected internal VisualRangeModel(VisualRange visualRange, CustomModelProvider customModelProvider) : base(visualRange, customModelProvider) {
		}
	}

	[ ModelOf(typeof(WholeRange)),
	TypeConverter(typeof(WholeRangeTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WholeRange"), ]
	public class WholeRangeModel : RangeModel {
		protected WholeRange WholeRange { get { return (WholeRange)Range; } }

		/// <summary>
		/// Unlike the colorizer and marker properties, this one carries no PropertyForOptions
		/// attribute.
		/// </summary>
		[ DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WholeRange.AlwaysShowZeroLevel"),
		TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter)),
		]
		public bool AlwaysShowZeroLevel {
			get { return WholeRange.AlwaysShowZeroLevel;}
			set { SetProperty("AlwaysShowZeroLevel", value);}
		}


		protected internal WholeRangeModel(WholeRange wholeRange, CustomModelProvider customModelProvider) : base(wholeRange, customModelProvider) {
		}
	}

	[ ModelOf(typeof(MinStripLimit)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.MinStripLimit"), ]
	public class MinStripLimitModel : StripLimitModel {
		/// <summary>
		/// The min and max strip limit models differ only in the type they cast to and in the
		/// ModelOf and display-name key they carry.
		/// </summary>
		protected MinStripLimit StripLimit { get { return (MinStripLimit)base.StripLimit; } }

		protected internal MinStripLimitModel(MinStripLimit stripLimit, CustomModelProvider customModelProvider) : base(stripLimit, customModelProvider) {
		}
	}

	[ ModelOf(typeof(MaxStripLimit)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.MaxStripLimit"), ]
	public class MaxStripLimitModel : StripLimitModel {
		protected MaxStripLimit StripLimit { get { return (MaxStripLimit)base.StripLimit; } }

		protected internal MaxStripLimitModel(MaxStripLimit stripLimit, CustomModelProvider customModelProvider) : base(stripLimit, customModelProvider) {
		}
	}
}
