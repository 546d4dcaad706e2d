/*
 * Association string kinds, passed to native code as plain integer values.
 */
namespace CYMENEX.Dialogs.Core.Base.Enums
{
    public enum AssocStr
    {
        /// <summary>
        /// Values start at 1 and each later member is one higher, for example Executable is 2 and
        /// Max is 24, so reordering changes them.
        /// </summary>
        Command = 1,
        Executable,
        FriendlyDocName,
        FriendlyAppName,
        NoOpen,
        ShellNewValue,
        DDECommand,
        DDEIfExec,
        DDEApplication,
        DDETopic,
        InfoTip,
        QuickTip,
        TileInfo,
        ContentType,
        DefaultIcon,
        ShellExtension,
        DropTarget,
        DelegateExecute,
        SupportedUriProtocols,
        ProgID,
        AppID,
        AppPublisher,
        AppIconReference,
        Max
    }
}
