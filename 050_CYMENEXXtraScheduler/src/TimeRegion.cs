/*
 * Holds a time span that may recur, may be tied to resource ids and may have exception dates, and
 * reports changes through INotifyPropertyChanged. Each setter returns early on an equal value and
 * otherwise raises PropertyChanged with the property's name. The two list properties also move a
 * change handler from the old list to the new one, so edits inside a list are reported as a change
 * to that property. Intersects expands the region into concrete intervals through
 * TimeRegionIntervalsCalculator and tests each one against the given interval.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Internal;

#endregion

namespace CYMENEX.XtraScheduler {
	#region TimeRegion
	public class TimeRegion : INotifyPropertyChanged {
		RecurrenceInfo recurrence;
		DateTime start;
		DateTime end;
		IList<object> resourceIds;
		IList<DateTime> exceptionDates;
		bool editable = true;

		/// <summary>
		/// Assigning through the setters, not the fields, hooks change handlers onto the initial
		/// lists; the old null values fail the type checks in the unsubscribe helpers, so nothing
		/// is detached.
		/// </summary>
		public TimeRegion() {
			ResourceIds = new ResourceIdCollection();
			ExceptionDates = new ObservableCollection<DateTime>();
		}

		#region Properties
		public DateTime Start {
			get { return start; }
			set {
				if(start == value)
					return;
				start = value;
				RaisePropertyChanged("Start");
			}
		}
		public DateTime End {
			get { return end; }
			set {
				if(end == value)
					return;
				end = value;
				RaisePropertyChanged("End");
			}
		}
		public RecurrenceInfo Recurrence {
			get { return recurrence; }
			set {
				if(recurrence == value)
					return;
				recurrence = value;
				RaisePropertyChanged("Recurrence");
			}
		}
		public IList<object> ResourceIds {
			get { return resourceIds; }
			set {
				if (resourceIds == value)
					return;
				// Detaching from the old list first stops it from raising ResourceIds changes for
				// this region. Only a ResourceIdCollection is hooked: any other IList is stored,
				// but its edits raise nothing.
				UnsubscribeResourceIdsEvents(ResourceIds);
				resourceIds = value;
				RaisePropertyChanged("ResourceIds");
				SubscribeResourceIdsEvents(value);
			}
		}
		public IList<DateTime> ExceptionDates {
			get { return exceptionDates; }
			set {
				if (exceptionDates == value)
					return;
				// Same detach-then-attach order as ResourceIds; here any list implementing
				// INotifyCollectionChanged is hooked.
				UnsubscribeExceptionDates(ExceptionDates);
				exceptionDates = value;
				RaisePropertyChanged("ExceptionDates");
				SubscribeExceptionDates(ExceptionDates);
			}
		}
		[DefaultValue(true)]
		public bool Editable {
			get { return editable; }
			set {
				if(editable == value)
					return;
				editable = value;
				RaisePropertyChanged("Editable");
			}
		}
		internal AppearanceObject CellsAppearance { get; set; }
		#endregion

		#region INotifyPropertyChanged Members
		/// <summary>
		/// Private backing event for the explicitly implemented interface event, so callers reach
		/// it only through an INotifyPropertyChanged reference.
		/// </summary>
		event PropertyChangedEventHandler PropertyChanged;
		event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged {
			add { this.PropertyChanged += value; }
			remove { this.PropertyChanged -= value; }
		}
		#endregion

		#region Intersects
		/// <summary>
		/// The calculated intervals are converted with FromClientTime before the comparison; with a
		/// null control there is no helper and no conversion. Returns true at the first overlap,
		/// and false if the calculator yields no overlapping interval.
		/// </summary>
		public bool Intersects(TimeInterval storageTimeZoneInterval, SchedulerControl clientTimeZoneProvider) {
			TimeZoneHelper timeZoneHelper = clientTimeZoneProvider?.TimeZoneHelper;
			foreach (TimeInterval serverTime in TimeRegionIntervalsCalculator.Calculate(this, storageTimeZoneInterval, timeZoneHelper)) {
				TimeInterval client = timeZoneHelper != null ? timeZoneHelper.FromClientTime(serverTime) : serverTime;
				if (client.IntersectsWithExcludingBounds(storageTimeZoneInterval))
					return true;
			}
			return false;
		}
		/// <summary>
		/// Compares without any time zone conversion.
		/// </summary>
		public bool Intersects(TimeInterval storageTimeZoneInterval) {
			return Intersects(storageTimeZoneInterval, null);
		}
		#endregion

		void SubscribeResourceIdsEvents(IList<object> resourceIds) {
			ResourceIdCollection collection = resourceIds as ResourceIdCollection;
			if (collection != null)
				collection.CollectionChanged += OnResourceIdsChanged;
		}
		void UnsubscribeResourceIdsEvents(IList<object> resourceIds) {
			ResourceIdCollection collection = resourceIds as ResourceIdCollection;
			if (collection != null)
				collection.CollectionChanged -= OnResourceIdsChanged;
		}
		void OnResourceIdsChanged(object sender, CollectionChangedEventArgs<object> e) {
			RaisePropertyChanged("ResourceIds");
		}
		/// <summary>
		/// The null-conditional call makes raising with no subscribers a no-op.
		/// </summary>
		void RaisePropertyChanged(string propertyName) {
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		void UnsubscribeExceptionDates(IList<DateTime> exceptionDates) {
			INotifyCollectionChanged events = exceptionDates as INotifyCollectionChanged;
			if (events != null)
				events.CollectionChanged -= OnExceptionDatesChanged;
		}
		void SubscribeExceptionDates(IList<DateTime> exceptionDates) {
			INotifyCollectionChanged events = exceptionDates as INotifyCollectionChanged;
			if (events != null)
				events.CollectionChanged += OnExceptionDatesChanged;
		}
		void OnExceptionDatesChanged(object sender, NotifyCollectionChangedEventArgs e) {
			RaisePropertyChanged("ExceptionDates");
		}
	}
	#endregion
}
