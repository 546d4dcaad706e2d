/*
 * A time interval that raises a Changed event through its RaiseChanged override and treats the
 * span from MinDateTime to MaxDateTime as its serialization default. Start and Duration are
 * written only when they differ from that full range, AllDay ignores writes, and ToString prints
 * "(none)" for the full range.
 */
namespace CYMENEX.XtraScheduler.Native {
	#region NotificationTimeInterval
	using System;
	public class NotificationTimeInterval : TimeInterval, CYMENEX.Utils.ISupportObjectChanged {
		public static readonly DateTime MinDateTime = new DateTime(1753, 1, 1);
		public static readonly DateTime MaxDateTime = new DateTime(9998, 12, 31);
		EventHandler onChanged; 
		/// <summary>
		/// Empty and FullRange build a new instance on every access, so handlers attached to one
		/// instance never see changes made to another.
		/// </summary>
		public static new NotificationTimeInterval Empty { get { return new NotificationTimeInterval(DateTime.MinValue, TimeSpan.Zero); } }
		public static NotificationTimeInterval FullRange { get { return new NotificationTimeInterval(MinDateTime, MaxDateTime); } }
		public NotificationTimeInterval(DateTime start, TimeSpan duration) : base(start, duration) {
		}
		public NotificationTimeInterval(DateTime start, DateTime end) : base(start, end) {
		}
		#region ISupportObjectChanged Members
		public event EventHandler Changed { add { onChanged += value; } remove { onChanged -= value; } }
		protected internal override void RaiseChanged() {
			if (onChanged != null)
				onChanged(this, EventArgs.Empty);
		}
		#endregion
		#region Serialization
		[CYMENEX.Utils.Serializing.XtraSerializableProperty(CYMENEX.Utils.Serializing.XtraSerializationFlags.None), System.ComponentModel.DefaultValue(false), System.ComponentModel.Browsable(false)]
		public override bool AllDay {
			get { return base.AllDay; }
			// Writes are discarded, so AllDay always reports the base value.
			set { }
		}
		[CYMENEX.Utils.Serializing.XtraSerializableProperty(CYMENEX.Utils.Serializing.XtraSerializationFlags.DefaultValue), System.ComponentModel.Browsable(false)]
		public override TimeSpan Duration { get { return base.Duration; } set { base.Duration = value; } }
		protected internal override bool ShouldSerializeStart() {
			return Start != MinDateTime;
		}
		protected internal override bool ShouldSerializeDuration() {
			// The default duration is the whole span, MaxDateTime minus MinDateTime.
			return Duration != MaxDateTime - MinDateTime;
		}
		#endregion
		public override string ToString() {
			if (FullRange.Equals(this))
				return "(none)";
			return string.Format(DateTimeFormatHelper.PreferredDateTimeCulture, "({0})-({1})", Start.ToString(), End.ToString());
		}
	}
	#endregion
}
