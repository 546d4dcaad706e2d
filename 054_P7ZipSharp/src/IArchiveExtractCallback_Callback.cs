/*
 * Bridges a managed IArchiveExtractCallback to native code. On top of the progress wrapper it
 * writes GetStream, PrepareOperation and SetOperationResult trampolines into the three slots after
 * the first two that follow IUnknown. Each trampoline drops the native this pointer and passes the
 * other arguments on unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp {
    public class IArchiveExtractCallback_Callback : IProgress_Callback
    {
        #region Callback Methods
        /// <summary>
        /// These delegate fields keep the trampolines alive while native code can call through the
        /// pointers made from them.
        /// </summary>
        private IArchiveExtractCallback_GetStream _getStreamCallback;
        private IArchiveExtractCallback_PrepareOperation _prepareOperationCallback;
        private IArchiveExtractCallback_SetOperationResult _setOperationResultCallback;
        #endregion

        private IArchiveExtractCallback Cb => (IArchiveExtractCallback)Callback;

        /// <summary>
        /// The default of 5 counts the two leading slots plus the three filled here.
        /// </summary>
        public IArchiveExtractCallback_Callback(IArchiveExtractCallback callback) : this(callback, 5)
        {}

        public IArchiveExtractCallback_Callback(IArchiveExtractCallback callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            var callbackOffset = _dtorOffset + /* Number of implemented methods (IUnknown method are implemented already) */ 3;
            _getStreamCallback = GetStream;
            // Slot order must match the native layout: GetStream at +2, PrepareOperation at +3 and
            // SetOperationResult at +4, relative to callbackOffset.
            Marshal.WriteIntPtr(
                IntPtr.Add(VtblPtr,
                    (callbackOffset + /* index of IProgress methods */ 2) * IntPtr.Size),
                Marshal.GetFunctionPointerForDelegate(_getStreamCallback));

            _prepareOperationCallback = PrepareOperation;
            Marshal.WriteIntPtr(
                IntPtr.Add(VtblPtr,
                    (callbackOffset + /* index of IProgress methods */ 3) * IntPtr.Size),
                Marshal.GetFunctionPointerForDelegate(_prepareOperationCallback));

            _setOperationResultCallback = SetOperationResult;
            Marshal.WriteIntPtr(
                IntPtr.Add(VtblPtr,
                    (callbackOffset + /* index of IProgress methods */ 4) * IntPtr.Size),
                Marshal.GetFunctionPointerForDelegate(_setOperationResultCallback));
        }

		/// <summary>
		/// outStream comes straight from the managed implementation, so it must already be a native
		/// interface pointer.
		/// </summary>
		public HRESULT GetStream(IntPtr archiveExtractCallback, uint index, out IntPtr outStream, int askExtractMode)
			=> Cb.GetStream(index, out outStream, askExtractMode);

		public HRESULT PrepareOperation(IntPtr archiveExtractCallback, int askExtractMode)
			=> Cb.PrepareOperation(askExtractMode);

		public HRESULT SetOperationResult(IntPtr archiveExtractCallback, int opRes)
			=> Cb.SetOperationResult(opRes);
	}
}
