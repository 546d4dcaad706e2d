/*
 * Shows the update form modally for the given copy and turns the way it closes into a worker exit
 * code.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Allabex.ApplicationUpdate.Reloader.Forms;


namespace Allabex.ApplicationUpdate.Reloader
{
    internal static class UpdateFormHost
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WorkerExitCode Show(Copy copy)
        {
            using (var form = new FormUpdate(copy))
            {
                // An empty form Name after construction counts as a failed load, so the dialog is
                // never shown.
                if (string.IsNullOrEmpty(form.Name))
                {
                    return WorkerExitCode.FormLoadingError;
                }

                switch (form.ShowDialog())
                {
                    case DialogResult.OK:
                        return WorkerExitCode.OK;
                    case DialogResult.Cancel:
                        return WorkerExitCode.Canceled;
                    // Any other result, such as Abort or Retry, is reported as a form error.
                    default:
                        return WorkerExitCode.FormError;
                }
            }
        }
    }
}
