/*
 * Declares the Direct2D property-bag interface, which reads and writes an object's properties by
 * index or by name through raw unmanaged buffers sized in bytes.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
namespace CYMENEX.Utils.DirectXPaint
{
    [CLSCompliant(false), ComImport, Guid("483473d7-cd46-4f9d-9d3a-3112aa80159d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1Properties
    {
        uint GetPropertyCount();
        /// <summary>
        /// The name buffer receives a null-terminated wide string. Size it with
        /// GetPropertyNameLength plus one for the terminator, so a 5-character name needs a
        /// nameCount of 6.
        /// </summary>
        void GetPropertyName(uint index, [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder name, uint nameCount);
        uint GetPropertyNameLength(uint index);
        D2D1_PROPERTY_TYPE GetType(uint index);
        uint GetPropertyIndex(string name);
        void SetValueByName(string name, D2D1_PROPERTY_TYPE type, IntPtr data, uint dataSize);
        void SetValue(uint index, D2D1_PROPERTY_TYPE type, IntPtr data, uint dataSize);
        void GetValueByName(string name, D2D1_PROPERTY_TYPE type, out string data, uint dataSize);
        /// <summary>
        /// data must point to at least dataSize bytes, and GetValueSize gives the size needed for
        /// that index.
        /// </summary>
        void GetValue(uint index, D2D1_PROPERTY_TYPE type, IntPtr data, uint dataSize);
        uint GetValueSize(uint index);
        void GetSubProperties(uint index, out ID2D1Properties subProperties);
    }
}
