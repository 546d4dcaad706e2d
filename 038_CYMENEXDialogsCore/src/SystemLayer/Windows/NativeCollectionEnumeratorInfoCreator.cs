/*
 * Opens the shell folder behind a cloned item, asks it to enumerate children filtered by the
 * requested object kinds, and returns the resulting enumerator together with access, cancellation
 * and emptiness flags. The clone exists because enumeration runs on a background thread while the
 * caller disposes the original item. The returned enumerator owns both the clone and the native
 * enumerator and releases them when disposed. Initialize attaches a site so a cancellation token
 * can reach the native enumeration. Each fetched child id is joined to the parent's absolute pidl
 * and turned into a ShellItem by the item factory.
 */
using System;
using System.Threading;
using CYMENEX.Dialogs.Core.Base.ComInterfaces;
using CYMENEX.Dialogs.Core.Base.Constants;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.Base.Helpers;
using CYMENEX.Dialogs.Core.Collections;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Services;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
    internal static class NativeCollectionEnumeratorInfoCreator
    {
        public static NativeCollectionEnumeratorInfo Create(WindowsNativeObjectWrapper item, EnumeratedObjects enumeratedObjects, System.IServiceProvider serviceProvider)
        {
            // NOTE: enumeration is done in background thread. The item is disposed just after function call. We need separate item clone for background operation.
            var backgroundOperationItem = (WindowsNativeObjectWrapper)item.Clone();
            var shellFolder = NativeMethods.Shell.ShellItemObjectBindToHandler<IShellFolder>(backgroundOperationItem, BHID.SFObject, Interfaces.IShellFolderGuid);
            var hasAccess = true;
            var cancelled = false;
            var isEmpty = false;
            IEnumIDList? nativeEnumerator = null;
            if (shellFolder != null)
            {
                // An owner window is passed only when folders are requested and a presenter
                // provider is registered; otherwise the handle stays IntPtr.Zero.
                var windowPresenterProvider = (IWindowPresenterProvider?)serviceProvider.GetService(typeof(IWindowPresenterProvider));
                var hwndOwner = IntPtr.Zero;
                if (IsEnumerateFolders(enumeratedObjects) && windowPresenterProvider != null)
                {
                    hwndOwner = windowPresenterProvider.GetOwnerHwnd(true);
                }

                var result = shellFolder.EnumObjects(hwndOwner, ConvertFrom(enumeratedObjects), out nativeEnumerator);
                hasAccess = result == 1;
                cancelled = result != 0 && result != 1;

                // Emptiness comes from the item's NONENUMERATED attribute, not from the
                // enumeration result.
                isEmpty = (backgroundOperationItem.GetAttributes(SFGAO.NONENUMERATED) & SFGAO.NONENUMERATED) != 0;
                // The folder is only needed to create the enumerator, so it is released here while
                // the enumerator is kept.
                MarshalHelper.ReleaseComObject(shellFolder);
            }

            // If the folder could not be bound or returned no enumerator, an empty enumerator is
            // used so callers never receive null.
            ISupportCancellationEnumerator<ShellItem> enumerator = (nativeEnumerator == null ? new EmptyNativeCollectionEnumerator() : (ISupportCancellationEnumerator<ShellItem>)new NativeCollectionEnumerator(nativeEnumerator, backgroundOperationItem));

            return new NativeCollectionEnumeratorInfo(enumerator, hasAccess, cancelled, isEmpty);
        }

        private static SHCONTF ConvertFrom(EnumeratedObjects enumeratedObjects)
        {
            // Starts with no flags; for example, Folders|Hidden gives FOLDERS|INCLUDEHIDDEN, and
            // an input with none of the three flags gives 0.
            var value = (SHCONTF)0;
            if (IsEnumerateFolders(enumeratedObjects))
            {
                value |= SHCONTF.FOLDERS;
            }

            if ((enumeratedObjects & EnumeratedObjects.Items) != 0)
            {
                value |= SHCONTF.NONFOLDERS;
            }

            if ((enumeratedObjects & EnumeratedObjects.Hidden) != 0)
            {
                value |= SHCONTF.INCLUDEHIDDEN;
            }

            return value;
        }

        private static bool IsEnumerateFolders(EnumeratedObjects enumeratedObjects)
        {
            return (enumeratedObjects & EnumeratedObjects.Folders) != 0;
        }

        private class NativeCollectionEnumerator : ISupportCancellationEnumerator<ShellItem>
        {
            private readonly IEnumIDList nativeEnumerator;
            private readonly WindowsNativeObjectWrapper item;
            private bool disposedValue;

            public NativeCollectionEnumerator(IEnumIDList nativeEnumerator, WindowsNativeObjectWrapper item)
            {
                this.nativeEnumerator = nativeEnumerator;
                this.item = item;
            }

            public ShellItem Current { get; private set; }
            object System.Collections.IEnumerator.Current => Current;

            public void Initialize(CancellationToken cancellationToken)
            {
                var defaultSite = new EnumeratorDefaultSite();
                // The query-continue service wraps the token, so the native enumerator can ask
                // through its site whether to continue.
                defaultSite.AddService(Interfaces.IQueryContinueGuid, new DefaultQueryContinue(cancellationToken));
                NativeMethods.IUnknown_SetSite(nativeEnumerator, defaultSite);
            }

            public bool MoveNext()
            {
                var itemFullPidl = IntPtr.Zero;
                var pceltFetched = 0;
                // Fetches one child per call; any non-zero return ends the enumeration.
                if (nativeEnumerator.Next(1, out itemFullPidl, out pceltFetched) == 0)
                {
                    // The fetched id is relative to the parent, so it is combined with the
                    // parent's absolute pidl before the relative copy is freed.
                    var nativeItemFullPidl = NativeMethods.Shell.ILCombine(item.AbsolutePidl, itemFullPidl);
                    NativeMethods.CoTaskMemFree(itemFullPidl);
                    Current = CreateItem(nativeItemFullPidl);
                    return true;
                }
                else
                {
                    return false;
                }
            }

            private ShellItem CreateItem(IntPtr itemFullPidl)
            {
                return ItemFactoryService.Default.CreateItem(itemFullPidl);
            }

            public void Reset()
            {
                nativeEnumerator.Reset();
            }

            /// <summary>
            /// The disposedValue guard makes cleanup run once whether it is reached through Dispose
            /// or the finalizer.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (!disposedValue)
                {
                    MarshalHelper.ReleaseComObject(nativeEnumerator);
                    item.Dispose();

                    disposedValue = true;
                }
            }

            public void Dispose()
            {
                Dispose(disposing: true);
                GC.SuppressFinalize(this);
            }

            ~NativeCollectionEnumerator()
            {
                Dispose(disposing: false);
            }
        }
    }
}
