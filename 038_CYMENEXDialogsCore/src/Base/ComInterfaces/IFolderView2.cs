/*
 * Declares the COM vtable that the dialog code uses to query and drive the item list in a folder
 * window: view mode, item counts and indices, selection, grouping, sorting and per-item view
 * properties. The interface is imported as IUnknown-based, so the runtime calls each method by its
 * slot position, and the declaration order must match the native vtable exactly. Base-interface
 * methods are redeclared first. Every method returns its HRESULT as the int result, so callers
 * must check it, and success codes other than zero stay visible.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces;

/// <summary>
///   IFolderView2 interface.
/// </summary>
[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("1af3a467-214f-4298-908e-06b03e0b39f9")]
interface IFolderView2
{
    [PreserveSig]
    int GetCurrentViewMode(out CYMENEX.Dialogs.Core.Base.Enums.FOLDERVIEWMODE pViewMode);

    [PreserveSig]
    int SetCurrentViewMode(CYMENEX.Dialogs.Core.Base.Enums.FOLDERVIEWMODE ViewMode);

    /// <summary>
    /// The caller chooses the interface by riid and receives a raw interface pointer. The marshaler
    /// neither wraps nor releases it, so the caller must convert it and release it.
    /// </summary>
    [PreserveSig]
    int GetFolder(ref Guid riid, out IntPtr ppv);

    /// <summary>
    /// The child PIDL comes back as a raw pointer that the marshaler does not manage or free.
    /// </summary>
    [PreserveSig]
    int Item(int iItemIndex, out IntPtr relativeChildPidl);

    [PreserveSig]
    int ItemCount(CYMENEX.Dialogs.Core.Base.Enums.SVGIO uFlags, out int pcItems);

    [PreserveSig]
    int Items(CYMENEX.Dialogs.Core.Base.Enums.SVGIO uFlags, ref Guid riid, out IntPtr ppv);

    [PreserveSig]
    int GetSelectionMarkedItem(out int piItem);

    [PreserveSig]
    int GetFocusedItem(out int piItem);

    [PreserveSig]
    int GetItemPosition(IntPtr relativePidl, out CYMENEX.Dialogs.Core.Base.Structures.POINT ppt);

    [PreserveSig]
    int GetSpacing(out CYMENEX.Dialogs.Core.Base.Structures.POINT ppt);

    [PreserveSig]
    int GetDefaultSpacing(out CYMENEX.Dialogs.Core.Base.Structures.POINT ppt);

    /// <summary>
    /// The answer is the HRESULT itself: zero (S_OK) when auto-arrange is on and 1 (S_FALSE) when
    /// it is off. PreserveSig is what keeps the two apart.
    /// </summary>
    [PreserveSig]
    int GetAutoArrange();

    [PreserveSig]
    int SelectItem(int iItem, CYMENEX.Dialogs.Core.Base.Enums.SVSIF dwFlags);

    /// <summary>
    /// cidl tells the native side how many entries to read, so it must not exceed the length of
    /// apdl or apt. Each array is passed as a pointer to its first element.
    /// </summary>
    [PreserveSig]
    int SelectAndPositionItems(uint cidl, [MarshalAs(UnmanagedType.LPArray)] IntPtr[] apidl,
        [MarshalAs(UnmanagedType.LPArray)] CYMENEX.Dialogs.Core.Base.Structures.POINT[] apt, CYMENEX.Dialogs.Core.Base.Enums.SVSIF dwFlags);

    /// <summary>
    /// The bool is marshaled as a four-byte Win32 BOOL.
    /// </summary>
    [PreserveSig]
    int SetGroupBy(ref CYMENEX.Dialogs.Core.PropertiesSystem.PropertyKey key, bool fAscending);

    [PreserveSig]
    int GetGroupBy(out CYMENEX.Dialogs.Core.PropertiesSystem.PropertyKey pkey, out bool pfAscending);

    [PreserveSig]
    int SetViewProperty(IntPtr relativeChildPidl, ref CYMENEX.Dialogs.Core.PropertiesSystem.PropertyKey propkey, ref PROPVARIANT propvar);

    [PreserveSig]
    int GetViewProperty(IntPtr relativeChildPidl, ref CYMENEX.Dialogs.Core.PropertiesSystem.PropertyKey propkey, out PROPVARIANT ppropvar);

    [PreserveSig]
    int SetTileViewProperties(IntPtr relativeChildPidl, string pszPropList);

    [PreserveSig]
    int SetExtendedTileViewProperties(IntPtr relativeChildPidl, string pszPropList);

    [PreserveSig]
    int SetText(CYMENEX.Dialogs.Core.Base.Enums.FVTEXTTYPE iType, string pwszText);

    /// <summary>
    /// Only the bits set in dwMask are changed. For example, with dwMask set to one flag and
    /// dwFlags = 0, that flag is cleared and every other folder flag stays as it was.
    /// </summary>
    [PreserveSig]
    int SetCurrentFolderFlags(uint dwMask, CYMENEX.Dialogs.Core.Base.Enums.FOLDERFLAGS dwFlags);

    [PreserveSig]
    int GetCurrentFolderFlags(out CYMENEX.Dialogs.Core.Base.Enums.FOLDERFLAGS pdwFlags);

    [PreserveSig]
    int GetSortColumnCount(out int pcColumns);

    [PreserveSig]
    int SetSortColumns([MarshalAs(UnmanagedType.LPArray)] CYMENEX.Dialogs.Core.Base.Structures.SORTCOLUMN[] rgSortColumns, int cColumns);

    /// <summary>
    /// The caller allocates the array, usually sized from GetSortColumnCount, and passes its length
    /// as cColumns.
    /// </summary>
    [PreserveSig]
    int GetSortColumns([MarshalAs(UnmanagedType.LPArray)] CYMENEX.Dialogs.Core.Base.Structures.SORTCOLUMN[] rgSortColumns, int cColumns);

    [PreserveSig]
    int GetItem(int iItem, ref Guid riid, out IntPtr ppv);

    [PreserveSig]
    int GetVisibleItem(int iStart, bool fPrevious, out int piItem);

    [PreserveSig]
    int GetSelectedItem(int iStart, out int piItem);

    /// <summary>
    /// Check the returned HRESULT before using ppsia.
    /// </summary>
    [PreserveSig]
    int GetSelection(bool fNoneImpliesFolder, out IShellItemArray ppsia);

    [PreserveSig]
    int GetSelectionState(IntPtr relativeChildPidl, out CYMENEX.Dialogs.Core.Base.Enums.SVSIF pdwFlags);

    [PreserveSig]
    int InvokeVerbOnSelection(string pszVerb);

    [PreserveSig]
    int SetViewModeAndIconSize(CYMENEX.Dialogs.Core.Base.Enums.FOLDERVIEWMODE uViewMode, int iImageSize);

    [PreserveSig]
    int GetViewModeAndIconSize(out CYMENEX.Dialogs.Core.Base.Enums.FOLDERVIEWMODE puViewMode, out int piImageSize);

    [PreserveSig]
    int SetGroupSubsetCount(uint cVisibleRows);

    [PreserveSig]
    int GetGroupSubsetCount(out uint pcVisibleRows);

    [PreserveSig]
    int SetRedraw(bool fRedrawOn);

    /// <summary>
    /// As with GetAutoArrange, the answer is carried in the success code, so S_OK and S_FALSE must
    /// be told apart.
    /// </summary>
    [PreserveSig]
    int IsMoveInSameFolder();

    [PreserveSig]
    int DoRename();
}
