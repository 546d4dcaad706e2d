/*
 * Exposes a managed IArchiveAllowTail to native code by placing an AllowTail trampoline in the
 * single slot after the three IUnknown entries of the wrapper's vtable.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
    public class IArchiveAllowTail_Callback : IUnknown_Callback
    {
        #region Callback Methods
        /// <summary>
        /// Held in a field so the delegate stays reachable as long as the wrapper does, which keeps
        /// the native function pointer valid.
        /// </summary>
        private IArchiveAllowTail_AllowTail _allowTailCallback;
        #endregion

        private IArchiveAllowTail Cb => (IArchiveAllowTail)Callback;

        public IArchiveAllowTail_Callback(IArchiveAllowTail callback) : this(callback, 1)
        {}

        public IArchiveAllowTail_Callback(IArchiveAllowTail callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            var callbackOffset = _dtorOffset + /* Number of implemented methods (IUnknown method are implemented already) */ 3;
            _allowTailCallback = AllowTail;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, callbackOffset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_allowTailCallback));
        }

		private HRESULT AllowTail(IntPtr inStream, int allowTail)
    		=> Cb.AllowTail(allowTail);
	}
}
