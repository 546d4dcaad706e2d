/*
 * Builds a COM object in unmanaged memory around a managed object. Pointer is two pointer-sized
 * cells: the first holds the vtable address and the second holds a GCHandle to this wrapper.
 * InitializeCore allocates TableSize slots and fills the three IUnknown entries, and subclasses
 * call the base and then AddMethod to fill later slots in order. QueryInterface hands back the
 * same Pointer for every accepted GUID after an AddRef, and Release frees the memory and the
 * handle when the count falls to zero.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.Utils.DirectXPaint
{
    public abstract class IUnknownComWrapper
    {
        /// <summary>
        ///  0x80004002 
        /// </summary>
        internal static readonly int E_NOINTERFACE = unchecked((int)0x80004002L);
        /// <summary>
        ///  0x00000000 
        /// </summary>
        internal static readonly int S_OK = unchecked((int)0x00000000L);
        /// <summary>
        ///  0x80070057
        /// </summary>
        internal static readonly int E_INVALIDARG = unchecked((int)0x80070057L);
        object cppInstance;
        System.Runtime.InteropServices.GCHandle gcHandle;
        /// <summary>
        /// The reference count starts at zero; the first AddRef, such as one made by a successful
        /// QueryInterface, makes it one.
        /// </summary>
        int count;

        public IUnknownComWrapper(object owner)
        {
            // Initialize runs the virtual InitializeCore from this constructor before derived
            // constructors run, so overrides must not rely on fields set in derived constructors.
            Initialize(owner);
        }
        public IntPtr Pointer { get; set; }
        public object CppInstance => cppInstance;
        [SecuritySafeCritical]
        public virtual void Initialize(object cppInstance)
        {
            this.cppInstance = cppInstance;
            Pointer = Marshal.AllocHGlobal(IntPtr.Size * 2);
            InitializeCore();
            // A Normal handle keeps the wrapper and its delegate list reachable while native code
            // holds the function pointers, which stay valid only while their delegates are alive.
            gcHandle = System.Runtime.InteropServices.GCHandle.Alloc(this, GCHandleType.Normal);
            Marshal.WriteIntPtr(Pointer, VtblPointer);
            Marshal.WriteIntPtr(IntPtr.Add(Pointer, IntPtr.Size), GCHandle.ToIntPtr(gcHandle));
        }

        protected virtual bool AllowCastInterface(Guid guid) => false;
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int QueryInterfaceDelegate(IntPtr thisObject, IntPtr guid, out IntPtr output);

        [SecuritySafeCritical]
        protected int QueryInterfaceImpl(IntPtr thisObject, IntPtr guid, out IntPtr output)
        {
            var clId = (Guid)Marshal.PtrToStructure(guid, typeof(Guid));
            if(AllowCastInterface(clId))
            {
                AddRefImpl(thisObject);
                output = Pointer;
                return S_OK;
            }
            output = IntPtr.Zero;
            return E_NOINTERFACE;
        }

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int AddRefDelegate(System.IntPtr thisObject);
        protected internal virtual int AddRefImpl(IntPtr thisObject) => ++count;

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int ReleaseDelegate(IntPtr thisObject);

        [SecuritySafeCritical]
        protected internal virtual int ReleaseImpl(IntPtr thisObject)
        {
            // Only the transition to zero frees anything; the frees below run once for that drop.
            if(--count == 0)
            {
                Methods.Clear();
                Marshal.FreeHGlobal(Pointer);
                Marshal.FreeHGlobal(VtblPointer);
                if(gcHandle.IsAllocated)
                    gcHandle.Free();
            }
            return count;
        }


        public IntPtr VtblPointer { get; set; }
        List<Delegate> Methods { get; set; }

        /// <summary>
        /// QueryInterface, AddRef and Release.
        /// </summary>
        protected virtual int TableSize => 3;

        [SecuritySafeCritical]
        protected virtual void InitializeCore()
        {
            VtblPointer = Marshal.AllocHGlobal(IntPtr.Size * TableSize);
            Methods = new List<Delegate>();
            AddMethod(new QueryInterfaceDelegate(QueryInterfaceImpl));
            AddMethod(new AddRefDelegate(AddRefImpl));
            AddMethod(new ReleaseDelegate(ReleaseImpl));
        }
        [SecuritySafeCritical]
        protected void AddMethod(Delegate method)
        {
            int index = Methods.Count;
            Methods.Add(method);
            // The slot index is the number of methods already added; for example, the fourth
            // AddMethod writes at offset 3 * IntPtr.Size, which is 24 bytes on 64-bit. No bound is
            // checked, so AddMethod calls must not exceed TableSize.
            Marshal.WriteIntPtr(VtblPointer + IntPtr.Size * index, Marshal.GetFunctionPointerForDelegate(method));
        }
    }
}
