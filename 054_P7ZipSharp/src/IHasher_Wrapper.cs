/*
 * Drives a native hasher through four slots, with Init, Update, Final and GetDigestSize at indices
 * 0 to 3. Unlike the HRESULT-returning wrappers here, the first three return nothing, so native
 * failures are not reported back.
 */
using System;

namespace P7ZipSharp;

public class IHasher_Wrapper : IUnknown_Wrapper, IHasher
{
    
    private readonly IHasher_Init _init;
    
    private readonly IHasher_Update _update;
    
    private readonly IHasher_Final _final;
    
    private readonly IHasher_GetDigestSize _getDigestSize;
    
    public IHasher_Wrapper(IntPtr thisPtr) : base(thisPtr, 4)
    {
        _init = GetInterfaceMethod<IHasher_Init>(0);
        _update = GetInterfaceMethod<IHasher_Update>(1);
        _final = GetInterfaceMethod<IHasher_Final>(2);
        _getDigestSize = GetInterfaceMethod<IHasher_GetDigestSize>(3);
    }

    public void Init()
    {
        _init(ThisPtr);
    }

    public void Update(IntPtr data, uint size)
    {
        _update(ThisPtr, data, size);
    }

    /// <summary>
    /// Only the array is passed, with no length, so the digest buffer's size is not checked here
    /// against GetDigestSize.
    /// </summary>
    public void Final(byte[] digest)
    {
        _final(ThisPtr, digest);
    }

    public uint GetDigestSize()
    {
        return _getDigestSize(ThisPtr);
    }
}
