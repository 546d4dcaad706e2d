/*
 * Declares the bind-data interface that stores a WIN32_FIND_DATAW record in a bind context, so a
 * path can be parsed using supplied file data. HRESULTs come back as integers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CYMENEX.Dialogs.Core.Base.Structures;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces.Old
{
    [ComImport]
    [Guid("01E18D10-4D8B-11d2-855D-006008059367")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IFileSystemBindData
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetFindData(ref WIN32_FIND_DATAW pfd);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetFindData(out WIN32_FIND_DATAW pfd);
    }
}
