/*
 * Adds ReportExtractResult to the progress wrapper's vtable so native code can report per-item
 * extraction results to a managed IArchiveExtractCallbackMessage, with the native this pointer
 * dropped before forwarding.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp {
    public class IArchiveExtractCallbackMessage_Callback : IProgress_Callback
    {
        #region Callback Methods
        private IArchiveExtractCallbackMessage_ReportExtractResult _reportExtractResultCallback;
        #endregion

        private IArchiveExtractCallbackMessage Cb => (IArchiveExtractCallbackMessage)Callback;

        /// <summary>
        /// The default of 3 counts the two slots before ReportExtractResult plus that slot.
        /// </summary>
        public IArchiveExtractCallbackMessage_Callback(IArchiveExtractCallbackMessage callback) : this(callback, 3)
        {}

        public IArchiveExtractCallbackMessage_Callback(IArchiveExtractCallbackMessage callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            var callbackOffset = _dtorOffset + /* Number of implemented methods (IUnknown method are implemented already) */ 3;
            _reportExtractResultCallback = ReportExtractResult;
            // Written at callbackOffset + 2, because this class writes nothing into the first two
            // slots; with 8-byte pointers that is 16 bytes past callbackOffset.
            Marshal.WriteIntPtr(
                IntPtr.Add(VtblPtr,
                    (callbackOffset + /* index of IProgress methods */ 2) * IntPtr.Size),
                Marshal.GetFunctionPointerForDelegate(_reportExtractResultCallback));
        }

		public HRESULT ReportExtractResult(IntPtr archiveExtractCallbackMessage, uint indexType, uint index, int opRes)
			=> Cb.ReportExtractResult(indexType, index, opRes);
	}
}
