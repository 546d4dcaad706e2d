/*
 * Declares the handler signature for events that pass RemindersFormEventArgs to subscribers.
 */
namespace CYMENEX.XtraScheduler
{
    using CYMENEX.XtraScheduler.Native;
    using CYMENEX.Utils;
    using CYMENEX.XtraScheduler.Dialogs;

    public delegate void RemindersFormEventHandler(object sender, RemindersFormEventArgs e);

}
