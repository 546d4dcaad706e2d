/*
 * Provides the process-start confirmation dialog as a singleton; Register hands that instance to
 * RegisterConfirmationService.
 */
using System.ComponentModel;
using System.Windows.Forms;
using static CYMENEX.Data.Utils.SafeProcess;

namespace CYMENEX.XtraEditors.UI {
    [EditorBrowsable(EditorBrowsableState.Never)]
    sealed class ProcessStartConfirmationService : IConfirmationService {
        static readonly IConfirmationService Instance = new ProcessStartConfirmationService();
        internal static void Register() {
            RegisterConfirmationService(Instance);
        }
        ProcessStartConfirmationService() {
        }
        /// <summary>
        /// Never returns null: Yes gives true, and any other dialog result gives false.
        /// </summary>
        bool? IConfirmationService.Confirm(IConfirmationInfo info) {
            return ProcessStartConfirmation.ShowDialog(ConfirmationBase.GuessOwner(), info) == DialogResult.Yes;
        }
    }
}
