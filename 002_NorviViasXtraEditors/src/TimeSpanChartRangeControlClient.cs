/*
 * Supplies a range-control chart client for TimeSpan data, holding every position as a double
 * count of milliseconds. The client turns TimeSpan inputs into milliseconds and turns doubles back
 * into TimeSpan for output. The grid options class plugs a grid mapping, a unit ladder and a label
 * formatter into the base options. The mapping's SelectGridUnit picks a unit from a fixed ladder
 * running from milliseconds to a day and records it. CoreSnapUnit reuses that recorded unit while
 * Auto is set, and PushAutoUnitToProperties copies it into the alignment and spacing properties
 * before clearing it.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using NorviVias.XtraEditors.ToolboxIcons;
using NorviVias.ChartRangeControlClient.Core;
using NorviVias.Sparkline.Core;
using NorviVias.Utils;
using NorviVias.Utils.Serializing;
using NorviVias.Data.Utils;

namespace NorviVias.XtraEditors {
	public sealed class TimeSpanChartRangeControlClientGridOptions : ChartRangeControlClientGridOptions {
		sealed class TimeSpanLabelFormatter : IFormatProvider, ICustomFormatter {
			readonly TimeSpanChartRangeControlClientGridOptions gridOptions;
			public TimeSpanLabelFormatter(TimeSpanChartRangeControlClientGridOptions gridOptions) {
				this.gridOptions = gridOptions;
			}
			object IFormatProvider.GetFormat(Type formatType) {
				if(formatType == typeof(ICustomFormatter))
					return this;
				return null;
			}
			string ICustomFormatter.Format(string format, object arg, IFormatProvider formatProvider) {
				// Formats only when this instance is the provider passed in, and otherwise returns
				// null. A blank format uses the general short "g" form, which requires arg to be a
				// TimeSpan, and an invalid format string falls back to plain default formatting.
				if(!Equals(formatProvider))
					return null;
				if(string.IsNullOrWhiteSpace(format))
					return string.Format("{0:g}", (TimeSpan)arg);
				try {
					return string.Format("{0:" + format + "}", arg);
				} catch {
					return string.Format("{0}", arg);
				}
			}
		}
		/// <summary>
		/// A GridUnit whose base size comes from SizeOfMeasureUnit for the given measure unit,
		/// tagged with that measure unit so rounding and grid values can count whole units.
		/// </summary>
		sealed class AlignmentUnit : GridUnit {
			readonly TimeSpanMeasureUnit measureUnit;
			public TimeSpanMeasureUnit MeasureUnit { get { return measureUnit; } }
			public AlignmentUnit(TimeSpanMeasureUnit measureUnit, double spacing)
				: base(SparklineDateTimeUtils.SizeOfMeasureUnit(measureUnit), spacing) {
				this.measureUnit = measureUnit;
			}
		}
		sealed class UnitSelector : ChartRangeControlClientGridOptions.UnitSelectorBase {
			protected override List<GridUnit> GetUnits() {
				// The entries are in increasing size, and SelectGridUnit treats index + 1 as the
				// next larger candidate. Milliseconds double from 10 to 640, seconds and minutes
				// go 1, 2, 5, 10, 20, 40, and hours go 1, 2, 3, 6, 12.
				return new List<GridUnit>() {
					new AlignmentUnit(TimeSpanMeasureUnit.Millisecond, 10),
					new AlignmentUnit(TimeSpanMeasureUnit.Millisecond, 20),
					new AlignmentUnit(TimeSpanMeasureUnit.Millisecond, 40),
					new AlignmentUnit(TimeSpanMeasureUnit.Millisecond, 80),
					new AlignmentUnit(TimeSpanMeasureUnit.Millisecond, 160),
					new AlignmentUnit(TimeSpanMeasureUnit.Millisecond, 320),
					new AlignmentUnit(TimeSpanMeasureUnit.Millisecond, 640),
					new AlignmentUnit(TimeSpanMeasureUnit.Second, 1),
					new AlignmentUnit(TimeSpanMeasureUnit.Second, 2),
					new AlignmentUnit(TimeSpanMeasureUnit.Second, 5),
					new AlignmentUnit(TimeSpanMeasureUnit.Second, 10),
					new AlignmentUnit(TimeSpanMeasureUnit.Second, 20),
					new AlignmentUnit(TimeSpanMeasureUnit.Second, 40),
					new AlignmentUnit(TimeSpanMeasureUnit.Minute, 1),
					new AlignmentUnit(TimeSpanMeasureUnit.Minute, 2),
					new AlignmentUnit(TimeSpanMeasureUnit.Minute, 5),
					new AlignmentUnit(TimeSpanMeasureUnit.Minute, 10),
					new AlignmentUnit(TimeSpanMeasureUnit.Minute, 20),
					new AlignmentUnit(TimeSpanMeasureUnit.Minute, 40),
					new AlignmentUnit(TimeSpanMeasureUnit.Hour, 1),
					new AlignmentUnit(TimeSpanMeasureUnit.Hour, 2),
					new AlignmentUnit(TimeSpanMeasureUnit.Hour, 3),
					new AlignmentUnit(TimeSpanMeasureUnit.Hour, 6),
					new AlignmentUnit(TimeSpanMeasureUnit.Hour, 12),
					new AlignmentUnit(TimeSpanMeasureUnit.Day, 1)
				};
			}
		}
		sealed class TimeSpanGridMapping : IChartCoreClientGridMapping {
			readonly TimeSpanChartRangeControlClientGridOptions gridOptions;
			AlignmentUnit currentUnit;
			public TimeSpanMeasureUnit CurrentAlignment {
				// Reports the auto-picked unit only while Auto is set and a unit has been
				// recorded; otherwise it casts the configured GridAlignment across enums by
				// underlying value.
				get {
					if(currentUnit != null && gridOptions.Auto)
						return currentUnit.MeasureUnit;
					return (TimeSpanMeasureUnit)gridOptions.GridAlignment;
				}
			}
			public AlignmentUnit CurrentUnit { get { return currentUnit; } }
			public TimeSpanGridMapping(TimeSpanChartRangeControlClientGridOptions gridOptions) {
				this.gridOptions = gridOptions;
			}
			double IChartCoreClientGridMapping.CeilValue(GridUnit unit, double value) {
				return RoundValue(unit, value, true);
			}
			double IChartCoreClientGridMapping.FloorValue(GridUnit unit, double value) {
				return RoundValue(unit, value, false);
			}
			/// <summary>
			/// Index times spacing is rounded to a whole count of measure units and converted to
			/// milliseconds, e.g. Second, spacing 5, index 3 gives 15 s, which is 15000.
			/// </summary>
			double IChartCoreClientGridMapping.GetGridValue(GridUnit unit, double index) {
				AlignmentUnit alignmentUnit = (AlignmentUnit)unit;
				return SparklineDateTimeUtils.Add(TimeSpan.Zero, alignmentUnit.MeasureUnit, (int)Math.Round(index * unit.Spacing)).TotalMilliseconds;
			}
			/// <summary>
			/// Requests below 1 are raised to 1. If the request lies at least halfway from the base
			/// step to the next step, the next unit is taken; with steps 1000 and 2000, a request
			/// of 1600 gives 0.6 and moves up. Equal steps instead build a new unit whose spacing
			/// is the request divided by the unit size, rounded up, so 2.4 sizes gives spacing 3.
			/// </summary>
			GridUnit IChartCoreClientGridMapping.SelectGridUnit(double unit) {
				if(unit < 1)
					unit = 1;
				UnitSelector selector = gridOptions.unitSelector;
				int baseIndex = selector.SelectUnit(unit);
				AlignmentUnit result = (AlignmentUnit)selector.GetUnit(baseIndex);
				AlignmentUnit nextUnit = (AlignmentUnit)selector.GetUnit(baseIndex + 1);
				double diff = nextUnit.Step - result.Step;
				if(diff != 0 && (unit - result.Step) / diff >= 0.5)  
					result = nextUnit;
				else if(diff == 0)  
					result = new AlignmentUnit(result.MeasureUnit, Math.Ceiling(unit / result.Unit));
				// Recorded so CoreSnapUnit and PushAutoUnitToProperties can reuse the chosen unit.
				currentUnit = result;
				return result;
			}
			/// <summary>
			/// Counts measure units from zero, floors that count to a multiple of spacing, adds one
			/// spacing when rounding up, and returns the result as a grid index. For Second,
			/// spacing 5 and 12300 ms, the floor is 10 s (index 2) and the ceiling is 15 s (index
			/// 3).
			/// </summary>
			double RoundValue(GridUnit unit, double value, bool ceil) {
				TimeSpanMeasureUnit measureUnit = ((AlignmentUnit)unit).MeasureUnit;
				double spacing = unit.Spacing;
				TimeSpan time = TimeSpan.FromMilliseconds(value);
				double measurements = SparklineDateTimeUtils.Difference(TimeSpan.Zero, time, measureUnit);
				TimeSpan floor = SparklineDateTimeUtils.Floor(time, measureUnit);
				// Rounding up applies only when the value lies strictly past a measure-unit
				// boundary. An exact 12 s with spacing 5 therefore still yields index 2.
				ceil &= floor < time;
				// Negative counts are clamped to zero, so negative values land on index 0, or 1
				// when rounded up.
				double units = Math.Max(0, Math.Floor(measurements / spacing) * spacing);
				TimeSpan alignedValue = SparklineDateTimeUtils.Add(TimeSpan.Zero, measureUnit, (int)Math.Round(units + (ceil ? spacing : 0)));
				return Math.Round(SparklineDateTimeUtils.Difference(TimeSpan.Zero, alignedValue, measureUnit) / spacing);
			}
			/// <summary>
			/// Clearing the unit makes CurrentAlignment and CoreSnapUnit fall back to the property
			/// values.
			/// </summary>
			public void CleanOnDisableAuto() {
				currentUnit = null;
			}
		}
		const RangeControlTimeSpanGridAlignment DefaultGridAlignment = RangeControlTimeSpanGridAlignment.Millisecond;
		const RangeControlTimeSpanGridAlignment DefaultSnapAlignment = RangeControlTimeSpanGridAlignment.Millisecond;
		RangeControlTimeSpanGridAlignment gridAlignment;
		RangeControlTimeSpanGridAlignment snapAlignment;
		readonly TimeSpanLabelFormatter labelFormatter;
		readonly UnitSelector unitSelector;
		readonly TimeSpanGridMapping gridMapping;
		/// <summary>
		/// Built fresh from the current properties on every read.
		/// </summary>
		protected override GridUnit CoreGridUnit {
			get { return new AlignmentUnit((TimeSpanMeasureUnit)GridAlignment, GridSpacing); }
		}
		protected override GridUnit CoreSnapUnit {
			// While Auto holds a recorded unit, snapping follows the grid step exactly.
			get {
				if(Auto && gridMapping.CurrentUnit != null)
					return gridMapping.CurrentUnit;
				return new AlignmentUnit((TimeSpanMeasureUnit)SnapAlignment, SnapSpacing);
			}
		}
		protected override double PixelPerUnit { get { return 250; } }
		protected override IChartCoreClientGridMapping GridMapping { get { return gridMapping; } }
		protected override IFormatProvider LabelFormatProviderInternal { get { return labelFormatter; } }
		[DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "NorviVias.XtraEditors.TimeSpanChartRangeControlClientGridOptions.GridAlignment")]
		[Description("Gets or sets the time-span measurement unit to which the chart’s gridlines and labels should be aligned.")]
		[XtraSerializableProperty]
		public RangeControlTimeSpanGridAlignment GridAlignment {
			get { return gridAlignment; }
			// Any assignment made while Auto is on turns Auto off and raises Changed even when the
			// value is the same. The value is written after DisableAuto returns, so it wins over
			// whatever DisableAuto sets.
			set {
				if(Auto) {
					DisableAuto();
					gridAlignment = value;
					RaiseChanged();
				} else if(gridAlignment != value) {
					gridAlignment = value;
					RaiseChanged();
				}
			}
		}
		[DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "NorviVias.XtraEditors.TimeSpanChartRangeControlClientGridOptions.SnapAlignment")]
		[Description("Specifies the measurement unit to which selection thumbs of the range control are snapped.")]
		[XtraSerializableProperty]
		public RangeControlTimeSpanGridAlignment SnapAlignment {
			get { return snapAlignment; }
			set {
				if(Auto) {
					DisableAuto();
					snapAlignment = value;
					RaiseChanged();
				} else if(snapAlignment != value) {
					snapAlignment = value;
					RaiseChanged();
				}
			}
		}
		public TimeSpanChartRangeControlClientGridOptions()
			: base() {
			labelFormatter = new TimeSpanLabelFormatter(this);
			gridMapping = new TimeSpanGridMapping(this);
			unitSelector = new UnitSelector();
		}
		/// <summary>
		/// Written only when ShouldSerializeAuto allows it and the value differs from the
		/// Millisecond default. The snap counterpart follows the same rule.
		/// </summary>
		bool ShouldSerializeGridAlignment() {
			return ShouldSerializeAuto() && gridAlignment != RangeControlTimeSpanGridAlignment.Millisecond;
		}
		bool ShouldSerializeSnapAlignment() {
			return ShouldSerializeAuto() && snapAlignment != RangeControlTimeSpanGridAlignment.Millisecond;
		}
		/// <summary>
		/// Resets go through the property setters, so they also turn Auto off and raise Changed.
		/// </summary>
		void ResetGridAlignment() { this.GridAlignment = DefaultGridAlignment; }
		void ResetSnapAlignment() { this.SnapAlignment = DefaultSnapAlignment; }
		protected override void PushAutoUnitToProperties() {
			// Snap values are copied from the grid properties just assigned, so grid and snap
			// match. Without a recorded unit, both fall back to Millisecond with spacing 1.
			AlignmentUnit unit = gridMapping.CurrentUnit;
			if(unit != null) {
				this.GridAlignment = (RangeControlTimeSpanGridAlignment)unit.MeasureUnit;
				this.SnapAlignment = this.GridAlignment;
				this.GridSpacing = unit.Spacing;
				this.SnapSpacing = this.GridSpacing;
			} else {
				this.GridAlignment = DefaultGridAlignment;
				this.SnapAlignment = DefaultSnapAlignment;
				this.GridSpacing = 1;
				this.SnapSpacing = 1;
			}
			// Cleared last so the recorded unit is still readable while the properties are copied.
			gridMapping.CleanOnDisableAuto();
		}
		/// <summary>
		/// A format is checked by trying it on TimeSpan.Zero and rejecting it if that throws. Null
		/// or empty is accepted, matching the formatter's blank-format fallback.
		/// </summary>
		protected override bool ValidateLabelFormat(string format) {
			if(!string.IsNullOrEmpty(format)) {
				TimeSpan value = TimeSpan.Zero;
				try {
					value.ToString(format);
				} catch {
					return false;
				}
			}
			return true;
		}
		internal protected override object GetNativeGridValue(double value) {
			return TimeSpan.FromMilliseconds(value);
		}
	}
	[ToolboxBitmap(typeof(ToolboxIconsRootNS), "TimeSpanChartRangeControlClient.bmp")]
	[ToolboxTabName("DX.24.1: Common Controls")]
	[DXToolboxItem(DXToolboxItemKind.Free)]
	[Description("Renders time-span data as a chart within RangeControl's viewport.")]
	public class TimeSpanChartRangeControlClient : ChartRangeControlClientBase {
		[DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "NorviVias.XtraEditors.TimeSpanChartRangeControlClient.GridOptions")]
		[Description("Provides access to the grid options of the time-span chart range control client.")]
		[DXCategory("Options")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public new TimeSpanChartRangeControlClientGridOptions GridOptions {
			get { return (TimeSpanChartRangeControlClientGridOptions)base.GridOptions; }
		}
		[DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "NorviVias.XtraEditors.TimeSpanChartRangeControlClient.Range")]
		[Description("Provides access to the range settings of the time-span chart range control client.")]
		[DXCategory("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public new TimeSpanChartRangeControlClientRange Range {
			get { return (TimeSpanChartRangeControlClientRange)base.Range; }
		}
		public TimeSpanChartRangeControlClient() : base(SparklineScaleType.Time, new TimeSpanChartRangeControlClientGridOptions(), new TimeSpanChartRangeControlClientRange()) { }
		protected override double ValidateValue(object value) {
			if(value is TimeSpan)
				return ((TimeSpan)value).TotalMilliseconds;
			return Convert.ToDouble(value);
		}
		protected override bool IsValidType(Type type) {
			return base.IsValidType(type) || type == typeof(TimeSpan);
		}
		/// <summary>
		/// Values that SparklineMathUtils.IsValidDouble rejects come back as TimeSpan.Zero instead
		/// of throwing in FromMilliseconds.
		/// </summary>
		protected override object NativeValue(double value) {
			if(SparklineMathUtils.IsValidDouble(value))
				return TimeSpan.FromMilliseconds(value);
			return TimeSpan.Zero;
		}
		/// <summary>
		/// Builds three series named "0", "1" and "2", each with ten points whose y values are
		/// random in [-0.5, 0.5). With an automatic range, points start at zero and sit one grid
		/// step apart (unit size times GridSpacing). Otherwise the Min–Max span is cut into nine
		/// intervals so the ten points cover it end to end; for example, Min 0 and Max 90 s place
		/// points every 10 s.
		/// </summary>
		internal protected override List<object> CreateFakeData() {
			double grid;
			TimeSpan start;
			if(Range.Auto) {
				start = TimeSpan.Zero;
				grid = SparklineDateTimeUtils.SizeOfMeasureUnit((TimeSpanMeasureUnit)GridOptions.GridAlignment) * GridOptions.GridSpacing;
			} else {
				start = Range.Min;
				grid = (Range.Max - Range.Min).TotalMilliseconds / 9;
			}
			NonCryptographicRandom rnd = NonCryptographicRandom.System;
			List<object> result = new List<object>(30);
			for(int i = 0; i < 3; i++) {
				for(int j = 0; j < 10; j++) {
					TimeSpan x = SparklineDateTimeUtils.Add(start, TimeSpanMeasureUnit.Millisecond, (int)Math.Round(j * grid));
					result.Add(new FakeDataPoint<TimeSpan>(i.ToString(), x, rnd.NextDouble() - 0.5));
				}
			}
			return result;
		}
	}
}
