/*
 * Declares the filter-column handler delegate and the storage contract. The contract exposes
 * appointment and resource storages, sets an appointment's id and looks up label colors. It raises
 * two filter-column events of that delegate type and also combines batch update, reminder,
 * time-zone, disposal and dispose-state interfaces.
 */
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler {
    using CYMENEX.Utils;
    using CYMENEX.Drawing;
    using System;
    using System.Runtime.CompilerServices;
    using System.Drawing;
    using CYMENEX.XtraScheduler.Native;

    public delegate void PrepareFilterColumnEventHandler(object sender, PrepareFilterColumnEventArgs e);

    public interface ISchedulerStorage : ISchedulerStorageBase, IBatchUpdateable, ISupportReminders, ISupportTimeZoneEngine, IDisposable, IDisposeState {
        IAppointmentStorage Appointments { get; }
        IResourceStorage Resources { get; }
        void SetAppointmentId(Appointment apt, object id);
        Color GetLabelColor(object labelId);
        event PrepareFilterColumnEventHandler PrepareAppointmentFilterColumn;
        event PrepareFilterColumnEventHandler PrepareResourceFilterColumn;
    }
}
