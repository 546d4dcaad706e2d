/*
 * P/Invoke declarations for imm32.dll: a caller gets an input context for a window handle, uses it
 * to place the candidate window, read or set composition text, open or close the IME, notify it or
 * send escapes, and then releases it with the same window. CLSCompliant(false) covers the uint
 * parameters, and SuppressUnmanagedCodeSecurity skips the security stack walk on each call.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.CompilerServices;
namespace CYMENEX.XtraEditors.TextEditController.IME
{
    [CLSCompliant(false)]
    public static class ImeFunctions
    {
        /// <summary>
        /// Returns IntPtr.Zero when the window has no context; a nonzero handle must be passed back
        /// to ImmReleaseContext.
        /// </summary>
        [DllImport("imm32.dll", EntryPoint = "ImmGetContext"), SuppressUnmanagedCodeSecurity()]
        public static extern IntPtr ImmGetContext(IntPtr hWnd);
        [DllImport("imm32.dll", EntryPoint = "ImmSetCandidateWindow"), SuppressUnmanagedCodeSecurity()]
        public static extern bool ImmSetCandidateWindow(IntPtr hIMC, ref CANDIDATEFORM lpCandForm);
        /// <summary>
        /// A null buffer with zero length returns the size needed in bytes; the text is UTF-16, so
        /// 10 bytes hold 5 characters.
        /// </summary>
        [DllImport("imm32.dll", CharSet = CharSet.Unicode), SuppressUnmanagedCodeSecurity()]
        public static extern int ImmGetCompositionStringW(IntPtr hIMC, uint dwIndex, byte[] lpBuf, uint dwBufLen);
        [DllImport("imm32.dll", CharSet = CharSet.Unicode), SuppressUnmanagedCodeSecurity()]
        public static extern int ImmSetCompositionStringA(IntPtr hIMC, uint dwIndex, byte[] lpBuf, uint dwBufLen);
        /// <summary>
        /// Hand back the context with the same window handle it was obtained from.
        /// </summary>
        [DllImport("imm32.dll", EntryPoint = "ImmReleaseContext"), SuppressUnmanagedCodeSecurity()]
        public static extern int ImmReleaseContext(IntPtr hWnd, IntPtr hIMC);
        [DllImport("imm32.dll", EntryPoint = "ImmSetOpenStatus"), SuppressUnmanagedCodeSecurity()]
        public static extern bool ImmSetOpenStatus(IntPtr hIMC, bool fOpen);
        [DllImport("imm32.dll", EntryPoint = "ImmNotifyIME"), SuppressUnmanagedCodeSecurity()]
        public static extern bool ImmNotifyIME(IntPtr hIMC, int dwAction, int dwIndex, int dwValue);
        /// <summary>
        /// escapeData is the byte buffer the escape reads and fills.
        /// </summary>
        [DllImport("imm32.dll", EntryPoint = "ImmEscapeW"), SuppressUnmanagedCodeSecurity()]
        public static extern bool ImmEscapeW(IntPtr hKL, IntPtr hIMC, int operIndex, byte[] escapeData);
        /// <summary>
        /// The only import here without SuppressUnmanagedCodeSecurity; lpDst is a buffer of
        /// dwBufLen bytes that the caller allocates.
        /// </summary>
        [DllImport("Imm32.dll")]
        public static extern int ImmGetConversionList(IntPtr hKL, IntPtr hIMC, string lpSrc, IntPtr lpDst, int dwBufLen, int uFlag);
    }
}
