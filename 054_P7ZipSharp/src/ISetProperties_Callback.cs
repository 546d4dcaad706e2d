/*
 * Accepts property settings from native code and forwards them to a managed ISetProperties
 * implementation. Each incoming variant is converted from the U2M layout to the M2U layout before
 * the call.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
  public class ISetProperties_Callback : IUnknown_Callback
  {
    public ISetProperties_Callback(ISetProperties callback) : this(callback, 1) { }

    public ISetProperties_Callback(ISetProperties callback, uint methodNumbers) : base(callback, methodNumbers) {
      int offset = 3 + _dtorOffset; // [0] QueryInterface, [1] AddRef, [2] Release, [3 + _dtorOffset] scalar deleting destructor ...
      // [offset..] methods declared in the ISetProperties interface

      _setPropertiesCallback = SetProperties;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 0) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_setPropertiesCallback));
    }

    private ISetProperties Cb => (ISetProperties)Callback;

    private ISetProperties_SetProperties_U2M _setPropertiesCallback;

    /// <summary>
    /// names is marshalled as an array of UTF-16 strings. values arrives in the U2M variant layout.
    /// </summary>
    private HRESULT SetProperties(IntPtr setProperties, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] names, U2M_PROPVARIANT[] values, uint numProps) {
      // The array is sized by numProps, while the loop copies values.Length entries. Any entries
      // past values.Length keep their default value.
      M2U_PROPVARIANT[] m2u_values = new M2U_PROPVARIANT[numProps];
      for(int i = 0; i < values.Length; ++i) {
        U2M_PROPVARIANT value = values[i];
        // Only the type tag and the 64-bit QuadPart are copied, so the whole union payload carries
        // over whatever the variant type is.
        M2U_PROPVARIANT m2u_value = new M2U_PROPVARIANT
        {
          vt = value.vt,
          unionMember = value.uhVal.QuadPart
        };
        m2u_values[i] = m2u_value;
      }
      return Cb.SetProperties(names, m2u_values, numProps);
    }
  }
}
