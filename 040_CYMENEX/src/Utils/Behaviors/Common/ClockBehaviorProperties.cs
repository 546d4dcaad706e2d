/*
 * Stores the clock settings: separate time and date format options, a TimeSpan offset and a show
 * mode. Each instance creates its own option objects as defaults and exposes them read-only.
 * Copying between instances therefore goes through their Assign methods in AssignCore rather than
 * through setters. GetSerializerParameters returns time options, date options, offset and show
 * mode, which is the order ClockBehavior's longest constructor takes after the source type.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace CYMENEX.Utils.Behaviors.Common {
	#region clockBehaviors.cs
	public class ClockBehaviorProperties : BehaviorProperties, IClockBehaviorProperties {
		public ClockBehaviorProperties() {
			SetDefaultValueCore("TimeOptions", new TimeFormatOptions());
			SetDefaultValueCore("DateOptions", new DateFormatOptions());
			SetDefaultValueCore("Offset", TimeSpan.Zero);
			SetDefaultValueCore("ShowMode", DateTimeShowMode.Default);
		}
		/// <summary>
		/// base.AssignCore runs first. The option objects are then filled in place, but only when
		/// the source is also a ClockBehaviorProperties.
		/// </summary>
		protected override void AssignCore(Base.IPropertiesProvider source) {
			base.AssignCore(source);
			ClockBehaviorProperties clockSource = source as ClockBehaviorProperties;
			if (clockSource != null) {
				DateOptions.Assign(clockSource.DateOptions);
				TimeOptions.Assign(clockSource.TimeOptions);
			}
		}
		protected override Base.IBaseProperties CloneCore() {
			return new ClockBehaviorProperties();
		}
		protected internal override object[] GetSerializerParameters() {
			return new object[] { TimeOptions, DateOptions, Offset, ShowMode };
		}
		#region options
		[XtraEditors.DXCategory("Options")]
		[Description("")]
		public ClockFormatOptionBase DateOptions { get { return GetValue<ClockFormatOptionBase>("DateOptions"); } }
		#endregion
		#region reset\should serialize
		/// <summary>
		/// Offset has no DefaultValue attribute, so this reset and serialize pair treats
		/// TimeSpan.Zero as its default.
		/// </summary>
		void ResetOffset() { Offset = TimeSpan.Zero; }
		bool ShouldSerializeOffset() { return Offset != TimeSpan.Zero; }
		#endregion
		[Editor("CYMENEX.Design.Behavior.Common.ClockBehaviorPropertiesOffsetUITypeEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))]
		[XtraEditors.DXCategory("Behavior")]
		[Description("")]
		public TimeSpan Offset {
			get { return GetValue<TimeSpan>("Offset"); }
			set { SetValueCore("Offset", value); }
		}
		[DefaultValue(DateTimeShowMode.Default)]
		[XtraEditors.DXCategory("Behavior")]
		[Description("")]
		public DateTimeShowMode ShowMode {
			get { return GetValue<DateTimeShowMode>("ShowMode"); }
			set { SetValueCore("ShowMode", value); }
		}
		[XtraEditors.DXCategory("Options")]
		[Description("")]
		public ClockFormatOptionBase TimeOptions { get { return GetValue<ClockFormatOptionBase>("TimeOptions"); } }
	}
	#endregion
}
