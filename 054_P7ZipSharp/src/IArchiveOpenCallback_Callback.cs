/*
 * Routes native open-progress calls to a managed IArchiveOpenCallback: SetTotal fills the first
 * slot after IUnknown and SetCompleted fills the next one.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
    public class IArchiveOpenCallback_Callback : IUnknown_Callback
    {
        #region Callback Methods
        private IArchiveOpenCallback_SetTotal _setTotalCallback;
        private IArchiveOpenCallback_SetCompleted _setCompletedCallback;
        #endregion

        private IArchiveOpenCallback Cb => (IArchiveOpenCallback)Callback;

        /// <summary>
        /// The default of 2 equals the two slots written in the constructor.
        /// </summary>
        public IArchiveOpenCallback_Callback(IArchiveOpenCallback callback) : this(callback, 2)
        {}

        public IArchiveOpenCallback_Callback(IArchiveOpenCallback callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            var callbackOffset = _dtorOffset + /* Number of implemented methods (IUnknown method are implemented already) */ 3;
            // Both delegates are stored in fields so their function pointers stay callable for the
            // wrapper's lifetime.
            _setTotalCallback = SetTotal;
            Marshal.WriteIntPtr(
                IntPtr.Add(VtblPtr,
                    callbackOffset * IntPtr.Size),
                Marshal.GetFunctionPointerForDelegate(_setTotalCallback));

            _setCompletedCallback = SetCompleted;
            Marshal.WriteIntPtr(
                IntPtr.Add(VtblPtr,
                    (callbackOffset + 1) * IntPtr.Size),
                Marshal.GetFunctionPointerForDelegate(_setCompletedCallback));
        }

		/// <summary>
		/// files and bytes are forwarded as raw pointers without being read here, so any null
		/// handling belongs to the managed implementation.
		/// </summary>
		private HRESULT SetTotal(IntPtr archiveOpenCallback, IntPtr files, IntPtr bytes)
			=> Cb.SetTotal(files, bytes);

		private HRESULT SetCompleted(IntPtr archiveOpenCallback, IntPtr files, IntPtr bytes)
			=> Cb.SetCompleted(files, bytes);
	}
}
