/*
 * Wraps chart elements (scale breaks, automatic scale break settings, work-time rules and their
 * time intervals) in designer models that carry property-grid attributes. Each model reads values
 * straight from its wrapped element, which it gets by casting the base class's stored element.
 * Every setter calls SetProperty with the property name as a string literal. ScaleBreakModel
 * rebuilds its children when it is constructed, and WorkTimeRuleModel builds one interval
 * collection model up front and reuses it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(ScaleBreak))]
	[HasOptionsControl]
	[TypeConverter(typeof(ScaleBreakTypeConverter))]
	public class ScaleBreakModel : ChartElementNamedModel, ISupportModelVisibility {
		/// <summary>
		/// The cast throws InvalidCastException if the stored element is not a ScaleBreak, so this
		/// model only works over the ScaleBreak passed to its constructor.
		/// </summary>
		protected ScaleBreak ScaleBreak { get { return (ScaleBreak)ChartElementNamed; } }
		internal override bool HasOptionsControl { get { return true; } }
		protected internal override string ChartTreeImageKey { get { return "ScaleBreak"; } }

		[PropertyForOptions]
		[LocalizableCategory(DesignerCategories.Behavior)]
		[TypeConverter(typeof(BooleanTypeConverter))]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ScaleBreak.Visible")]
		public bool Visible {
			get { return ScaleBreak.Visible; }
			// The property is named by a string, so renaming Visible without changing this literal
			// is not caught by the compiler; the same holds for every setter below.
			set { SetProperty("Visible", value); }
		}
		[TypeConverter(typeof(ScaleBreakEdgeTypeConverter))]
		[PropertyForOptions]
		[LocalizableCategory(DesignerCategories.Behavior)]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ScaleBreak.Edge1")]
		public object Edge1 {
			get { return ScaleBreak.Edge1; }
			set { SetProperty("Edge1", value); }
		}
		[TypeConverter(typeof(ScaleBreakEdgeTypeConverter))]
		[PropertyForOptions]
		[LocalizableCategory(DesignerCategories.Behavior)]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ScaleBreak.Edge2")]
		public object Edge2 {
			get { return ScaleBreak.Edge2; }
			set { SetProperty("Edge2", value); }
		}

		protected internal ScaleBreakModel(ScaleBreak scaleBreak, CustomModelProvider customModelProvider)
			: base(scaleBreak, customModelProvider) {
			// Update is virtual, so this call runs the most derived override, even before a
			// subclass constructor body has set up its own fields.
			Update();
		}
		/// <summary>
		/// Adds nothing beyond the base; it stays as the override that Update calls right after
		/// clearing the children.
		/// </summary>
		internal override void AddChildren() {
			base.AddChildren();
		}
		internal override void Update() {
			// Clearing first keeps repeated Update calls from stacking duplicate children;
			// base.Update runs only after the child list has been rebuilt.
			ClearChildren();
			AddChildren();
			base.Update();
		}
		/// <summary>
		/// Returns a new tree node for this model each time, attached to the given parent
		/// collection.
		/// </summary>
		internal override Native.ChartTreeElement GetTreeElement(Native.ChartTreeCollectionElement parentCollection) {
			return new CYMENEX.XtraCharts.Designer.Native.ChartTreeElement(this, parentCollection);
		}
	}

	[ModelOf(typeof(AutoScaleBreaks))]
	[TypeConverter(typeof(LocalizableExpandableObjectTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AutoScaleBreaks")]
	public class AutoScaleBreaksModel : ChartElementModel {
		/// <summary>
		/// Throws InvalidCastException if the base class holds anything other than an
		/// AutoScaleBreaks.
		/// </summary>
		protected AutoScaleBreaks AutoScaleBreaks { get { return (AutoScaleBreaks)ChartElement; } }

		[PropertyForOptions]
		[TypeConverter(typeof(BooleanTypeConverter))]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AutoScaleBreaks.Enabled")]
		public bool Enabled {
			get { return AutoScaleBreaks.Enabled; }
			set { SetProperty("Enabled", value); }
		}
		[PropertyForOptions]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AutoScaleBreaks.MaxCount")]
		public int MaxCount {
			get { return AutoScaleBreaks.MaxCount; }
			// No bounds check is made here; any int, including zero or a negative value, goes to
			// SetProperty.
			set { SetProperty("MaxCount", value); }
		}

		protected internal AutoScaleBreaksModel(AutoScaleBreaks autoScaleBreaks, CustomModelProvider customModelProvider)
			: base(autoScaleBreaks, customModelProvider) {
		}
	}

	[ModelOf(typeof(WorkTimeRule))]
	public class WorkTimeRuleModel : ChartElementModel {
		private readonly TimeIntervalCollectionModel workIntervals;
		WorkTimeRule WorkTimeRule { get { return (WorkTimeRule)ChartElement; } }
		protected internal WorkTimeRuleModel(WorkTimeRule rule, CustomModelProvider customModelProvider)
			: base(rule, customModelProvider) {
			// Built once from the rule's WorkIntervals with a null provider, unlike this model,
			// which hands its own customModelProvider to the base.
			this.workIntervals = new TimeIntervalCollectionModel(WorkTimeRule.WorkIntervals, null);
		}

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WorkTimeRule.Date")]
		[LocalizableCategory(DesignerCategories.Behavior)]
		public DateTime? Date {
			get { return WorkTimeRule.Date; }
			set { SetProperty("Date", value); }
		}
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WorkTimeRule.Weekdays")]
		[LocalizableCategory(DesignerCategories.Behavior)]
		public Weekday Weekdays {
			get { return WorkTimeRule.Weekdays; }
			set { SetProperty("Weekdays", value); }
		}
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WorkTimeRule.WorkIntervals")]
		[LocalizableCategory(DesignerCategories.Behavior)]
		public TimeIntervalCollectionModel WorkIntervals { get { return workIntervals; } }
	}

	[ModelOf(typeof(TimeInterval))]
	public class TimeIntervalModel : ChartElementModel {
		/// <summary>
		/// Throws InvalidCastException if the stored element is not a TimeInterval.
		/// </summary>
		TimeInterval TimeInterval { get { return (TimeInterval)ChartElement; } }
		protected internal TimeIntervalModel(TimeInterval interval, CustomModelProvider customModelProvider)
			: base(interval, customModelProvider) {
		}

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TimeInterval.StartHour")]
		[LocalizableCategory(DesignerCategories.Behavior)]
		public int StartHour {
			get { return TimeInterval.StartHour; }
			set { SetProperty("StartHour", value); }
		}
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TimeInterval.StartMinute")]
		[LocalizableCategory(DesignerCategories.Behavior)]
		public int StartMinute {
			get { return TimeInterval.StartMinute; }
			set { SetProperty("StartMinute", value); }
		}
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TimeInterval.StartSecond")]
		[LocalizableCategory(DesignerCategories.Behavior)]
		public int StartSecond {
			get { return TimeInterval.StartSecond; }
			set { SetProperty("StartSecond", value); }
		}
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TimeInterval.EndHour")]
		[LocalizableCategory(DesignerCategories.Behavior)]
		public int EndHour {
			get { return TimeInterval.EndHour; }
			set { SetProperty("EndHour", value); }
		}
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TimeInterval.EndMinute")]
		[LocalizableCategory(DesignerCategories.Behavior)]
		public int EndMinute {
			get { return TimeInterval.EndMinute; }
			set { SetProperty("EndMinute", value); }
		}
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TimeInterval.EndSecond")]
		[LocalizableCategory(DesignerCategories.Behavior)]
		public int EndSecond {
			get { return TimeInterval.EndSecond; }
			set { SetProperty("EndSecond", value); }
		}
	}
}
