/*
 * Creation parameters for a default folder view, passing COM interfaces as fields.
 */
using CYMENEX.Dialogs.Core.Base.ComInterfaces;

namespace CYMENEX.Dialogs.Core.Base.Structures
{
    internal struct SFV_CREATE
    {
        /// <summary>
        /// Must hold this struct's marshaled size.
        /// </summary>
        public uint cbSize;
        public IShellFolder pshf;
        public IShellView psvOuter;
        public IShellFolderViewCB psfvcb;
    }
}
