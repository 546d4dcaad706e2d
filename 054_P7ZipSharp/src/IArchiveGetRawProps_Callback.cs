/*
 * Lets native code query raw item properties from a managed IArchiveGetRawProps. The constructor
 * fills four consecutive slots after the IUnknown entries, in this order: GetParent, GetRawProp,
 * GetNumRawProps, GetRawPropInfo. Each slot comes from a delegate field that keeps its function
 * pointer valid. Every trampoline drops the native this pointer and passes the remaining arguments
 * through.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
    public class IArchiveGetRawProps_Callback : IUnknown_Callback
    {
        #region Callback Methods
        private IArchiveGetRawProps_GetParent _getParentCallback;
        private IArchiveGetRawProps_GetRawProp _getRawPropCallback;
        private IArchiveGetRawProps_GetNumRawProps _getNumRawPropsCallback;
        private IArchiveGetRawProps_GetRawPropInfo _getRawPropInfoCallback;
        #endregion

        private IArchiveGetRawProps Cb => (IArchiveGetRawProps)Callback;

        /// <summary>
        /// The default of 4 is the number of slots written in the constructor.
        /// </summary>
        public IArchiveGetRawProps_Callback(IArchiveGetRawProps callback) : this(callback, 4)
        {}

        public IArchiveGetRawProps_Callback(IArchiveGetRawProps callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            var callbackOffset = _dtorOffset + /* Number of implemented methods (IUnknown method are implemented already) */ 3;
            _getParentCallback = GetParent;
            // Slot k sits at byte offset (callbackOffset + k) * IntPtr.Size, so with 8-byte
            // pointers GetRawPropInfo lands 24 bytes after GetParent.
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, callbackOffset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_getParentCallback));

            _getRawPropCallback = GetRawProp;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (callbackOffset + 1) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_getRawPropCallback));

            _getNumRawPropsCallback = GetNumRawProps;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (callbackOffset + 2) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_getNumRawPropsCallback));

            _getRawPropInfoCallback = GetRawPropInfo;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (callbackOffset + 3) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_getRawPropInfoCallback));
        }

        public HRESULT GetParent(IntPtr archiveGetRawProps, uint index, out uint parent, out uint parentType)
            => Cb.GetParent(index, out parent, out parentType);

		/// <summary>
		/// data is a raw pointer from the managed side, with its size and type in dataSize and
		/// propType; nothing is copied here.
		/// </summary>
		public HRESULT GetRawProp(IntPtr archiveGetRawProps, uint index, uint propID, out IntPtr data, out uint dataSize, out uint propType)
			=> Cb.GetRawProp(index, propID, out data, out dataSize, out propType);

		public HRESULT GetNumRawProps(IntPtr archiveGetRawProps, out uint numProps)
			=> Cb.GetNumRawProps(out numProps);

		public HRESULT GetRawPropInfo(IntPtr archiveGetRawProps, uint index, out IntPtr name, out uint propID)
			=> Cb.GetRawPropInfo(index, out name, out propID);
	}
}
