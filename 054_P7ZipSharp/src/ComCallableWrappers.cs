/*
 * Lets native code call managed implementations of archive, codec, crypto and extraction
 * interfaces by writing function pointers into a table that native callers use. Each wrapper class
 * takes a managed interface object and passes it, with a method count, to its IUnknown_Callback or
 * IProgress_Callback base constructor. That base supplies VtblPtr, _dtorOffset and Callback. The
 * wrapper then overwrites the slots after the three IUnknown entries, shifted by _dtorOffset, with
 * pointers to private thunk methods. A native call through a slot reaches a thunk, which drops the
 * leading interface pointer and forwards the rest to the managed object through Cb. Delegate
 * fields keep every thunk reachable for as long as the wrapper lives, and the property getters
 * reshape the managed PROPVARIANT before it goes back.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace P7ZipSharp
{
    #region COM Callback Handling

    #region Archive.h and IArchive.h

    #region IArchiveOpenSeq

    /// <summary>
    /// Table for sequential archive opening that adds one slot, OpenSeq, after the IUnknown entries
    /// and forwards it to an IArchiveOpenSeq object.
    /// </summary>
    public class IArchiveOpenSeq_Callback : IUnknown_Callback
    {
        /// <summary>
        /// Keeps the delegate behind the slot reachable; Marshal.GetFunctionPointerForDelegate does
        /// not root the delegate, so without this field the garbage collector could free it while
        /// native code still calls through the pointer.
        /// </summary>
        private IArchiveOpenSeq_OpenSeq _openSeqCallback;

        /// <summary>
        /// Casts the object held by the base back to this wrapper's interface; the constructors
        /// accept only IArchiveOpenSeq, so the cast holds while Callback keeps that object.
        /// </summary>
        private IArchiveOpenSeq Cb => (IArchiveOpenSeq) Callback;

        /// <summary>
        /// Passes 1 as the method count, matching the single slot the other constructor writes.
        /// </summary>
        public IArchiveOpenSeq_Callback(IArchiveOpenSeq callback) : this(callback, 1)
        {
        }

        public IArchiveOpenSeq_Callback(IArchiveOpenSeq callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            // Slot index is the three IUnknown entries plus _dtorOffset; for example, with
            // _dtorOffset at 0 in a 64-bit process, the index is 3 and the pointer goes 3 * 8 = 24
            // bytes past VtblPtr.
            int offset = 3 + _dtorOffset;
            // The delegate is stored in the field first, so the exact instance whose pointer is
            // taken on the next line is the one kept alive.
            _openSeqCallback = OpenSeq;
            // Replaces the slot entry in place; native code calling this slot now runs OpenSeq
            // below.
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_openSeqCallback));
        }
        
        /// <summary>
        /// The first argument is the native interface pointer for this table; it is not forwarded,
        /// because the managed target was fixed at construction.
        /// </summary>
        private HRESULT OpenSeq(IntPtr archiveOpenSetSubArchiveName, IntPtr stream)
        {
            // Only the stream pointer is passed on, and the managed HRESULT goes back to native
            // code unchanged.
            return Cb.OpenSeq(stream);
        }
    }

    #endregion

    #region IArchiveOpenSetSubArchiveName

    /// <summary>
    /// Wraps an IArchiveOpenSetSubArchiveName object behind one native slot placed straight after
    /// the IUnknown entries.
    /// </summary>
    public class IArchiveOpenSetSubArchiveName_Callback : IUnknown_Callback
    {
        private IArchiveOpenSetSubArchiveName_SetSubArchiveName _setSubArchiveNameCallback;

        private IArchiveOpenSetSubArchiveName Cb => (IArchiveOpenSetSubArchiveName) Callback;

        public IArchiveOpenSetSubArchiveName_Callback(IArchiveOpenSetSubArchiveName callback) : this(callback, 1)
        {
        }

        public IArchiveOpenSetSubArchiveName_Callback(IArchiveOpenSetSubArchiveName callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            // Same slot arithmetic as the other single-method wrappers: 3 + _dtorOffset is the
            // first slot this interface owns.
            int offset = 3 + _dtorOffset;
            _setSubArchiveNameCallback = SetSubArchiveName;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_setSubArchiveNameCallback));
        }

        /// <summary>
        /// The name arrives as a raw pointer and is forwarded without being read or converted to a
        /// string here.
        /// </summary>
        private HRESULT SetSubArchiveName(IntPtr archiveOpenSetSubArchiveName, IntPtr name)
        {
            return Cb.SetSubArchiveName(name);
        }
    }

    #endregion

    #region IArchiveOpenVolumeCallback

    /// <summary>
    /// Wraps an IArchiveOpenVolumeCallback object behind two native slots, GetProperty first and
    /// GetStream second; swapping the two writes below would route native calls to the wrong thunk.
    /// </summary>
    public class IArchiveOpenVolumeCallback_Callback : IUnknown_Callback
    {
        private IArchiveOpenVolumeCallback_GetProperty_M2U _getPropertyCallback;
        private IArchiveOpenVolumeCallback_GetStream _getStreamCallback;

        private IArchiveOpenVolumeCallback Cb => (IArchiveOpenVolumeCallback) Callback;

        /// <summary>
        /// Count 2 covers the two slots written at offset and offset + 1.
        /// </summary>
        public IArchiveOpenVolumeCallback_Callback(IArchiveOpenVolumeCallback callback) : this(callback, 2)
        {
        }

        public IArchiveOpenVolumeCallback_Callback(IArchiveOpenVolumeCallback callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            int offset = 3 + _dtorOffset;
            _getPropertyCallback = GetProperty;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_getPropertyCallback));
            _getStreamCallback = GetStream;
            // GetStream takes the slot right after GetProperty, offset + 1, so the pointer lands
            // IntPtr.Size bytes further on.
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 1) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_getStreamCallback));
        }

        /// <summary>
        /// Asks the managed object for the property as a U2M_PROPVARIANT, then builds the
        /// M2U_PROPVARIANT that native code receives.
        /// </summary>
        private HRESULT GetProperty(IntPtr archiveOpenVolumeCallback, uint propID, out M2U_PROPVARIANT prop)
        {
            HRESULT result = Cb.GetProperty(propID, out U2M_PROPVARIANT property);
            // Only the type tag and the 64-bit value read through uhVal.QuadPart are copied. prop
            // is filled even when result reports failure, so the out parameter is always assigned.
            prop = new M2U_PROPVARIANT {vt = property.vt, unionMember = property.uhVal.QuadPart};
            return result;
        }

        /// <summary>
        /// Both name and the returned stream stay raw pointers; the thunk neither reads the name
        /// nor touches the stream it hands back.
        /// </summary>
        private HRESULT GetStream(IntPtr archiveOpenVolumeCallback, IntPtr name, out IntPtr inStream)
        {
            return Cb.GetStream(name, out inStream);
        }
    }

    #endregion

    #region IArchiveUpdateCallback

    /// <summary>
    /// Update callback built on IProgress_Callback; its table holds the two progress methods of the
    /// base followed by four update methods.
    /// </summary>
    public class IArchiveUpdateCallback_Callback : IProgress_Callback
    {
        private IArchiveUpdateCallback_GetUpdateItemInfo _getUpdateItemInfoCallback;
        private IArchiveUpdateCallback_GetProperty_M2U _getPropertyCallback;
        private IArchiveUpdateCallback_GetStream _getStreamCallback;
        private IArchiveUpdateCallback_SetOperationResult _setOperationResultCallback;

        private IArchiveUpdateCallback Cb => (IArchiveUpdateCallback) Callback;

        /// <summary>
        /// Count 6 is the two inherited progress slots plus the four written in the other
        /// constructor.
        /// </summary>
        public IArchiveUpdateCallback_Callback(IArchiveUpdateCallback callback) : this(callback, 6)
        {
        }

        public IArchiveUpdateCallback_Callback(IArchiveUpdateCallback callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            // offset is again 3 + _dtorOffset, but the writes below start at offset + 2. Slots
            // offset and offset + 1 are not touched here and belong to the IProgress_Callback
            // base; with _dtorOffset at 0, the four update methods fill slots 5 to 8.
            int offset = 3 + _dtorOffset;
            _getUpdateItemInfoCallback = GetUpdateItemInfo;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 2) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_getUpdateItemInfoCallback));
            _getPropertyCallback = GetProperty;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 3) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_getPropertyCallback));
            _getStreamCallback = GetStream;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 4) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_getStreamCallback));
            _setOperationResultCallback = SetOperationResult;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 5) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_setOperationResultCallback));
        }

        /// <summary>
        /// All three out values come straight from the managed object; the thunk adds no defaults
        /// or checks.
        /// </summary>
        private HRESULT GetUpdateItemInfo(IntPtr archiveUpdateCallback, uint index, out int newData, out int newProps, out UInt32 indexInArchive)
        {
            return Cb.GetUpdateItemInfo(index, out newData, out newProps, out indexInArchive);
        }

        /// <summary>
        /// The item index and property id are forwarded. The result is converted the same way as
        /// the volume callback's property, keeping vt and the 64-bit QuadPart value.
        /// </summary>
        private HRESULT GetProperty(IntPtr archiveUpdateCallback, uint index, uint propID, out M2U_PROPVARIANT prop)
        {
            HRESULT result = Cb.GetProperty(index, propID, out U2M_PROPVARIANT property);
            prop = new M2U_PROPVARIANT {vt = property.vt, unionMember = property.uhVal.QuadPart};

            return result;
        }

        /// <summary>
        /// The stream for item index is produced by the managed side and returned as a raw pointer.
        /// </summary>
        private HRESULT GetStream(IntPtr archiveUpdateCallback, uint index, out IntPtr inStream)
        {
            return Cb.GetStream(index, out inStream);
        }
        
        /// <summary>
        /// The integer operation result is passed on unchanged, without interpretation.
        /// </summary>
        private HRESULT SetOperationResult(IntPtr archiveUpdateCallback, int operationResult)
        {
            return Cb.SetOperationResult(operationResult);
        }
    }

    #endregion

    #endregion

    #region ICoder.h

    #region ICompressSetCoderProperties

    /// <summary>
    /// Wraps an ICompressSetCoderProperties object behind one native slot for setting coder
    /// properties.
    /// </summary>
    public class ICompressSetCoderProperties_Callback : IUnknown_Callback
    {
        private ICompressSetCoderProperties_SetCoderProperties _setCoderPropertiesCallback;

        private ICompressSetCoderProperties Cb => (ICompressSetCoderProperties) Callback;

        public ICompressSetCoderProperties_Callback(ICompressSetCoderProperties callback) : this(callback, 1)
        {
        }

        public ICompressSetCoderProperties_Callback(ICompressSetCoderProperties callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            int offset = 3 + _dtorOffset;
            _setCoderPropertiesCallback = SetCoderProperties;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_setCoderPropertiesCallback));
        }

        /// <summary>
        /// The id and value arrays and their count are forwarded together; numProps is passed as
        /// given rather than taken from the array lengths.
        /// </summary>
        private HRESULT SetCoderProperties(IntPtr compressSetCoderProperties, UInt32[] propIDs, U2M_PROPVARIANT[] props, uint numProps)
        {
            return Cb.SetCoderProperties(propIDs, props, numProps);
        }
    }

    #endregion

    #region ICompressSetDecoderProperties2

    /// <summary>
    /// Wraps an ICompressSetDecoderProperties2 object behind one native slot.
    /// </summary>
    public class ICompressSetDecoderProperties2_Callback : IUnknown_Callback
    {
        private ICompressSetDecoderProperties2_SetDecoderProperties2 _setDecoderProperties2Callback;

        private ICompressSetDecoderProperties2 Cb => (ICompressSetDecoderProperties2) Callback;

        public ICompressSetDecoderProperties2_Callback(ICompressSetDecoderProperties2 callback) : this(callback, 1)
        {
        }

        public ICompressSetDecoderProperties2_Callback(ICompressSetDecoderProperties2 callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            int offset = 3 + _dtorOffset;
            _setDecoderProperties2Callback = SetDecoderProperties2;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_setDecoderProperties2Callback));
        }

        /// <summary>
        /// data is a pointer to size bytes of native memory that is passed through as is, so the
        /// managed side reads it during the call.
        /// </summary>
        private HRESULT SetDecoderProperties2(IntPtr сompressSetDecoderProperties2, IntPtr data, uint size)
        {
            return Cb.SetDecoderProperties2(data, size);
        }
    }

    #endregion

    #region ICompressWriteCoderProperties

    /// <summary>
    /// Wraps an ICompressWriteCoderProperties object behind one native slot that receives an output
    /// stream.
    /// </summary>
    public class ICompressWriteCoderProperties_Callback : IUnknown_Callback
    {
        private ICompressWriteCoderProperties_WriteCoderProperties _writeCoderPropertiesCallback;

        private ICompressWriteCoderProperties Cb => (ICompressWriteCoderProperties) Callback;

        public ICompressWriteCoderProperties_Callback(ICompressWriteCoderProperties callback) : this(callback, 1)
        {
        }

        public ICompressWriteCoderProperties_Callback(ICompressWriteCoderProperties callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            int offset = 3 + _dtorOffset;
            _writeCoderPropertiesCallback = WriteCoderProperties;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_writeCoderPropertiesCallback));
        }

        /// <summary>
        /// outStream is the native stream pointer the managed object writes coder properties into;
        /// it is forwarded unread.
        /// </summary>
        private HRESULT WriteCoderProperties(IntPtr compressWriteCoderProperties, IntPtr outStream)
        {
            return Cb.WriteCoderProperties(outStream);
        }
    }

    #endregion

    #region ICompressSetCoderMt

    /// <summary>
    /// Wraps an ICompressSetCoderMt object behind one native slot for the thread count.
    /// </summary>
    public class ICompressSetCoderMt_Callback : IUnknown_Callback
    {
        private ICompressSetCoderMt_SetNumberOfThreads _setNumberOfThreadsCallback;

        private ICompressSetCoderMt Cb => (ICompressSetCoderMt) Callback;

        public ICompressSetCoderMt_Callback(ICompressSetCoderMt callback) : this(callback, 1)
        {
        }

        public ICompressSetCoderMt_Callback(ICompressSetCoderMt callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            int offset = 3 + _dtorOffset;
            _setNumberOfThreadsCallback = SetNumberOfThreads;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_setNumberOfThreadsCallback));
        }

        /// <summary>
        /// numThreads goes through unchanged, zero included; any range check is left to the managed
        /// object.
        /// </summary>
        private HRESULT SetNumberOfThreads(IntPtr compressSetCoderMt, uint numThreads)
        {
            return Cb.SetNumberOfThreads(numThreads);
        }
    }

    #endregion

    #region ICompressCodecsInfo

    /// <summary>
    /// Codec list wrapper with four contiguous slots: count, property, decoder creation, encoder
    /// creation, in that order from offset.
    /// </summary>
    public class ICompressCodecsInfo_Callback : IUnknown_Callback
    {
        private ICompressCodecsInfo_GetNumMethods _getNumMethodsCallback;
        private ICompressCodecsInfo_GetProperty_M2U _getPropertyCallback;
        private ICompressCodecsInfo_CreateDecoder _createDecoderCallback;
        private ICompressCodecsInfo_CreateEncoder _createEncoderCallback;

        private ICompressCodecsInfo Cb => (ICompressCodecsInfo) Callback;

        /// <summary>
        /// Count 4 matches the four slots written at offset through offset + 3.
        /// </summary>
        public ICompressCodecsInfo_Callback(ICompressCodecsInfo callback) : this(callback, 4)
        {
        }

        public ICompressCodecsInfo_Callback(ICompressCodecsInfo callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            Console.WriteLine($"offset = {_dtorOffset}");
            int offset = 3 + _dtorOffset;
            _getNumMethodsCallback = GetNumMethods;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_getNumMethodsCallback));
            _getPropertyCallback = GetProperty;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 1) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_getPropertyCallback));
            _createDecoderCallback = CreateDecoder;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 2) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_createDecoderCallback));
            _createEncoderCallback = CreateEncoder;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 3) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_createEncoderCallback));
        }

        /// <summary>
        /// The method count comes straight from the managed object; native code can use it to bound
        /// the index it passes to the other three methods.
        /// </summary>
        private HRESULT GetNumMethods(IntPtr compressCodecsInfo, out uint numMethods)
        {
            return Cb.GetNumMethods(out numMethods);
        }

        /// <summary>
        /// Same PROPVARIANT reshaping as the archive callbacks: vt plus the QuadPart value,
        /// assigned whatever result is.
        /// </summary>
        private HRESULT GetProperty(IntPtr compressCodecsInfo, uint index, uint propID, out M2U_PROPVARIANT prop)
        {
            HRESULT result = Cb.GetProperty(index, propID, out U2M_PROPVARIANT property);
            prop = new M2U_PROPVARIANT {vt = property.vt, unionMember = property.uhVal.QuadPart};

            return result;
        }

        /// <summary>
        /// iid is passed by reference so the managed object sees the interface id native code asked
        /// for; decoder is the object pointer it returns.
        /// </summary>
        private HRESULT CreateDecoder(IntPtr compressCodecsInfo, uint index, ref Guid iid, out IntPtr decoder)
        {
            return Cb.CreateDecoder(index, ref iid, out decoder);
        }

        /// <summary>
        /// Mirrors CreateDecoder for encoders, with the same index, iid and out-pointer handling.
        /// </summary>
        private HRESULT CreateEncoder(IntPtr compressCodecsInfo, uint index, ref Guid iid, out IntPtr encoder)
        {
            return Cb.CreateEncoder(index, ref iid, out encoder);
        }
    }

    #endregion

    #region ICompressCoder

    /// <summary>
    /// Wraps an ICompressCoder object behind one native slot, Code.
    /// </summary>
    public class ICompressCoder_Callback : IUnknown_Callback
    {
        private ICompressCoder_Code _codeCallback;

        private ICompressCoder Cb => (ICompressCoder) Callback;

        public ICompressCoder_Callback(ICompressCoder callback) : this(callback, 1)
        {
        }

        public ICompressCoder_Callback(ICompressCoder callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            int offset = 3 + _dtorOffset;
            _codeCallback = Code;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_codeCallback));
        }

        /// <summary>
        /// Streams, the two size pointers and the progress pointer are all forwarded as raw
        /// pointers; the sizes are passed by address, not by value, and the thunk never
        /// dereferences them.
        /// </summary>
        private HRESULT Code(IntPtr compressCoder, IntPtr inStream, IntPtr outStream, IntPtr inSize, IntPtr outSize, IntPtr progress)
        {
            return Cb.Code(inStream, outStream, inSize, outSize, progress);
        }
    }

    #endregion

    #region ICompressCoder2

    /// <summary>
    /// Wraps an ICompressCoder2 object, whose single Code method works on several input and output
    /// streams.
    /// </summary>
    public class ICompressCoder2_Callback : IUnknown_Callback
    {
        private ICompressCoder2_Code _codeCallback;

        private ICompressCoder2 Cb => (ICompressCoder2) Callback;

        public ICompressCoder2_Callback(ICompressCoder2 callback) : this(callback, 1)
        {
        }

        public ICompressCoder2_Callback(ICompressCoder2 callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            int offset = 3 + _dtorOffset;
            _codeCallback = Code;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_codeCallback));
        }

        /// <summary>
        /// Stream and size arrays travel with their explicit counts, numInStreams and
        /// numOutStreams, which are forwarded unchanged alongside the arrays.
        /// </summary>
        private HRESULT Code(IntPtr compressCoder2, IntPtr[] inStreams, IntPtr[] inSizes, uint numInStreams, IntPtr[] outStreams, IntPtr[] outSizes,
            uint numOutStreams, IntPtr progress)
        {
            return Cb.Code(inStreams, inSizes, numInStreams, outStreams, outSizes, numOutStreams, progress);
        }
    }

    #endregion

    #region ICompressFilter

    /// <summary>
    /// Filter wrapper with two slots: Init at offset and Filter at offset + 1.
    /// </summary>
    public class ICompressFilter_Callback : IUnknown_Callback
    {
        private ICompressFilter_Init _initCallback;
        private ICompressFilter_Filter _filterCallback;

        private ICompressFilter Cb => (ICompressFilter) Callback;

        public ICompressFilter_Callback(ICompressFilter callback) : this(callback, 2)
        {
        }

        public ICompressFilter_Callback(ICompressFilter callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            int offset = 3 + _dtorOffset;
            _initCallback = Init;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_initCallback));
            _filterCallback = Filter;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 1) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_filterCallback));
        }

        /// <summary>
        /// Init takes nothing besides the interface pointer and returns the managed HRESULT.
        /// </summary>
        private HRESULT Init(IntPtr compressFilter)
        {
            return Cb.Init();
        }

        /// <summary>
        /// Unlike the other thunks, this returns a uint from the managed Filter rather than an
        /// HRESULT, and that number goes back to native code as is.
        /// </summary>
        private uint Filter(IntPtr compressFilter, IntPtr data, uint size)
        {
            return Cb.Filter(data, size);
        }
    }

    #endregion

    #region ICompressProgressInfo

    /// <summary>
    /// Wraps an ICompressProgressInfo object behind one native slot for ratio reports.
    /// </summary>
    public class ICompressProgressInfo_Callback : IUnknown_Callback
    {
        private ICompressProgressInfo_SetRatioInfo _setRatioInfoCallback;

        private ICompressProgressInfo Cb => (ICompressProgressInfo) Callback;

        public ICompressProgressInfo_Callback(ICompressProgressInfo callback) : this(callback, 1)
        {
        }

        public ICompressProgressInfo_Callback(ICompressProgressInfo callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            int offset = 3 + _dtorOffset;
            _setRatioInfoCallback = SetRatioInfo;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_setRatioInfoCallback));
        }

        /// <summary>
        /// inSize and outSize are pointers to the sizes, forwarded without being read.
        /// </summary>
        private HRESULT SetRatioInfo(IntPtr compressProgressInfo, IntPtr inSize, IntPtr outSize)
        {
            return Cb.SetRatioInfo(inSize, outSize);
        }
    }

    #endregion

    #region ICryptoGetTextPassword

    /// <summary>
    /// Wraps an ICryptoGetTextPassword object behind one native slot that hands a password back.
    /// </summary>
    public class ICryptoGetTextPassword_Callback : IUnknown_Callback
    {
        private ICryptoGetTextPassword_CryptoGetTextPassword _cryptoGetTextPasswordCallback;

        private ICryptoGetTextPassword Cb => (ICryptoGetTextPassword) Callback;

        public ICryptoGetTextPassword_Callback(ICryptoGetTextPassword callback) : this(callback, 1)
        {
        }

        public ICryptoGetTextPassword_Callback(ICryptoGetTextPassword callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            int offset = 3 + _dtorOffset;
            _cryptoGetTextPasswordCallback = CryptoGetTextPassword;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_cryptoGetTextPasswordCallback));
        }

        /// <summary>
        /// The password pointer is produced entirely by the managed object; the thunk allocates
        /// nothing.
        /// </summary>
        private HRESULT CryptoGetTextPassword(IntPtr cryptoGetTextPassword, out IntPtr password)
        {
            return Cb.CryptoGetTextPassword(out password);
        }
    }

    #endregion

    #region ICryptoGetTextPassword2

    /// <summary>
    /// Wraps an ICryptoGetTextPassword2 object, which also reports whether a password is set.
    /// </summary>
    public class ICryptoGetTextPassword2_Callback : IUnknown_Callback
    {
        private ICryptoGetTextPassword2_CryptoGetTextPassword2 _cryptoGetTextPassword2Callback;

        private ICryptoGetTextPassword2 Cb => (ICryptoGetTextPassword2) Callback;

        public ICryptoGetTextPassword2_Callback(ICryptoGetTextPassword2 callback) : this(callback, 1)
        {
        }

        public ICryptoGetTextPassword2_Callback(ICryptoGetTextPassword2 callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            int offset = 3 + _dtorOffset;
            _cryptoGetTextPassword2Callback = CryptoGetTextPassword2;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_cryptoGetTextPassword2Callback));
        }

        /// <summary>
        /// passwordIsDefined is an int flag and password a raw pointer; both come straight from the
        /// managed object.
        /// </summary>
        private HRESULT CryptoGetTextPassword2(IntPtr cryptoGetTextPassword2, out int passwordIsDefined, out IntPtr password)
        {
            return Cb.CryptoGetTextPassword2(out passwordIsDefined, out password);
        }
    }

    #endregion

    #region ICryptoSetPassword

    /// <summary>
    /// Wraps an ICryptoSetPassword object behind one native slot.
    /// </summary>
    public class ICryptoSetPassword_Callback : IUnknown_Callback
    {
        private ICryptoSetPassword_CryptoSetPassword _cryptoSetPasswordCallback;
        
        private ICryptoSetPassword Cb => (ICryptoSetPassword) Callback;

        public ICryptoSetPassword_Callback(ICryptoSetPassword callback) : this(callback, 1)
        {
        }

        public ICryptoSetPassword_Callback(ICryptoSetPassword callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            int offset = 3 + _dtorOffset;
            _cryptoSetPasswordCallback = CryptoSetPassword;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_cryptoSetPasswordCallback));
        }

        /// <summary>
        /// The byte array and its size are forwarded together; size is passed as received rather
        /// than recomputed from the array.
        /// </summary>
        private HRESULT CryptoSetPassword(IntPtr cryptoSetPassword, Byte[] data, uint size)
        {
            return Cb.CryptoSetPassword(data, size);
        }
    }

    #endregion

    #region ICryptoProperties

    /// <summary>
    /// Wraps an ICryptoProperties object with two slots, SetKey at offset and SetInitVector at
    /// offset + 1.
    /// </summary>
    public class ICryptoProperties_Callback : IUnknown_Callback
    {
        private ICryptoProperties_SetKey _setKeyCallback;
        private ICryptoProperties_SetInitVector _setInitVectorCallback;

        private ICryptoProperties Cb => (ICryptoProperties) Callback;

        public ICryptoProperties_Callback(ICryptoProperties callback) : this(callback, 2)
        {
        }

        public ICryptoProperties_Callback(ICryptoProperties callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            int offset = 3 + _dtorOffset;
            _setKeyCallback = SetKey;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_setKeyCallback));
            _setInitVectorCallback = SetInitVector;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 1) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_setInitVectorCallback));
        }

        /// <summary>
        /// Key bytes and their count go straight to the managed object.
        /// </summary>
        private HRESULT SetKey(IntPtr cryptoProperties, Byte[] data, uint size)
        {
            return Cb.SetKey(data, size);
        }

        /// <summary>
        /// Same shape as SetKey, but for the initialization vector, one slot later in the table.
        /// </summary>
        private HRESULT SetInitVector(IntPtr cryptoProperties, Byte[] data, uint size)
        {
            return Cb.SetInitVector(data, size);
        }
    }

    #endregion

    #endregion

    #region FolderInOut.h

    #region IFolderArchiveExtractCallback

    /// <summary>
    /// Extraction callback built on IProgress_Callback; the native table holds the base's progress
    /// methods and then four extraction methods.
    /// </summary>
    public class IFolderArchiveExtractCallback_Callback : IProgress_Callback
    {
        private IFolderArchiveExtractCallback_AskOverwrite _askOverwriteCallback;
        private IFolderArchiveExtractCallback_PrepareOperation _prepareOperationCallback;
        private IFolderArchiveExtractCallback_MessageError _messageErrorCallback;
        private IFolderArchiveExtractCallback_SetOperationResult _setOperationResultCallback;

        private IFolderArchiveExtractCallback Cb => (IFolderArchiveExtractCallback) Callback;

        /// <summary>
        /// Six slots in native order: two inherited progress methods, then overwrite prompt,
        /// operation start, error message, operation result.
        /// </summary>
        public IFolderArchiveExtractCallback_Callback(IFolderArchiveExtractCallback callback) : this(callback, 6)
        {
        }

        /// <summary>
        /// methodNumbers is forwarded to the base unchanged; the fixed slot writes below assume it
        /// covers all six entries.
        /// </summary>
        public IFolderArchiveExtractCallback_Callback(IFolderArchiveExtractCallback callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            int offset = 3 + _dtorOffset;
            _askOverwriteCallback = AskOverwrite;
            // Slots offset and offset + 1 hold the two progress methods filled by the
            // IProgress_Callback base; these four follow them.
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 2) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_askOverwriteCallback));
            _prepareOperationCallback = PrepareOperation;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 3) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_prepareOperationCallback));
            _messageErrorCallback = MessageError;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 4) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_messageErrorCallback));
            _setOperationResultCallback = SetOperationResult;
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 5) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_setOperationResultCallback));
        }

        /// <summary>
        /// Names arrive as strings declared LPWStr; times and sizes stay as pointers. The answer
        /// chosen by the managed object is returned through the out int.
        /// </summary>
        private HRESULT AskOverwrite(IntPtr folderArchiveExtractCallback, [MarshalAs(UnmanagedType.LPWStr)] string existName, IntPtr existTime,
            IntPtr existSize, [MarshalAs(UnmanagedType.LPWStr)] string newName, IntPtr newTime, IntPtr newSize, out int answer)
        {
            return Cb.AskOverwrite(existName, existTime, existSize, newName, newTime, newSize, out answer);
        }

        /// <summary>
        /// isFolder and askExtractMode are passed as plain ints, and position as a pointer, with no
        /// conversion.
        /// </summary>
        private HRESULT PrepareOperation(IntPtr folderArchiveExtractCallback, [MarshalAs(UnmanagedType.LPWStr)] string name, int isFolder, int askExtractMode, IntPtr position)
        {
            return Cb.PrepareOperation(name, isFolder, askExtractMode, position);
        }

        /// <summary>
        /// The error text is forwarded as a string; the HRESULT decides what native code does next.
        /// </summary>
        private HRESULT MessageError(IntPtr folderArchiveExtractCallback, [MarshalAs(UnmanagedType.LPWStr)] string message)
        {
            return Cb.MessageError(message);
        }

        /// <summary>
        /// Both integers go through in the order native code sent them: operation result first,
        /// then the encrypted flag.
        /// </summary>
        private HRESULT SetOperationResult(IntPtr folderArchiveExtractCallback, int opRes, int encrypted)
        {
            return Cb.SetOperationResult(opRes, encrypted);
        }
    }
    
    #endregion

    #region IFolderArchiveExtractCallback2

    /// <summary>
    /// Derives directly from IUnknown_Callback, not the progress base, so its one method sits at
    /// the first slot after the IUnknown entries.
    /// </summary>
    public class IFolderArchiveExtractCallback2_Callback : IUnknown_Callback
    {
        private IFolderArchiveExtractCallback2_ReportExtractResult _reportExtractResultCallback;

        private IFolderArchiveExtractCallback2 Cb => (IFolderArchiveExtractCallback2) Callback;

        public IFolderArchiveExtractCallback2_Callback(IFolderArchiveExtractCallback2 callback) : this(callback, 1)
        {
        }

        public IFolderArchiveExtractCallback2_Callback(IFolderArchiveExtractCallback2 callback, uint methodNumbers) : base(callback, methodNumbers)
        {
            int offset = 3 + _dtorOffset;
            _reportExtractResultCallback = ReportExtractResult; 
            Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, offset * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_reportExtractResultCallback));
        }

        /// <summary>
        /// Native argument order is kept: result code, encrypted flag, then the item name.
        /// </summary>
        private HRESULT ReportExtractResult(IntPtr folderExtractToStreamCallback, int opRes, int encrypted, [MarshalAs(UnmanagedType.LPWStr)] string name)
        {
            return Cb.ReportExtractResult(opRes, encrypted, name);
        }
    }
    
    #endregion

    #endregion
    #endregion
}
