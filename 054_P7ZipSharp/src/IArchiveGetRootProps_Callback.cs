/*
 * Exposes a managed IArchiveGetRootProps through two vtable slots right after the IUnknown
 * entries, GetRootProp first and GetRootRawProp second.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
    public class IArchiveGetRootProps_Callback : IUnknown_Callback
    {
        #region Callback Methods
        private IArchiveGetRootProps_GetRootProp_M2U _getRootPropCallback;
        private IArchiveGetRootProps_GetRootRawProp _getRootRawPropCallback;
        #endregion

        private IArchiveGetRootProps Cb => (IArchiveGetRootProps)Callback;

        /// <summary>
        /// The default of 2 matches the two slots filled below.
        /// </summary>
        public IArchiveGetRootProps_Callback(IArchiveGetRootProps callback) : this(callback, 2)
        {}

        public IArchiveGetRootProps_Callback(IArchiveGetRootProps callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            var callbackOffset = _dtorOffset + /* Number of implemented methods (IUnknown method are implemented already) */ 3;
            _getRootPropCallback = GetRootProp;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, callbackOffset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_getRootPropCallback));

            _getRootRawPropCallback = GetRootRawProp;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (callbackOffset + 1) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_getRootRawPropCallback));
        }

		public HRESULT GetRootProp(IntPtr archiveGetRootProps, uint propID, out M2U_PROPVARIANT prop)
		{
			// The managed result arrives as a U2M_PROPVARIANT and must be repacked into the
			// native-facing M2U_PROPVARIANT layout.
			U2M_PROPVARIANT outValue;
			var res = Cb.GetRootProp(propID, out outValue);
			// Only the type tag and the 64-bit QuadPart are carried over. The conversion runs
			// whatever res reports, and res is returned unchanged.
			prop = new M2U_PROPVARIANT() { vt = outValue.vt, unionMember = outValue.uhVal.QuadPart };
			return res;
		}

		/// <summary>
		/// The raw data is passed through as a pointer together with its size and type, without any
		/// copy.
		/// </summary>
		public HRESULT GetRootRawProp(IntPtr archiveGetRootProps, uint propID, out IntPtr data, out uint dataSize, out uint propType)
			=> Cb.GetRootRawProp(propID, out data, out dataSize, out propType);
	}
}
