using System;

namespace P7ZipSharp;

/// <summary>
/// COM-style IUnknown base. QueryInterface and AddRef both increment _refCount, which is not
/// thread-safe.
/// </summary>
public abstract class CUnknown : DisposableObject, IUnknown
{
    protected uint _refCount;

    public virtual HRESULT QueryInterface(ref Guid iid, out IntPtr outObject)
    {
        outObject = IntPtr.Zero;
        // Every subclass answers to IUnknown in addition to its own interfaces.
        if (iid.Equals(typeof(IUnknown).GUID))
            outObject = InterfaceCallbackMixin.ToIntPtr<IUnknown>(this);
        else
            return HRESULT.E_NOINTERFACE;

        _refCount++;
        return HRESULT.S_OK;
    }

    public uint AddRef() => ++_refCount;

    public uint Release()
    {
        if (--_refCount != 0)
            return _refCount;

        Dispose();
        return 0;
    }
}

public abstract class CUnknown<I> : CUnknown
    where I : IUnknown
{
    public override HRESULT QueryInterface(ref Guid iid, out IntPtr outObject)
    {
        outObject = IntPtr.Zero;
        if (iid.Equals(typeof(IUnknown).GUID))
            outObject = InterfaceCallbackMixin.ToIntPtr<IUnknown>(this);
        else if (iid.Equals(typeof(I).GUID))
            outObject = InterfaceCallbackMixin.ToIntPtr<CUnknown<I>, I>(this);
        else
            return HRESULT.E_NOINTERFACE;

        _refCount++;
        return HRESULT.S_OK;
    }
}

public abstract class CUnknown<I1, I2> : CUnknown
    where I1 : IUnknown
    where I2 : IUnknown
{
    public override HRESULT QueryInterface(ref Guid iid, out IntPtr outObject)
    {
        outObject = IntPtr.Zero;
        if (iid.Equals(typeof(IUnknown).GUID))
            outObject = InterfaceCallbackMixin.ToIntPtr<IUnknown>(this);
        else if (iid.Equals(typeof(I1).GUID))
            outObject = InterfaceCallbackMixin.ToIntPtr<CUnknown<I1, I2>, I1>(this);
        else if (iid.Equals(typeof(I2).GUID))
            outObject = InterfaceCallbackMixin.ToIntPtr<CUnknown<I1, I2>, I2>(this);
        else
            return HRESULT.E_NOINTERFACE;

        _refCount++;
        return HRESULT.S_OK;
    }
}

public abstract class CUnknown<I1, I2, I3> : CUnknown
    where I1 : IUnknown
    where I2 : IUnknown
    where I3 : IUnknown
{
    public override HRESULT QueryInterface(ref Guid iid, out IntPtr outObject)
    {
        outObject = IntPtr.Zero;
        if (iid.Equals(typeof(IUnknown).GUID))
            outObject = InterfaceCallbackMixin.ToIntPtr<IUnknown>(this);
        else if (iid.Equals(typeof(I1).GUID))
            outObject = InterfaceCallbackMixin.ToIntPtr<CUnknown<I1, I2, I3>, I1>(this);
        else if (iid.Equals(typeof(I2).GUID))
            outObject = InterfaceCallbackMixin.ToIntPtr<CUnknown<I1, I2, I3>, I2>(this);
        else if (iid.Equals(typeof(I3).GUID))
            outObject = InterfaceCallbackMixin.ToIntPtr<CUnknown<I1, I2, I3>, I3>(this);
        else
            return HRESULT.E_NOINTERFACE;

        _refCount++;
        return HRESULT.S_OK;
    }
}

public abstract class CUnknown<I1, I2, I3, I4> : CUnknown
    where I1 : IUnknown
    where I2 : IUnknown
    where I3 : IUnknown
    where I4 : IUnknown
{
    public override HRESULT QueryInterface(ref Guid iid, out IntPtr outObject)
    {
        outObject = IntPtr.Zero;
        if (iid.Equals(typeof(IUnknown).GUID))
            outObject = InterfaceCallbackMixin.ToIntPtr<IUnknown>(this);
        else if (iid.Equals(typeof(I1).GUID))
            outObject = InterfaceCallbackMixin.ToIntPtr<CUnknown<I1, I2, I3, I4>, I1>(this);
        else if (iid.Equals(typeof(I2).GUID))
            outObject = InterfaceCallbackMixin.ToIntPtr<CUnknown<I1, I2, I3, I4>, I2>(this);
        else if (iid.Equals(typeof(I3).GUID))
            outObject = InterfaceCallbackMixin.ToIntPtr<CUnknown<I1, I2, I3, I4>, I3>(this);
        else if (iid.Equals(typeof(I4).GUID))
            outObject = InterfaceCallbackMixin.ToIntPtr<CUnknown<I1, I2, I3, I4>, I4>(this);
        else
            return HRESULT.E_NOINTERFACE;

        _refCount++;
        return HRESULT.S_OK;
    }
}
