using System.Runtime.InteropServices;

namespace P7ZipSharp;

/// <summary>
/// Typed setters for U2M_PROPVARIANT. Each one writes vt together with the matching union member,
/// so readers can rely on vt to know which field is valid.
/// </summary>
public static class PropVariantMixin
{
    public static void Set(this ref U2M_PROPVARIANT prop, bool value)
    {
        prop.vt = VARTYPE.VT_BOOL;
        prop.wReserved1 = 0;
        // Stores VARIANT_BOOL encoding, where true is -1.
        prop.boolVal = value ? (short)-1 : (short)0;
    }

    public static void Set(this ref U2M_PROPVARIANT prop, byte value)
    {
        prop.vt = VARTYPE.VT_UI1;
        prop.wReserved1 = 0;
        prop.bVal = value;
    }

    public static void Set(this ref U2M_PROPVARIANT prop, uint value)
    {
        prop.vt = VARTYPE.VT_UI4;
        prop.wReserved1 = 0;
        prop.ulVal = value;
    }

    public static void Set(this ref U2M_PROPVARIANT prop, ulong value)
    {
        prop.vt = VARTYPE.VT_UI8;
        prop.wReserved1 = 0;
        prop.uhVal.QuadPart = value;
    }

    public static void Set(this ref U2M_PROPVARIANT prop, long value)
    {
        prop.vt = VARTYPE.VT_I8;
        prop.wReserved1 = 0;
        prop.hVal.QuadPart = value;
    }

    public static void Set(this ref U2M_PROPVARIANT prop, in FILETIME value)
    {
        prop.vt = VARTYPE.VT_FILETIME;
        prop.wReserved1 = 0;
        prop.filetime = value;
    }

    public static void Set(this ref U2M_PROPVARIANT prop, in string value)
    {
        prop.vt = VARTYPE.VT_BSTR;
        prop.wReserved1 = 0;
        // The BSTR lives on the native heap and is owned by the variant. If allocation fails,
        // bstrVal is IntPtr.Zero while vt still says VT_BSTR.
        prop.bstrVal = MyWindows.SysAllocBSTR(value);
    }

    /// <summary>
    /// Resets a variant to VT_EMPTY. Fixed-size types also zero the reserved words and the 8-byte
    /// payload, so a later read of any union member sees zero.
    /// </summary>
    public static HRESULT Clear(this ref U2M_PROPVARIANT prop)
    {
        if (prop.vt == VARTYPE.VT_EMPTY)
            return HRESULT.S_OK;
        switch (prop.vt)
        {
            case VARTYPE.VT_UI1:
            case VARTYPE.VT_I1:
            case VARTYPE.VT_I2:
            case VARTYPE.VT_UI2:
            case VARTYPE.VT_BOOL:
            case VARTYPE.VT_I4:
            case VARTYPE.VT_UI4:
            case VARTYPE.VT_R4:
            case VARTYPE.VT_INT:
            case VARTYPE.VT_UINT:
            case VARTYPE.VT_ERROR:
            case VARTYPE.VT_FILETIME:
            case VARTYPE.VT_UI8:
            case VARTYPE.VT_R8:
            case VARTYPE.VT_CY:
            case VARTYPE.VT_DATE:
                prop.vt = VARTYPE.VT_EMPTY;
                prop.wReserved1 = 0;
                prop.wReserved2 = 0;
                prop.wReserved3 = 0;
                // Writing the 64-bit member clears every smaller union member that overlaps it.
                prop.uhVal.QuadPart = 0;
                return HRESULT.S_OK;
        }

        if (prop.vt == VARTYPE.VT_BSTR)
        {
            var bstr = prop.bstrVal;
        }

        prop.vt = VARTYPE.VT_EMPTY;
        return HRESULT.S_OK;
    }
}
