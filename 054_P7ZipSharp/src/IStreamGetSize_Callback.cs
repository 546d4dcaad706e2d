/*
 * Wraps a managed IStreamGetSize for native callers, with a GetSize trampoline in the slot right
 * after the IUnknown entries.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
    public class IStreamGetSize_Callback : IUnknown_Callback
    {
        #region Callback Methods
        private IStreamGetSize_GetSize _getSizeCallback;
        #endregion

        private IStreamGetSize Cb => (IStreamGetSize)Callback;

        public IStreamGetSize_Callback(IStreamGetSize callback) : this(callback, 1)
        {}

        public IStreamGetSize_Callback(IStreamGetSize callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            var callbackOffset = _dtorOffset + /* Number of implemented methods (IUnknown method are implemented already) */ 3;
            _getSizeCallback = GetSize;
            // The pointer is made from the stored _getSizeCallback, which must outlive any native
            // use of this vtable entry; the native this argument is dropped when forwarding.
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, callbackOffset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_getSizeCallback));
        }

		private HRESULT GetSize(IntPtr streamGetSize, out ulong size)
			=> Cb.GetSize(out size);
	}
}
