/*
 * Gives native code a KeepModeForNextOpen entry on a managed IArchiveKeepModeForNextOpen, stored
 * in the one slot after the three IUnknown entries.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp {
    public class IArchiveKeepModeForNextOpen_Callback : IUnknown_Callback
    {
        #region Callback Methods
        /// <summary>
        /// Kept in a field so the delegate behind the native pointer is not collected while the
        /// wrapper lives.
        /// </summary>
        private IArchiveKeepModeForNextOpen_KeepModeForNextOpen _keepModeForNextOpenCallback;
        #endregion

        private IArchiveKeepModeForNextOpen Cb => (IArchiveKeepModeForNextOpen)Callback;

        public IArchiveKeepModeForNextOpen_Callback(IArchiveKeepModeForNextOpen callback) : this(callback, 1)
        {}

        public IArchiveKeepModeForNextOpen_Callback(IArchiveKeepModeForNextOpen callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            var callbackOffset = _dtorOffset + /* Number of implemented methods (IUnknown method are implemented already) */ 3;
            _keepModeForNextOpenCallback = KeepModeForNextOpen;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, callbackOffset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_keepModeForNextOpenCallback));
        }

		/// <summary>
		/// Takes only the native this pointer, which is ignored; the HRESULT comes from the managed
		/// call.
		/// </summary>
		private HRESULT KeepModeForNextOpen(IntPtr archiveKeepModeForNextOpen)
			=> Cb.KeepModeForNextOpen();
	}
}
