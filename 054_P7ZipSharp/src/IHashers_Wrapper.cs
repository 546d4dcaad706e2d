/*
 * Binds three methods of a native hasher list at slots 0 to 2. GetNumHashers returns a count
 * directly, GetHasherProp reads a property for an index and a propID, and CreateHasher returns a
 * native hasher pointer for an index.
 */
using System;

namespace P7ZipSharp;

public class IHashers_Wrapper : IUnknown_Wrapper, IHashers
{
    private readonly IHashers_GetNumHashers _getNumHashers;
    
    private readonly IHashers_GetHasherProp _getHasherProp;
    
    private readonly IHashers_CreateHasher _createHasher;
    
    public IHashers_Wrapper(IntPtr thisPtr) : base(thisPtr, 3)
    {
        _getNumHashers = GetInterfaceMethod<IHashers_GetNumHashers>(0);
        _getHasherProp = GetInterfaceMethod<IHashers_GetHasherProp>(1);
        _createHasher = GetInterfaceMethod<IHashers_CreateHasher>(2);
    }

    public uint GetNumHashers()
    {
        return _getNumHashers(ThisPtr);
    }

    /// <summary>
    /// prop is passed by ref, so the caller's variant goes in initialized and native code may
    /// overwrite it.
    /// </summary>
    public HRESULT GetHasherProp(uint index, uint propID, ref U2M_PROPVARIANT prop)
    {
        return _getHasherProp(ThisPtr, index, propID, ref prop);
    }

    public HRESULT CreateHasher(uint index, out IntPtr hasher)
    {
        return _createHasher(ThisPtr, index, out hasher);
    }
}
