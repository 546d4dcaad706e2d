/*
 * Declares the handler signature for events carrying GotoDateFormEventArgs.
 */
namespace CYMENEX.XtraScheduler
{
    using CYMENEX.Utils;

    public delegate void GotoDateFormEventHandler(object sender, GotoDateFormEventArgs e);

}
