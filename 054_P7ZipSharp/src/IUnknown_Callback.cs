using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace P7ZipSharp
{
  /// <summary>The base class for all the callbacks that can be used as interface implementations of for instance IInStream and IOutStream. It comes with IUnknown pre-implemented.</summary>
  public class IUnknown_Callback : DisposableObject
  {
    /// <summary>IUnknown_Callback</summary>
    public IUnknown_Callback() : this(null) { }
    /// <summary>IUnknown_Callback</summary>
    public IUnknown_Callback(IUnknown callback) : this(callback, 0) { }
    /// <summary>IUnknown_Callback</summary>
    /// <param name="callback">the COMified callback object to be used in the interface implementation</param>
    /// <param name="methodNumbers">the number of methods declared in the constructing interface, <b>not</b> counting the base IUnknown interface methods</param>
    public IUnknown_Callback(IUnknown callback, uint methodNumbers) {
      Callback = callback;
      // _dtorOffset must be set before any slot index is computed, because derived constructors
      // read it to place their methods after this constructor returns.
      _dtorOffset = VTableLayoutCache.GetConsistentOffsetOrThrow();

      // Example: with _dtorOffset 1 and methodNumbers 4 this is 9 pointers, or 72 bytes on 64-bit.
      // That is one word for the object's vtable pointer, three for IUnknown, one destructor slot
      // and four interface methods.
      int vtblDataItems = 4 // IUnknown(3) + scalar deleting destructor(1)
                        + _dtorOffset
                        + (int)methodNumbers;

      int vtblDataSize = IntPtr.Size * vtblDataItems;

      _nativePointer = Marshal.AllocHGlobal(vtblDataSize);

      // The block starts with a one-word object whose only field points at the table directly
      // behind it. Native code dereferences _nativePointer to find the vtable.
      _vtblPtr = IntPtr.Add(_nativePointer, IntPtr.Size); // initial pointer indirection on C++ side
      Marshal.WriteIntPtr(_nativePointer, _vtblPtr);
      _queryInterfaceCallback = QueryInterface;
      _addRefCallback = AddRef;
      _releaseCallback = Release;
      Marshal.WriteIntPtr(_vtblPtr, 0 * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(_queryInterfaceCallback));
      Marshal.WriteIntPtr(_vtblPtr, 1 * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(_addRefCallback));
      Marshal.WriteIntPtr(_vtblPtr, 2 * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(_releaseCallback));

      // compiling on GCC necessitates the presence of a virtual destructor. Leaving as gap here even if IUnknown is not to be able to properly cast to the target interface type..
      _dtorCallback = s_dummyDtor;
      // Every destructor slot gets the same no-op stub, so a native call through a destructor slot
      // does nothing and freeing is left to CleanUpNativeResources.
      for(int i = 0; i < _dtorOffset; ++i) {
        Marshal.WriteIntPtr(_vtblPtr, 3 * IntPtr.Size + i * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(_dtorCallback));
      }
    }

    /// <summary>
    /// Yields the address that native code treats as the object. After native cleanup this is
    /// IntPtr.Zero.
    /// </summary>
    public static implicit operator IntPtr(IUnknown_Callback i) => i._nativePointer;

    ~IUnknown_Callback() {
      Dispose(false);
    }

    protected int _dtorOffset;

    /// <summary>For internal use only! The address of the vtable pointer member of this object's structure</summary>
    protected IntPtr VtblPtr => _vtblPtr;

    /// <summary>the address of both the vtable pointer itself and the vtable space are recorded here won't need to be recalculated continuously</summary>
    private IntPtr _nativePointer;
    /// <summary>For internal use! a COM object starts with a pointer to the virtual function table, aka. "vtable"</summary>
    private IntPtr _vtblPtr;

    /// <summary>the COM object on the receiving end of any method call from this callback object</summary>
    protected internal IUnknown Callback;

    /// <summary>Held to keep GC from releasing delegates to which function pointers are written in native code</summary>
    private IUnknown_QueryInterface _queryInterfaceCallback;
    /// <summary>Held to keep GC from releasing delegates to which function pointers are written in native code</summary>
    private IUnknown_AddRef _addRefCallback;
    /// <summary>Held to keep GC from releasing delegates to which function pointers are written in native code</summary>
    private IUnknown_Release _releaseCallback;
    /// <summary>Held to keep GC from releasing delegates to which function pointers are written in native code</summary>
    private DtorStub _dtorCallback;

    /// <summary>
    /// Once the delegates are dropped the GC may collect them, and the function pointers in the
    /// table stop being valid. Native code must not call this object after disposal.
    /// </summary>
    protected override void CleanUpManagedResources() {
      try {
        Console.WriteLine("CleanUpManagedResources {0}", GetType().Name);
        _queryInterfaceCallback = null;
        _addRefCallback = null;
        _releaseCallback = null;
        _dtorCallback = null;
        Callback = null;
      } finally {
        base.CleanUpManagedResources();
      }
    }

    protected override void CleanUpNativeResources() {
      try {
        Console.WriteLine("CleanUpNativeResources {0}", GetType().Name);
        // The exchange ensures the block is freed at most once, even if cleanup runs twice or on
        // two threads.
        IntPtr nativePointer = Interlocked.Exchange(ref _nativePointer, IntPtr.Zero);
        if(nativePointer != IntPtr.Zero)
          Marshal.FreeHGlobal(nativePointer);
        _vtblPtr = IntPtr.Zero;
      } finally {
        base.CleanUpNativeResources();
      }
    }

    /// <summary>
    /// Reference counting is delegated to Callback. This table keeps no count of its own and is not
    /// freed when the count reaches zero.
    /// </summary>
    private HRESULT QueryInterface(IntPtr unknown, ref Guid iid, out IntPtr outObject) {
      return Callback.QueryInterface(ref iid, out outObject);
    }

    private uint AddRef(IntPtr unknown) {
      return Callback.AddRef();
    }

    private uint Release(IntPtr unknown) {
      return Callback.Release();
    }

    /// <summary>
    /// Being static, this stub stays alive for the whole process, so the pointer written into the
    /// destructor slots does not depend on _dtorCallback.
    /// </summary>
    private static readonly DtorStub s_dummyDtor = _ => { };
  }
}
