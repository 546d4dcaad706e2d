/*
 * Opens the shell's per-folder view-state property bag that a file dialog uses for the current
 * folder. CreatePropertyBag builds a bag name from a folder-type GUID, picks storage flags from
 * the folder's full path, asks the shell for the bag and returns it as a typed IPropertyBag. The
 * GUID comes from the shell view's IFolderType when the sync setting allows it and the query
 * succeeds. Otherwise a fixed default GUID is used, so a name is always produced.
 */
using System;
using System.Security;
using CYMENEX.Dialogs.Core.Base.ComInterfaces;
using CYMENEX.Dialogs.Core.Base.ComInterfaces.Undocumented;
using CYMENEX.Dialogs.Core.Base.Constants;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.Base.Helpers;
using CYMENEX.Dialogs.Core.Internal;
using CYMENEX.Dialogs.Core.SystemLayer.Windows.Helpers;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
    internal static class PropertyBagHelper
    {
        /// <summary>
        /// Fallback GUID used in the bag name whenever the view cannot supply one.
        /// </summary>
        private const string defaultFolderPropertyBagGuid = "{5C4F28B5-F869-4E84-8E60-F11DB97C5CC7}";

        public static IPropertyBag CreatePropertyBag(WindowsNativeObjectWrapper currentFolder, IShellView shellView)
        {
            var folderPropertyBagGuidString = GetFolderPropertyBagGuid(currentFolder, shellView);

            IntPtr propertyBagPointer;
            // The bag name has the form ComDlg\{guid}, so the stored view state is keyed by the
            // GUID in braces format.
            NativeMethods.Shell.SHGetViewStatePropertyBag(
                currentFolder.AbsolutePidl,
                "ComDlg\\" + folderPropertyBagGuidString,
                GetBagFlagsByPath(currentFolder.SystemProvider.GetFullPath(FullPathType.Self)),
                ref Interfaces.IPropertyBagGuid,
                out propertyBagPointer);

            var propertyBag = MarshalHelper.GetTypedObjectForIUnknown<IPropertyBag>(propertyBagPointer);
            // The raw pointer is released only after the typed wrapper has been created from it,
            // and it must not be used after this line.
            MarshalHelper.Release(propertyBagPointer);

            return propertyBag;
        }

        [SecuritySafeCritical]
        private static string GetFolderPropertyBagGuid(WindowsNativeObjectWrapper currentFolder,
                                                       IShellView shellView)
        {
            string folderPropertyBagGuidString;

            // The check short-circuits, so with the setting off the view is never queried.
            if (!Settings.AllowTrySyncViewModeWithStandardDialogs
                || !TryGetPropertyBagGuidFromShellView(shellView, out folderPropertyBagGuidString))
            {
                folderPropertyBagGuidString = defaultFolderPropertyBagGuid;
            }

            return folderPropertyBagGuidString;
        }

        /// <summary>
        /// This attribute lets an access violation raised inside the native call reach the catch
        /// below, where it becomes a plain failure instead of ending the process.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        private static bool TryGetPropertyBagGuidFromShellView(IShellView shellView, out string guid)
        {
            guid = string.Empty;

            // The cast performs a COM interface query, so a view without IFolderType gives null
            // and the method returns false.
            var folderType = shellView as IFolderType;

            bool isGotten = false;
            if (folderType != null)
            {
                try
                {
                    Guid propertyBagGuid;

                    // Only an HRESULT of 0 counts as success. The GUID is still formatted on other
                    // results, but the false return makes the caller ignore it.
                    isGotten = folderType.GetFolderType(out propertyBagGuid) == 0;

                    // The "B" format wraps the GUID in braces, the same shape as the default
                    // constant.
                    guid = propertyBagGuid.ToString("B");
                }
                catch (AccessViolationException)
                {
                    isGotten = false;
                }
            }

            return isGotten;
        }

        private static SHGVSPB GetBagFlagsByPath(string path)
        {
            // FOLDER is always set, and a UNC path such as \\server\share\dir also gets ROAM.
            SHGVSPB additionalFlags = SHGVSPB.FOLDER;

            if (WindowsPathHelper.IsUncPath(path))
            {
                additionalFlags |= SHGVSPB.ROAM;
            }

            return additionalFlags;
        }
    }
}
