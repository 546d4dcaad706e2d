namespace CYMENEX.Pdf.Interop
{
    /// <summary>
    /// Provides access to the unmanaged User32.dll functions.
    /// </summary>
    internal static class User32Interop
    {
        #region Methods

        /// <summary>
        /// Frees an icon handle, for example one from IImageList.GetIcon; each handle must be
        /// destroyed exactly once.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = false)]
        public static extern int DestroyIcon(System.IntPtr hIcon);
        #endregion
    }
}
