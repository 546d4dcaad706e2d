/*
 * Layout records for one container, optionally tagged with the interval, resource and category
 * they belong to. The two explicit constructors pass the ThrowException uniqueness setting to the
 * base, while the enumerable one does not. MaxPosition holds the row count a position calculator
 * left for the group, which CalculateLayout uses to offset the next group.
 */
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Drawing;
using System.Collections.Generic;
using System.Threading;

namespace CYMENEX.XtraScheduler.Internal {
	public class AppointmentLayoutInfoCollection : DXCollection<IAppointmentLayoutInfo> {
		public AppointmentLayoutInfoCollection(TimeInterval interval, Resource resource, ResourceCategory resourceCategory) : base(DXCollectionUniquenessProviderType.ThrowException) {
			Interval = interval;
			Resource = resource;
			ResourceCategory = resourceCategory;
		}
		public AppointmentLayoutInfoCollection() : base(DXCollectionUniquenessProviderType.ThrowException) {
		}
		public AppointmentLayoutInfoCollection(IEnumerable<IAppointmentLayoutInfo> collection) : base(collection) { }
		public Resource Resource { get; }
		public ResourceCategory ResourceCategory { get; }
		public TimeInterval Interval { get; }
		internal int MaxPosition { get; set; }
		internal void Replace(int index, IAppointmentLayoutInfo value) {
			SetItem(index, value);
		}
		public ManualResetEventSlim Signal { get; } = new ManualResetEventSlim();
	}
}
