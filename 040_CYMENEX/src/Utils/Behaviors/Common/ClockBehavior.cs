/*
 * Creates clock behaviors whose settings live in ClockBehaviorProperties. The shorter constructors
 * chain to the longest one, filling in null format options, a zero offset and
 * DateTimeShowMode.TimeAndDate. That mode differs from the Default mode the properties register.
 * Clone passes the current options, offset and show mode back through the same constructor, and
 * Create forwards those five values to the base factory.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace CYMENEX.Utils.Behaviors.Common {
	#region clockBehaviors.cs
	[DisplayName("Clock Behavior")]
	public sealed class ClockBehavior : ClockBehaviorBase<IClockBehaviorSource, ClockBehaviorProperties> {
		public ClockBehavior(Type clockBehaviorSourceType)
			: this(clockBehaviorSourceType, null) { }
		public ClockBehavior(Type clockBehaviorSourceType, ClockFormatOptionBase timeOptions)
			: this(clockBehaviorSourceType, timeOptions, null) { }
		public ClockBehavior(Type clockBehaviorSourceType, ClockFormatOptionBase timeOptions, ClockFormatOptionBase dateOptions)
			: this(clockBehaviorSourceType, timeOptions, dateOptions, default(TimeSpan)) { }
		public ClockBehavior(Type clockBehaviorSourceType, ClockFormatOptionBase timeOptions, ClockFormatOptionBase dateOptions, TimeSpan offset)
			: this(clockBehaviorSourceType, timeOptions, dateOptions, offset, DateTimeShowMode.TimeAndDate) { }
		public ClockBehavior(Type clockBehaviorSourceType, ClockFormatOptionBase timeOptions, ClockFormatOptionBase dateOptions, TimeSpan offset, DateTimeShowMode showMode)
			: base(clockBehaviorSourceType) {
			Properties.BeginUpdate();
			// Null options are skipped, which leaves the fresh TimeFormatOptions and
			// DateFormatOptions defaults in place. Non-null options are copied value by value
			// through Assign, because the option properties are read-only.
			if (timeOptions != null) Properties.TimeOptions.Assign(timeOptions);
			if (dateOptions != null) Properties.DateOptions.Assign(dateOptions);
			Properties.Offset = offset;
			Properties.ShowMode = showMode;
			Properties.EndUpdate();
		}
		protected sealed override Behavior Clone() {
			return new ClockBehavior(BehaviorSourceType, Properties.TimeOptions, Properties.DateOptions, Properties.Offset, Properties.ShowMode);
		}
		protected sealed override BehaviorProperties CreateProperties() {
			return new ClockBehaviorProperties();
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static ClockBehavior Create(Type clockBehaviorSourceType, ClockFormatOptionBase timeOptions, ClockFormatOptionBase dateOptions, TimeSpan offset, DateTimeShowMode showMode) {
			// After the behavior type and the source type, the arguments follow the order of the
			// longest constructor.
			return (ClockBehavior)Create(typeof(ClockBehavior), clockBehaviorSourceType, timeOptions, dateOptions, offset, showMode);
		}
	}
	#endregion
}
