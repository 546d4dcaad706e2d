/*
 * Shell object in the old item layer: display and editing texts, path, type, size, date, PIDL,
 * attribute bits, a hidden flag and an icon lookup.
 */
using System;
using CYMENEX.Dialogs.Core.Base.Old;

namespace CYMENEX.Dialogs.Core.Items.Old
{
    internal interface IShellObject : IDisposable
    {
        /// <summary>
        /// Both overloads scale the icon by scaleFactor; this one derives the size from the view
        /// mode, the next takes a pixel size.
        /// </summary>
        ImageEntry GetImageEntry(View.ViewMode viewMode, System.Drawing.SizeF scaleFactor);

        ImageEntry GetImageEntry(int imageSize, System.Drawing.SizeF scaleFactor);

        string DisplayText { get; }

        string FullPath { get; }

        string EditingText { get; }

        string FullText { get; }

        string TypeName { get; }

        string Size { get; }

        DateTime? DateModified { get; }

        IntPtr AbsolutePidl { get; }

        IntPtr MessagesProvider { get; }

        /// <summary>
        /// Takes a mask and returns a long.
        /// </summary>
        long GetAttributes(long mask);

        /// <summary>
        /// Updated sits next to Update, which takes no arguments.
        /// </summary>
        event EventHandler Updated;

        void Update();

        bool Hidden { get; }

        bool CanRename { get; }

        bool Disposed { get; }
    }
}
