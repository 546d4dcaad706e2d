/*
 * Declares the handler signature for events carrying CustomDayViewColumnWidthEventArgs.
 */
namespace CYMENEX.XtraScheduler {
    using CYMENEX.Utils;

    public delegate void CustomDayViewColumnWidthEventHandler(object sender, CustomDayViewColumnWidthEventArgs e);

}
