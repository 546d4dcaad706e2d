/*
 * Models a leaf item in the virtual file system. It reports no shell attributes, is never an empty
 * directory, has no children to enumerate and takes no part in notification tracking. Its
 * constructors mirror VirtualFolder's, defaulting the type name to empty, the size and date to
 * null and the id to a fresh Guid.
 */
using System;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.Collections;
using CYMENEX.Dialogs.Core.Notifications;
using CYMENEX.Dialogs.Core.SystemLayer;

namespace CYMENEX.Dialogs.Core.FileSystems
{
    internal class VirtualItem : VirtualItemBase
    {
        VirtualItem()
            : this(string.Empty) { }

        public VirtualItem(string name)
            : this(name, string.Empty)
        {
        }

        public VirtualItem(string name, string typeName)
            : this(name, typeName, null)
        {
        }

        public VirtualItem(string name, string typeName, long? size)
            : this(name, typeName, size, null)
        {
        }

        public VirtualItem(string name, string typeName, long? size, DateTime? dateModified)
            : this(name, typeName, size, dateModified, Guid.NewGuid())
        {
        }

        protected internal VirtualItem(string name, string typeName, long? size, DateTime? dateModified, Guid id)
            : base(id)
        {
            InternalName = name;
            InternalTypeName = typeName;
            InternalSize = size;
            InternalDateModified = dateModified;
        }

        protected override VirtualItemBase CreateClone()
        {
            return new VirtualItem();
        }

        #region SystemLayer Internal Methods

        /// <summary>
        /// Returns NONE for every mask, so callers never see FOLDER or HASSUBFOLDER for a leaf.
        /// </summary>
        internal override SFGAO QueryAttribute(SFGAO mask)
        {
            return SFGAO.NONE;
        }

        /// <summary>
        /// A leaf is not a directory, so it is never reported as an empty one.
        /// </summary>
        internal override bool GetPathIsEmptyDirectory()
        {
            return false;
        }
        #endregion

        protected override VirtualItemBaseSystemProvider CreateSystemProvider()
        {
            return new VirtualItemSystemProvider(this);
        }

        #region Nested Classes

        private sealed class VirtualItemSystemProvider : VirtualItemBaseSystemProvider
        {
            public VirtualItemSystemProvider(VirtualItem owner)
                : base(owner)
            {
            }

            public override bool AllowCreateSubItem => false;

            #region System Provider Methods

            /// <summary>
            /// Every filter gives the same empty enumerator, flagged as an empty directory.
            /// </summary>
            public override NativeCollectionEnumeratorInfo CreateSubItemsEnumeratorInfo(EnumeratedObjects enumeratedObjects, IServiceProvider serviceProvider)
            {
                return new NativeCollectionEnumeratorInfo(GetEmptyEnumerator(), true, false, false);
            }

            private ISupportCancellationEnumerator<Items.ShellItem> GetEmptyEnumerator()
            {
                return default(EmptyNativeCollectionEnumerator);
            }

            /// <summary>
            /// Returns false for every SpecialItem, so enumeration in VirtualFolder treats this
            /// item as a non-folder.
            /// </summary>
            public override bool IsItem(SpecialItem testedItem)
            {
                return false;
            }


            /// <summary>
            /// Returns null tracking info; a registered parent folder still stores that null under
            /// this item and passes it back on unregister, which does nothing here.
            /// </summary>
            public override ITrackedItemInfo RegisterItemInNotificationSystem(SystemEventsType events, ISystemUpdater systemUpdater)
            {
                return null;
            }

            public override void UnregisterItemFromNotificationSystem(ITrackedItemInfo key, ISystemUpdater systemUpdater)
            {
            }
            #endregion
        }
        #endregion
    }
}
