/*
 * Decides whether appointments or time intervals may be edited under time regions. A check returns
 * true or false when a region decides and null when none applies. The Customize event can override
 * a region's Editable flag for each decision. Regions are scanned last to first, so later regions
 * take precedence. Recurring regions and pattern appointments are expanded into occurrences.
 */
namespace CYMENEX.XtraScheduler.Internal {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CYMENEX.Utils.Extensions;
	using CYMENEX.XtraScheduler.Internal.Implementations;

	internal class TimeRegionController {
		public TimeSpan TimeRegionValidationInterval { get; set; } = SchedulerOptionsBehavior.DefaultTimeRegionValidationInterval;

		public TimeRegionController(IList<TimeRegion> timeRegion) {
			TimeRegions = timeRegion;
		}

		public TimeZoneHelper TimeZoneHelper { get; set; }

		IList<TimeRegion> TimeRegions { get; set; }

		public event EventHandler<TimeRegionCustomizeEventArgs> Customize;

		/// <summary>
		/// Returns false on the first refusal, true if at least one appointment was decided and
		/// none refused, and null if no region decided any.
		/// </summary>
		public bool? CanEdit(AppointmentBaseCollection appointments) {
			bool validated = false;
			foreach (var appointmentBase in appointments) {
				var res = CanEdit(appointmentBase);
				if (res == null)
					continue;
				if (res.Value == false)
					return res.Value;
				validated = true;
			}
			if (validated)
				return true;
			return null;
		}
		public bool? CanEdit(Appointment apt) {
			if (TimeRegions.Count <= 0)
				return null;
			// A pattern is checked over its whole sequence, with the length capped at
			// TimeRegionValidationInterval so an endless recurrence stays bounded.
			if (apt.Type == AppointmentType.Pattern) {
				TimeInterval interval = OccurrenceCalculator.CreateInstance(apt.RecurrenceInfo).CalcSequenceInterval(apt);
				if (interval.Duration > TimeRegionValidationInterval)
					interval.Duration = TimeRegionValidationInterval;
				return CanEditAppointment(apt, interval, apt.ResourceIds);
			}
			return CanEditAppointment(apt, new TimeInterval(apt.Start, apt.End), apt.ResourceIds);
		}

		public bool? CanEdit(TimeInterval interval, Resource resource) {
			TimeInterval timeInterval  = interval;
			AppointmentResourceIdCollection resourceIds= new AppointmentResourceIdCollection();
			resourceIds.Add(resource.Id);
			return CanEditAppointment(null, timeInterval, resourceIds);
		}

		bool? CanEditAppointment(Appointment appointment, TimeInterval interval, AppointmentResourceIdCollection resources) {
			// A region without resource ids applies to every resource.
			foreach (TimeRegion region in TimeRegions.Reverse()) {
				if ((region.ResourceIds.Count <= 0) || ResourceBase.InternalAreResourceIdsCollectionsIntersect(region.ResourceIds, resources)) {
					TimeInterval actualAppointmentInterval = interval;
					OccurrenceCalculator calculator = null;
					if (appointment != null && appointment.Type == AppointmentType.Pattern)
						calculator = OccurrenceCalculator.CreateInstance(appointment.RecurrenceInfo);
					foreach (TimeInterval ruleInterval in TimeRegionIntervalsCalculator.Calculate(region, interval, TimeZoneHelper)) {
						TimeInterval actualRegionInterval = TimeZoneHelper == null ? ruleInterval : TimeZoneHelper.FromClientTime(ruleInterval);
						if (calculator != null) {
							// For a pattern, the occurrence nearest to one tick before the region
							// piece starts is tested, not the whole sequence.
							int index = calculator.FindNearestOccurrenceIndex(appointment, actualRegionInterval.Start.AddTicks(-1));
							actualAppointmentInterval = new TimeInterval(calculator.CalcOccurrenceStartTime(index), appointment.Duration);
						}
						// Full containment settles the answer either way. A partial overlap
						// settles it only when refused; otherwise checking goes on with later
						// pieces and regions.
						if (actualRegionInterval.Contains(actualAppointmentInterval))
							return RaiseTimeRegionCustomize(region, appointment, actualAppointmentInterval, resources);
						if (actualRegionInterval.IntersectsWithExcludingBounds(actualAppointmentInterval) && !RaiseTimeRegionCustomize(region, appointment, actualAppointmentInterval, resources))
							return false;
					}
				}
			}
			return null;
		}

		bool RaiseTimeRegionCustomize(TimeRegion timeRegion, Appointment apt, TimeInterval interval, IList<object> resourceIds) {
			// With no handler, the region's Editable flag decides. Handlers start from that value
			// and may change it.
			if (Customize == null)
				return timeRegion.Editable;
			TimeRegionCustomizeEventArgs args = new TimeRegionCustomizeEventArgs(timeRegion, apt, interval, resourceIds);
			args.Editable = timeRegion.Editable;
			Customize(this, args);
			return args.Editable;
		}
	}
}
