/*
 * Hands a codecs-info object, given as a raw pointer, to the native method at interface slot 0 and
 * returns its HRESULT. No reference counting is done here on that pointer.
 */
using System;

namespace P7ZipSharp;

public class ISetCompressCodecsInfo_Wrapper
    : IUnknown_Wrapper, ISetCompressCodecsInfo
{
    private readonly ISetCompressCodecsInfo_SetCompressCodecsInfo _setCompressCodecsInfo;

    public ISetCompressCodecsInfo_Wrapper(IntPtr thisPtr) : base(thisPtr, 1)
    {
        _setCompressCodecsInfo = GetInterfaceMethod<ISetCompressCodecsInfo_SetCompressCodecsInfo>(0);
    }

    public HRESULT SetCompressCodecsInfo(IntPtr compressCodecsInfo)
    {
        return _setCompressCodecsInfo(ThisPtr, compressCodecsInfo);
    }
}
