using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.Base.Structures;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces.Old
{
    /// <summary>
    ///     Exposes methods that create, modify, and resolve Shell links.
    /// </summary>
    [ComImport]
    [Guid("000214F9-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [CoClass(typeof(ShellLink))]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter",
         Justification = "Reviewed. Suppression is OK here.")]
    internal interface IShellLink
    {
        /// <summary>
        ///     Retrieves the path and file name of a Shell link object.
        /// </summary>
        /// <param name="pszFile">
        ///     Pointer to a buffer that receives the path and file name of the Shell
        ///     link object.
        /// </param>
        /// <param name="cch">Maximum size, in characters, of the buffer pointed to by pszFile.</param>
        /// <param name="pfd">
        ///     Pointer to a WIN32_FIND_DATA structure that receives information about
        ///     the link target.
        /// </param>
        /// <param name="fFlags">Flags that specify the type of path to retrieve.</param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPath(
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszFile,
            int cch,
            out WIN32_FIND_DATAW pfd,
            SLGP_FLAGS fFlags);

        /// <summary>
        ///     Retrieves the list of item identifiers for a Shell link object.
        /// </summary>
        /// <param name="absolutePidl">
        ///     Address of a pointer to an item identifier list structure that receives the
        ///     item identifier list.
        /// </param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetIDList(out IntPtr absolutePidl);

        /// <summary>
        ///     Sets the pointer to an item identifier list (PIDL) for a Shell link object.
        /// </summary>
        /// <param name="absolutePidl">
        ///     Pointer to an item identifier list structure that contains the new item identifier
        ///     list.
        /// </param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetIDList(IntPtr absolutePidl);

        /// <summary>
        ///     Retrieves the description string for a Shell link object.
        /// </summary>
        /// <param name="pszName">Pointer to a buffer that receives the description string.</param>
        /// <param name="cch">Maximum size, in characters, of the buffer pointed to by pszName.</param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetDescription(
            [MarshalAs(UnmanagedType.LPWStr)]  StringBuilder pszName,
            int cch);

        /// <summary>
        ///     Sets the description for a Shell link object. The description can be any application-defined string.
        /// </summary>
        /// <param name="pszName">Pointer to a null-terminated string that contains the new description string.</param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetDescription(string pszName);

        /// <summary>
        ///     Retrieves the name of the working directory for a Shell link object.
        /// </summary>
        /// <param name="pszDir">Pointer to a buffer that receives the path of the working directory.</param>
        /// <param name="cch">Maximum size, in characters, of the buffer pointed to by pszDir.</param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)]  StringBuilder pszDir, int cch);

        /// <summary>
        ///     Sets the name of the working directory for a Shell link object.
        /// </summary>
        /// <param name="pszDir">
        ///     Pointer to a string that contains the path of the working directory.
        /// </param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetWorkingDirectory(string pszDir);

        /// <summary>
        ///     Retrieves the command-line arguments associated with a Shell link object.
        /// </summary>
        /// <param name="pszArgs">
        ///     Pointer to a buffer that receives the command-line arguments.
        /// </param>
        /// <param name="cch">Maximum size, in characters, of the string buffer.</param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetArguments([MarshalAs(UnmanagedType.LPWStr)]  StringBuilder pszArgs, int cch);

        /// <summary>
        ///     Sets the command-line arguments for a Shell link object.
        /// </summary>
        /// <param name="pszArgs">
        ///     Pointer to a null-terminated string that contains the new command-line arguments.
        /// </param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetArguments(string pszArgs);

        /// <summary>
        ///     Retrieves the hot key for a Shell link object.
        /// </summary>
        /// <param name="pwHotkey">
        ///     Pointer to a <see langword="ushort"/> variable that receives the keyboard shortcut for the link. The low byte
        ///     of the word contains the virtual key code for the shortcut, and the high byte contains modifier flags,
        ///     as specified in the description of the WORD data type. If no hot key is assigned, this parameter receives
        ///     zero.
        /// </param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetHotkey(out ushort pwHotkey);

        /// <summary>
        ///     Sets a hot key for a Shell link object.
        /// </summary>
        /// <param name="wHotkey">
        ///     New hot key for the object. The low byte of wHotkey contains the virtual key code for the shortcut, and
        ///     the high byte contains modifier flags, as specified in the description of the WORD data type.
        /// </param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetHotkey(ushort wHotkey);

        /// <summary>
        ///     Retrieves the show command for a Shell link object. The show command sets the initial show state of the
        ///     window.
        /// </summary>
        /// <param name="piShowCmd">
        ///     Pointer to an integer variable that receives one of the SW_* values defined in WinUser.h.
        /// </param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetShowCmd(out int piShowCmd);

        /// <summary>
        ///     Sets the show command for a Shell link object. The show command sets the initial show state of the window.
        /// </summary>
        /// <param name="iShowCmd">
        ///     New value for the show command. The value can be one of the SW_* values defined in WinUser.h.
        /// </param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetShowCmd(int iShowCmd);

        /// <summary>
        ///     Retrieves the location (path and index) of the icon for a Shell link object.
        /// </summary>
        /// <param name="pszIconPath">
        ///     Pointer to a buffer that receives the path for the file that contains the icon.
        /// </param>
        /// <param name="cch">
        ///     Maximum size, in characters, of the buffer pointed to by pszIconPath.
        /// </param>
        /// <param name="piIcon">
        ///     Pointer to an integer variable that receives the index of the icon in the file pointed to by pszIconPath.
        /// </param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetIconLocation([MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszIconPath, int cch,
            out int piIcon);

        /// <summary>
        ///     Sets the location (path and index) of the icon for a Shell link object.
        /// </summary>
        /// <param name="pszIconPath">
        ///     Pointer to a null-terminated string that contains the path for the file that contains the icon.
        /// </param>
        /// <param name="iIcon">
        ///     Index of the icon in the file. If you specify a positive value (or 0), the icon index specifies an
        ///     icon resource ID. For example, an index of 2 identifies the resource with the resource ID of 2. If you
        ///     specify a negative value, the icon index specifies a negated icon resource ID. For example, an index of
        ///     -3 identifies the resource whose resource ID is 3.
        /// </param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetIconLocation(string pszIconPath, int iIcon);

        /// <summary>
        ///     Sets the relative path to the Shell link object.
        /// </summary>
        /// <param name="pszPathRel">
        ///     Pointer to a relative path. The path you specify must always be relative to the path of
        ///     the current Shell link object because applications cannot determine the current directory.
        /// </param>
        /// <param name="dwReserved">Reserved. Must be zero.</param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetRelativePath(string pszPathRel, uint dwReserved);

        /// <summary>
        ///     <para>
        ///         Attempts to find the target of a Shell link, even if it has been moved or renamed. Clients should always
        ///         call this method when loading a Shell link from an external source.
        ///     </para>
        ///     <para>
        ///         Note: Its behavior should be consistent with the Windows operating system when a link is invoked.
        ///         For example, if a user double-clicks a Shell link file, the Windows operating system calls this method
        ///         from within its dialog procedure. The only way to modify this behavior is by specifying the
        ///         <c>SLR_NO_UI</c> flag or by setting the <c>SLR_NOUPDATE</c> flag (to specifically inhibit any
        ///         updates). Otherwise, this method will behave as if the user double-clicked the Shell link
        ///         file and made a choice other than Cancel.
        ///     </para>
        /// </summary>
        /// <param name="hwnd">Window handle of the dialog box that the Shell uses if it needs to prompt the user.</param>
        /// <param name="fFlags">
        ///     <para>
        ///         Flags that control resolution of the link. This value can be a combination of the values shown in the
        ///         following table.
        ///     </para>
        ///     <list type="table">
        ///         <listheader>
        ///             <term>Return code</term>
        ///             <description>Description</description>
        ///         </listheader>
        ///         <item>
        ///             <term>SLR_ANY_MATCH</term>
        ///             <description>Not currently implemented.</description>
        ///         </item>
        ///         <item>
        ///             <term>SLR_INVOKE_MSI</term>
        ///             <description>
        ///                 Causes the MSI to do a SetProgressPos() and Installer() to reinstall a shortcut.
        ///             </description>
        ///         </item>
        ///         <item>
        ///             <term>SLR_NOLINKINFO</term>
        ///             <description>Disables the gathering of link tracking information.</description>
        ///         </item>
        ///         <item>
        ///             <term>SLR_NO_UI</term>
        ///             <description>
        ///                 <para>
        ///                     Prevents the display of a dialog box if the path specified by the link does not exist.
        ///                 </para>
        ///                 <para>
        ///                     The wait cursor is displayed while the object is being resolved. If the object was
        ///                     resolved by saving changes, the wait cursor is removed.
        ///                 </para>
        ///             </description>
        ///         </item>
        ///         <item>
        ///             <term>SLR_NOUPDATE</term>
        ///             <description>
        ///                 Inhibits saving the results of the resolution in the Shell link; thus the Shell link file
        ///                 is not updated.
        ///             </description>
        ///         </item>
        ///         <item>
        ///             <term>SLR_NOSEARCH</term>
        ///             <description>Do not perform a disk search.</description>
        ///         </item>
        ///         <item>
        ///             <term>SLR_NOTRACK</term>
        ///             <description>Do not saving the tracking information.</description>
        ///         </item>
        ///         <item>
        ///             <term>SLR_ONLY_IF_ON_DISK</term>
        ///             <description>
        ///                 The Resolve method returns no faster than the execution time of
        ///                 <see cref="System.IO.File.Exists"/> for the target file. Either the target must be
        ///                 on disk(as opposed to residing on a a network server) or the lpar member of the
        ///                 <see cref="WIN32_FIND_DATAW"/> provided points to a non-null path (which may or may
        ///                 not be current).
        ///             </description>
        ///         </item>
        ///         <item>
        ///             <term>SLR_UPDATE</term>
        ///             <description>Always save the changes.</description>
        ///         </item>
        ///         <item>
        ///             <term>SLR_NO_UI_WITH_MSG_PUMP</term>
        ///             <description>Attempt to resolve the Shell link without user interface.</description>
        ///         </item>
        ///     </list>
        /// </param>
        /// <returns>
        ///     <para>
        ///         This method returns S_OK on success. It returns S_FALSE if the Shell link is successfully resolved,
        ///         but the file and directory names must be verified using the <see cref="GetPath"/> method.
        ///     </para>
        /// </returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Resolve(IntPtr hwnd, ShellLinkResolveValues fFlags);

        /// <summary>
        ///     Sets the path and file name of a Shell link object.
        /// </summary>
        /// <param name="pszFile">
        ///     Pointer to a null-terminated that contains the path and file name.
        /// </param>
        /// <returns>This method returns S_OK on success.</returns>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetPath(string pszFile);
    }
}
