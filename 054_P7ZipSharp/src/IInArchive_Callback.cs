using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
  /// <summary>
  /// Native-facing table for a managed IInArchive, with ten slots from Open through
  /// GetArchivePropertyInfo in the order written below.
  /// </summary>
  public class IInArchive_Callback : IUnknown_Callback
  {
    /// <summary>
    /// The count 10 must equal the number of slots the constructor writes, or the writes run past
    /// the native allocation.
    /// </summary>
    public IInArchive_Callback(IInArchive callback) : this(callback, 10) { }

    /// <summary>
    /// A larger methodNumbers reserves extra trailing slots, which this constructor leaves
    /// unwritten.
    /// </summary>
    public IInArchive_Callback(IInArchive callback, uint methodNumbers) : base(callback, methodNumbers) {
      int offset = 3 + _dtorOffset; // [0] QueryInterface, [1] AddRef, [2] Release, [3 + _dtorOffset] scalar deleting destructor ...
      // [offset..] methods declared in the IInArchive interface

      _openCallback = Open;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 0) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_openCallback));
      _closeCallback = Close;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 1) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_closeCallback));
      _getNumberOfItemsCallback = GetNumberOfItems;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 2) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_getNumberOfItemsCallback));
      _getPropertyCallback = GetProperty;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 3) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_getPropertyCallback));
      _extractCallback = Extract;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 4) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_extractCallback));
      _getArchivePropertyCallback = GetArchiveProperty;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 5) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_getArchivePropertyCallback));
      _getNumberOfPropertiesCallback = GetNumberOfProperties;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 6) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_getNumberOfPropertiesCallback));
      _getPropertyInfoCallback = GetPropertyInfo;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 7) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_getPropertyInfoCallback));
      _getNumberOfArchivePropertiesCallback = GetNumberOfArchiveProperties;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 8) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_getNumberOfArchivePropertiesCallback));
      _getArchivePropertyInfoCallback = GetArchivePropertyInfo;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 9) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_getArchivePropertyInfoCallback));
    }

    private IInArchive Cb => (IInArchive)Callback;

    private IInArchive_Open _openCallback;
    private IInArchive_Close _closeCallback;
    private IInArchive_GetNumberOfItems _getNumberOfItemsCallback;
    private IInArchive_GetProperty_M2U _getPropertyCallback;
    private IInArchive_Extract _extractCallback;
    private IInArchive_GetArchiveProperty_M2U _getArchivePropertyCallback;
    private IInArchive_GetNumberOfProperties _getNumberOfPropertiesCallback;
    private IInArchive_GetPropertyInfo _getPropertyInfoCallback;
    private IInArchive_GetNumberOfArchiveProperties _getNumberOfArchivePropertiesCallback;
    private IInArchive_GetArchivePropertyInfo _getArchivePropertyInfoCallback;

    /// <summary>
    /// The first argument is the native this pointer and is dropped. Every method in this class
    /// does the same.
    /// </summary>
    private HRESULT Open(IntPtr inArchive, IntPtr stream, IntPtr maxCheckStartPosition, IntPtr openCallback) {
      return Cb.Open(stream, maxCheckStartPosition, openCallback);
    }

    private HRESULT Close(IntPtr inArchive) {
      return Cb.Close();
    }

    private HRESULT GetNumberOfItems(IntPtr inArchive, out uint numItems) {
      return Cb.GetNumberOfItems(out numItems);
    }

    /// <param name="prop">
    /// <para>PROPVARIANT is a structure that in C++ makes use of unions for its data. Due to the way the structure is laid out, a simple wrapper would not be enough and the structure is therefore split in two - one variant representing the structure that works best together with C++ code, the other more suitable for interoperation with C#</para>
    /// <para>M2U_PROPVARIANT consists of a type enum and an QuadPart variable with no special meaning to allow the definition of an appropriate C# class. By wrapping it with a struct with the QuadPart value field it becomes possible to write to the bytes in the pointer without corrupting the type field.</para>
    /// <para>When the value is to be used, it is read as a QuadPart, and can be used for any type since all values are present in the struct</para>
    /// </param>
    private HRESULT GetProperty(IntPtr inArchive, uint index, uint propID, out M2U_PROPVARIANT prop) {
      // The implementation fills a U2M variant. Its vt and 8-byte QuadPart are copied unchanged
      // into the returned variant, so whichever union member was set survives the copy.
      HRESULT res = Cb.GetProperty(index, propID, out U2M_PROPVARIANT u2m_prop);
      // prop is assigned even when res reports failure, and then carries whatever the
      // implementation left in u2m_prop.
      prop = new M2U_PROPVARIANT
      {
        vt = u2m_prop.vt,
        unionMember = u2m_prop.uhVal.QuadPart
      };
      return res;
    }

    /// <summary>
    /// extractCallback is passed on as a raw native interface pointer; wrapping it is up to the
    /// implementation.
    /// </summary>
    private HRESULT Extract(IntPtr inArchive, uint[] indices, uint numItems, int testMode, IntPtr extractCallback) {
      return Cb.Extract(indices, numItems, testMode, extractCallback);
    }

    /// <param name="prop">This is an out-parameter, so it is not necessary to allocate a buffer in the caller</param>
    private HRESULT GetArchiveProperty(IntPtr inArchive, uint propID, out M2U_PROPVARIANT prop) {
      // Same vt and QuadPart copy as in GetProperty, including when res reports failure.
      HRESULT res = Cb.GetArchiveProperty(propID, out U2M_PROPVARIANT u2m_prop);
      prop = new M2U_PROPVARIANT
      {
        vt = u2m_prop.vt,
        unionMember = u2m_prop.uhVal.QuadPart
      };
      return res;
    }

    private HRESULT GetNumberOfProperties(IntPtr inArchive, out uint numProps) {
      return Cb.GetNumberOfProperties(out numProps);
    }

    /// <summary>
    /// name comes back as a raw pointer, so allocating the string and deciding who frees it rests
    /// with the implementation.
    /// </summary>
    private HRESULT GetPropertyInfo(IntPtr inArchive, uint index, out IntPtr name, out uint propID, out VARTYPE varType) {
      return Cb.GetPropertyInfo(index, out name, out propID, out varType);
    }

    private HRESULT GetNumberOfArchiveProperties(IntPtr inArchive, out uint numProps) {
      return Cb.GetNumberOfArchiveProperties(out numProps);
    }

    private HRESULT GetArchivePropertyInfo(IntPtr inArchive, uint index, out IntPtr name, out uint propID, out VARTYPE varType) {
      return Cb.GetArchivePropertyInfo(index, out name, out propID, out varType);
    }
  }
}
