/*
 * Defines view-specific property classes that each implement ISchedulerViewPropertiesBase.Changed
 * explicitly, forwarding add and remove to base.Changed. Subclasses such as WorkWeekViewProperties
 * and MonthViewProperties repeat the explicit event, although their base already declares it. Only
 * two classes add behaviour: FullWeekViewProperties starts disabled, and AgendaViewProperties adds
 * a serialized, validated DayCount. PropertyCreator returns a deferred-scrolling option.
 */
using CYMENEX.Data.Helpers;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraScheduler.Serializing;

namespace CYMENEX.XtraScheduler.Native {
	public class DayViewProperties : SchedulerViewPropertiesBase, IDayViewProperties {
		event SchedulerControlStateChangedEventHandler ISchedulerViewPropertiesBase.Changed {
			add { base.Changed += value; }
			remove { base.Changed -= value; }
		}
	}
	public class WorkWeekViewProperties : DayViewProperties, IWorkWeekViewProperties {
		event SchedulerControlStateChangedEventHandler ISchedulerViewPropertiesBase.Changed {
			add { base.Changed += value; }
			remove { base.Changed -= value; }
		}
	}
	public class TimelineViewProperties : SchedulerViewPropertiesBase, ITimelineViewProperties {
		event SchedulerControlStateChangedEventHandler ISchedulerViewPropertiesBase.Changed {
			add { base.Changed += value; }
			remove { base.Changed -= value; }
		}
	}
	public class WeekViewProperties : SchedulerViewPropertiesBase, IWeekViewProperties {
		event SchedulerControlStateChangedEventHandler ISchedulerViewPropertiesBase.Changed {
			add { base.Changed += value; }
			remove { base.Changed -= value; }
		}
	}
	public class MonthViewProperties : WeekViewProperties, IMonthViewProperties {
		event SchedulerControlStateChangedEventHandler ISchedulerViewPropertiesBase.Changed {
			add { base.Changed += value; }
			remove { base.Changed -= value; }
		}
	}
	public class YearViewProperties : SchedulerViewPropertiesBase, IYearViewProperties {
		event SchedulerControlStateChangedEventHandler ISchedulerViewPropertiesBase.Changed {
			add { base.Changed += value; }
			remove { base.Changed -= value; }
		}
	}
	public class FullWeekViewProperties : DayViewProperties, IFullWeekViewProperties {
		public FullWeekViewProperties() {
			// Full-week properties start disabled. The other property classes shown leave Enabled
			// at the base default.
			Enabled = false;
		}
		event SchedulerControlStateChangedEventHandler ISchedulerViewPropertiesBase.Changed {
			add { base.Changed += value; }
			remove { base.Changed -= value; }
		}
	}
	public class AgendaViewProperties : SchedulerViewPropertiesBase, IAgendaViewProperties {
		/// <summary>
		/// Defaults to one day, and the setter only accepts values of 1 or more.
		/// </summary>
		int dayCount = 1;
		[XtraSerializableProperty]
		public int DayCount {
			get { return dayCount; }
			set {
				// Values below 1, such as 0 or -3, go to Exceptions.ThrowArgumentException before
				// any field is changed.
				if(value < 1)
					Exceptions.ThrowArgumentException("DayCount", value);
				// Assigning the current value again returns early, so neither notification is
				// raised.
				if(dayCount == value)
					return;
				int oldValue = dayCount;
				dayCount = value;
				// The property notification carries the old and new values, for example 1 and 3
				// when DayCount goes from 1 to 3. A Changed notification of type
				// ViewVisibleDaysChanged follows it.
				RaisePropertyChanged("DayCount", oldValue, value);
				RaiseChanged(SchedulerControlChangeType.ViewVisibleDaysChanged);
			}
		}
		event SchedulerControlStateChangedEventHandler ISchedulerViewPropertiesBase.Changed {
			add { base.Changed += value; }
			remove { base.Changed -= value; }
		}
	}
	public static class PropertyCreator {
		public static ISchedulerDeferredScrollingOption CreateDeferredScrollingOption() {
			// Each call constructs a new instance; nothing is cached.
			return new SchedulerDeferredScrollingOption();			
		}
	}
}
