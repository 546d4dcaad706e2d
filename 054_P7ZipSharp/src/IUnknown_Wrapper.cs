/*
 * Every wrapper here derives from this base. Given a pointer to a native object, it reads the
 * object's first word as its vtable pointer and binds QueryInterface, AddRef and Release from
 * slots 0, 1 and 2. Derived constructors then call GetInterfaceMethod with indices counted from
 * zero after those three slots, shifted by DestructorsOffset, which a layout cache works out per
 * instance from the expected method count. This constructor must therefore finish first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace P7ZipSharp;
public class IUnknown_Wrapper : IUnknown, IInterfaceCallbackOwner
{
    private readonly InterfaceCallbackOwner _callbackOwner = new();

    private readonly IUnknown_QueryInterface _queryInterface;

    private readonly IUnknown_AddRef _addRef;

    private readonly IUnknown_Release _release;

    public void AddInterfaceCallback(IUnknown_Callback unknownCallback)
    {
        _callbackOwner.AddInterfaceCallback(unknownCallback);
    }

    protected IntPtr ThisPtr { get; private set; }

    protected IntPtr VtblPtr { get; private set; }
    
    /// <summary>
    /// Holds the extra vtable slots that sit between the IUnknown entries and the first interface
    /// method. It is set once in the constructor and read by every GetInterfaceMethod call.
    /// </summary>
    protected readonly int DestructorsOffset;

    private static bool IsValidFunctionPointer(nint ptr)
    {
        // Pointers below 0x10000, zero included, are treated as not being function addresses.
        if (ptr.ToInt64() < 0x10000)
        {
            return false;
        }
        return true;
    }

    public IUnknown_Wrapper(IntPtr thisPtr, int expectedInterfaceMethodCount)
    {
        ThisPtr = thisPtr;
        VtblPtr = Marshal.ReadIntPtr(thisPtr);
        DestructorsOffset = VTableLayoutCache.GetOffsetForInstance(thisPtr, expectedInterfaceMethodCount);

        IntPtr queryInterfacePtr = Marshal.ReadIntPtr(VtblPtr, IntPtr.Size * 0);
        
        _queryInterface = Marshal.GetDelegateForFunctionPointer<IUnknown_QueryInterface>(queryInterfacePtr);
        
        IntPtr addRefPtr = Marshal.ReadIntPtr(VtblPtr, IntPtr.Size);

        _addRef = Marshal.GetDelegateForFunctionPointer<IUnknown_AddRef>(addRefPtr);

        IntPtr releasePtr = Marshal.ReadIntPtr(VtblPtr, IntPtr.Size * 2);

        _release = Marshal.GetDelegateForFunctionPointer<IUnknown_Release>(releasePtr);
    }

    protected T GetInterfaceMethod<T>(int methodIndex) where T : Delegate
    {
        // For example, with DestructorsOffset 2 and methodIndex 1 this reads slot 6, which is byte
        // offset 48 in a 64-bit process.
        int slotIndex = 3 + DestructorsOffset + methodIndex;
        
        IntPtr functionPointer;
        try
        {
            functionPointer = Marshal.ReadIntPtr(VtblPtr, slotIndex * IntPtr.Size);
        }
        catch (ArgumentOutOfRangeException)
        {
            // On any failure to read or convert the slot, this returns null. The derived wrapper's
            // delegate field then stays null instead of its constructor throwing.
            return default;
        }
        catch (AccessViolationException)
        {
            return default;
        }

        if (!IsValidFunctionPointer(functionPointer))
        {
            return default;
        }

        try
        {
            return Marshal.GetDelegateForFunctionPointer<T>(functionPointer);
        }
        catch
        {
            return default;
        }
    }

    public HRESULT QueryInterface(ref Guid iid, out IntPtr outObject)
    {
        return _queryInterface(ThisPtr, ref iid, out outObject);
    }

    public uint AddRef()
    {
        return _addRef(ThisPtr);
    }

    public uint Release()
    {
        return _release(ThisPtr);
    }
}
