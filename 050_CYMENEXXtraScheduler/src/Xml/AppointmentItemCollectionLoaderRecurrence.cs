/*
 * Loads appointments from the storage's Items collection with the source object manager in batch
 * mode for the whole load, and resets it in a finally block even if loading throws. After the base
 * sorting of each appointment, exceptions are also put into the result collection, while
 * occurrences stop there.
 */
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Data;
using System;
using System.Collections.Generic;
namespace CYMENEX.XtraScheduler.Xml {
	public class AppointmentItemCollectionLoaderRecurrence : AppointmentCollectionLoaderRecurrence {
		public AppointmentItemCollectionLoaderRecurrence(IAppointmentLoaderProvider provider, IAppointmentStorageBase storage) : base(provider, storage) { }
		public override void LoadAppointments() {
			AppointmentCollection collection = Storage.Items;
			AppointmentDataStorage ds = (AppointmentDataStorage)Storage;
			try {
				ds.SourceObjectManager.BatchMode = true;
				LoadAndSortOutAppointments(collection, new Dictionary<object, RecurrentAppointmentInfo>());
			}
			finally {
				ds.SourceObjectManager.BatchMode = false;
			}
		}
		protected override void SortOutAppointment(Appointment apt, AppointmentBaseCollection resultAppointments, Dictionary<object, RecurrentAppointmentInfo> recurrentAptCache, int sourceIndex, bool replace) {
			base.SortOutAppointment(apt, resultAppointments, recurrentAptCache, sourceIndex, replace);
			// Occurrences return early, so only appointments that are not occurrences can reach
			// the extra put below.
			if (apt.Type == AppointmentType.Occurrence)
				return;
			if (apt.IsException)
				PutAppointmentToCollection(apt, resultAppointments, sourceIndex, replace);
		}
	}
}
