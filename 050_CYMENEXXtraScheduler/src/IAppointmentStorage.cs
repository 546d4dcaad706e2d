/*
 * Appointment storage contract that combines the base storage, persistent storage of Appointment,
 * batch updates and disposal, and adds the owning storage and a CommitIdToDataSource switch.
 */
namespace CYMENEX.XtraScheduler {
    using CYMENEX.Utils;
    using System;
    using System.Runtime.CompilerServices;
    using CYMENEX.XtraScheduler.Internal;

    public interface IAppointmentStorage : IAppointmentStorageBase, IPersistentObjectStorage<Appointment>, IBatchUpdateable, IDisposable {
        ISchedulerStorage Storage { get; }
        bool CommitIdToDataSource { get; set; }
    }
}
