/*
 * Describes one property-system property. It covers the key, canonical and display names, value
 * type, display and column hints, and the grouping, sorting, aggregation and condition types. It
 * also provides helpers that coerce, format and compare PROPVARIANT values, which are passed by
 * reference so the native side works on the caller's structure. Slots are bound by declaration
 * order, so the methods must stay in this sequence. Every method returns its HRESULT, so read out
 * values only after checking it.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces;

/// <summary>
///   IPropertyDescription interface.
/// </summary>
[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("6f79d558-3e96-4549-a1d1-7d75d2288814")]
interface IPropertyDescription
{
    [PreserveSig]
    int GetPropertyKey(out CYMENEX.Dialogs.Core.PropertiesSystem.PropertyKey pkey);

    [PreserveSig]
    int GetCanonicalName([MarshalAs(UnmanagedType.LPWStr)] out string ppszName);

    /// <summary>
    /// pvartype is a VARTYPE code, for example 31 for VT_LPWSTR.
    /// </summary>
    [PreserveSig]
    int GetPropertyType(out ushort pvartype);

    [PreserveSig]
    int GetDisplayName([MarshalAs(UnmanagedType.LPWStr)] out string ppszName);

    [PreserveSig]
    int GetEditInvitation([MarshalAs(UnmanagedType.LPWStr)] out string ppszInvite);

    /// <summary>
    /// Only the flags set in mask are reported in ppdtFlags.
    /// </summary>
    [PreserveSig]
    int GetTypeFlags(CYMENEX.Dialogs.Core.Base.Enums.PROPDESC_TYPE_FLAGS mask, out CYMENEX.Dialogs.Core.Base.Enums.PROPDESC_TYPE_FLAGS ppdtFlags);

    [PreserveSig]
    int GetViewFlags(out CYMENEX.Dialogs.Core.Base.Enums.PROPDESC_VIEW_FLAGS ppdvFlags);

    [PreserveSig]
    int GetDefaultColumnWidth(out uint pcxChars);

    [PreserveSig]
    int GetDisplayType(out CYMENEX.Dialogs.Core.Base.Enums.PROPDESC_DISPLAYTYPE pdisplaytype);

    [PreserveSig]
    int GetColumnState(out CYMENEX.Dialogs.Core.Base.Enums.SHCOLSTATEF pcsFlags);

    [PreserveSig]
    int GetGroupingRange(out CYMENEX.Dialogs.Core.Base.Enums.PROPDESC_GROUPING_RANGE pgr);

    [PreserveSig]
    int GetRelativeDescriptionType(out CYMENEX.Dialogs.Core.Base.Enums.PROPDESC_RELATIVEDESCRIPTION_TYPE prdt);

    [PreserveSig]
    int GetRelativeDescription(ref PROPVARIANT propvar1, ref PROPVARIANT propvar2, [MarshalAs(UnmanagedType.LPWStr)] out string ppszDesc1, [MarshalAs(UnmanagedType.LPWStr)] out string ppszDesc2);

    [PreserveSig]
    int GetSortDescription(out CYMENEX.Dialogs.Core.Base.Enums.PROPDESC_SORTDESCRIPTION psd);

    [PreserveSig]
    int GetSortDescriptionLabel(bool fDescending, [MarshalAs(UnmanagedType.LPWStr)] out string ppszDescription);

    [PreserveSig]
    int GetAggregationType(out CYMENEX.Dialogs.Core.Base.Enums.PROPDESC_AGGREGATION_TYPE paggtype);

    [PreserveSig]
    int GetConditionType(out CYMENEX.Dialogs.Core.Base.Enums.PROPDESC_CONDITION_TYPE pcontype, out CYMENEX.Dialogs.Core.Base.Enums.CONDITION_OPERATION popDefault);

    [PreserveSig]
    int GetEnumTypeList(ref Guid riid, out IntPtr ppv);

    /// <summary>
    /// The value is converted in place, so the caller's PROPVARIANT is changed.
    /// </summary>
    [PreserveSig]
    int CoerceToCanonicalValue(ref PROPVARIANT ppropvar);

    [PreserveSig]
    int FormatForDisplay(ref PROPVARIANT propvar, CYMENEX.Dialogs.Core.Base.Enums.PROPDESC_FORMAT_FLAGS pdfFlags, [MarshalAs(UnmanagedType.LPWStr)] out string ppszDisplay);

    /// <summary>
    /// The answer is carried in the success code: S_OK when the value is canonical and S_FALSE when
    /// it is not.
    /// </summary>
    [PreserveSig]
    int IsValueCanonical(ref PROPVARIANT propvar);
}
