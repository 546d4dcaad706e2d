/*
 * P/Invoke declarations for the Windows print ticket provider: open a provider for a device,
 * convert a DEVMODE to a print ticket for a scope, and close the provider. Each call returns an
 * HRESULT as an int.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Pdf.Interop
{
    internal static class PrntvptInterop
    {
        /// <summary>
        /// scope takes an EPrintTicketScope value; printTicket points to the stream that receives
        /// the ticket.
        /// </summary>
        [DllImport("prntvpt.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern int PTConvertDevModeToPrintTicket(
            IntPtr handle,
            uint dmSize,
            IntPtr devMode,
            uint scope,
            IntPtr printTicket
        );

        /// <summary>
        /// The handle from this call is what the conversion uses and what PTCloseProvider releases.
        /// </summary>
        [DllImport("prntvpt.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern int PTOpenProviderEx(
            [MarshalAs(UnmanagedType.LPWStr)] string deviceName,
            int maxVersion,
            int prefVersion,
            out IntPtr handle,
            out int usedVersion);

        [DllImport("Prntvpt.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern int PTCloseProvider(IntPtr phProvider);
    }
}
