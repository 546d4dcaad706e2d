/*
 * Kinds of change a tracked item can be notified about, as bit flags with preset groups.
 */
using System;

namespace CYMENEX.Dialogs.Core.Notifications
{
    [Flags]
    public enum SystemEventsType
    {
        RenameItem = 0x0001,

        Create = 0x0002,

        Delete = 0x0004,

        CreateDir = 0x0008,

        RemoveDir = 0x0010,

        MediaInserted = 0x0020,

        MediaRemoved = 0x0040,

        DriveRemoved = 0x0080,

        DriveAdd = 0x0100,

        NetShare = 0x0200,

        NetUnshare = 0x0400,

        Attributes = 0x0800,

        UpdateDir = 0x1000,

        UpdateItem = 0x2000,

        ServerDisconnect = 0x4000,

        UpdateImage = 0x8000,

        DriveAddGui = 0x10000,

        RenameFolder = 0x20000,

        FreeSpace = 0x40000,

        ExtendedEvent = 0x4000000,

        AssocChanged = 0x8000000,

        /// <summary>
        /// Evaluates to 0x2381F: the item and folder create, delete, rename, attribute and update
        /// bits.
        /// </summary>
        DiskEvents = RenameItem | Create | Delete | CreateDir | RemoveDir | Attributes | UpdateDir | UpdateItem | RenameFolder,

        /// <summary>
        /// Evaluates to 0xC0581E0; neither group includes NetShare, NetUnshare or ServerDisconnect.
        /// </summary>
        GlobalEvents = MediaInserted | MediaRemoved | DriveRemoved | DriveAdd | UpdateImage | DriveAddGui | FreeSpace | ExtendedEvent | AssocChanged,

        AllEvents = 0x7FFFFFFF,

        /// <summary>
        /// Only the sign bit, which AllEvents (0x7FFFFFFF) leaves out; as an int it is negative.
        /// </summary>
        Interrupt = unchecked((int)0x80000000),
    }
}
