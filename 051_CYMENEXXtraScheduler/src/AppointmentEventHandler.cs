/*
 * Declares the handler delegates for appointment events, for exchange import, export and
 * synchronization, for cancellable list changes, for exchange errors and for appointment fetching.
 * Each follows the usual event shape of a sender plus an event-args object with the matching name,
 * so subscribers supply methods with that two-parameter signature.
 */
namespace CYMENEX.XtraScheduler {
    public delegate void AppointmentEventHandler(object sender, AppointmentEventArgs e);
    public delegate void AppointmentExportedEventHandler(object sender, AppointmentExportedEventArgs e);
    public delegate void AppointmentExportingEventHandler(object sender, AppointmentExportingEventArgs e);
    public delegate void AppointmentImportedEventHandler(object sender, AppointmentImportedEventArgs e);
    public delegate void AppointmentImportingEventHandler(object sender, AppointmentImportingEventArgs e);
    public delegate void AppointmentSynchronizedEventHandler(object sender, AppointmentSynchronizedEventArgs e);
    public delegate void AppointmentSynchronizingEventHandler(object sender, AppointmentSynchronizingEventArgs e);
    public delegate void CancelListChangedEventHandler(object sender, CancelListChangedEventArgs e);
    public delegate void ExchangeAppointmentEventHandler(object sender, ExchangeAppointmentEventArgs e);
    public delegate void ExchangeExceptionEventHandler(object sender, ExchangeExceptionEventArgs e);
    public delegate void FetchAppointmentsEventHandler(object sender, FetchAppointmentsEventArgs e);
}
