/*
 * Keys for the texts the dialogs can localize: drag tooltips and confirmations, path and name
 * errors, buttons and titles, prompts, view modes, column headers, context-menu commands and
 * empty-view notices.
 */
namespace CYMENEX.Dialogs.Core.Localization
{
    public enum DialogsStringId
    {
        /// <summary>
        /// Values are implicit and follow declaration order: DragDrop_MoveTooltip is 0,
        /// DragDrop_LinkTooltip is 1, up to UserCustomWildcard at 75. Inserting a member renumbers
        /// every later one, which matters wherever the numbers are stored.
        /// </summary>
        DragDrop_MoveTooltip,

        DragDrop_LinkTooltip,

        DragDrop_CopyTooltip,

        /// <summary>
        /// Messages for path and file-name errors.
        /// </summary>
        PathError_Caption,

        PathError_MessageFormatString,

        PathNotExistsMessage,

        FileNotFoundMessage,

        InvalidFileNameMessage,

        /// <summary>
        /// Button captions and default titles for each dialog kind.
        /// </summary>
        CancelButtonText,

        OkButtonText,

        MakeNewFolderButtonText,

        OpenFileDialogOkButtonText,

        SaveFileDialogOkButtonText,

        OpenFileDialogDefaultTitle,

        SaveFileDialogDefaultTitle,

        FolderBrowserDialogDefaultTitle,

        NewStyleFolderBrowserFileNameLabelText,

        /// <summary>
        /// Prompt messages and message-box captions.
        /// </summary>
        OverwritePromptMessage,

        CreatePromptMessage,

        InvalidFolderNameMessage,

        WideFolderBrowserInvalidFolderLocation,

        SaveFileDialogFolderWritePermissionMessage,

        PromptMessagesCaption,

        FileIsReadOnlyMessage,

        MessageBoxCaption,

        /// <summary>
        /// Confirmation texts for a move, a link and a copy by drag and drop.
        /// </summary>
        DragDropConfirmationDialog_Move,

        DragDropConfirmationDialog_CreateLink,

        DragDropConfirmationDialog_Copy,

        /// <summary>
        /// Names of the view modes.
        /// </summary>
        ExtraLargeViewMode,

        LargeViewMode,

        MediumViewMode,

        SmallViewMode,

        ListViewMode,

        DetailsViewMode,

        TilesViewMode,

        ContentViewMode,

        /// <summary>
        /// Labels for the file-name field and the new-folder command.
        /// </summary>
        FileNameLabelText,

        NewFolderButtonText,

        NewFolderText,

        /// <summary>
        /// Column headers of the details view.
        /// </summary>
        DetailsView_NameColumnCaption,

        DetailsView_DateModifiedColumnCaption,

        DetailsView_TypeColumnCaption,

        DetailsView_SizeColumnCaption,

        /// <summary>
        /// Texts of the context-menu commands.
        /// </summary>
        ContextMenuSelectCommandText,

        ContextMenuExpandCommandText,

        ContextMenuCollapseCommandText,

        ContextMenuOpenCommandText,

        ContextMenuOpenAsCommandText,

        ContextMenuOpenContainingCommandText,

        ContextMenuCutCommandText,

        ContextMenuCopyCommandText,

        ContextMenuPasteCommandText,

        ContextMenuRenameCommandText,

        ContextMenuDeleteCommandText,

        ContextMenuEditCommandText,

        ContextMenuPrintCommandText,

        ContextMenuFormatCommandText,

        ContextMenuEjectCommandText,

        ContextMenuLinkCommandText,

        ContextMenuExtractCommandText,

        ContextMenuPreviousVersionsCommandText,

        ContextMenuWindowsShareCommandText,

        ContextMenuUpdateEncryptionSettingsWorkCommandText,

        ContextMenuPinToHomeCommandText,

        ContextMenuManageCommandText,

        ContextMenuConnectNetworkDriveCommandText,

        ContextMenuDisconnectNetworkDriveCommandText,

        ContextMenuPersonalizeCommandText,

        ContextMenuDisplaySettingsCommandText,

        ContextMenuPropertiesCommandText,

        ContextMenuAddNetworkPlaceCommandText,

        /// <summary>
        /// Notices shown in place of items or a preview.
        /// </summary>
        ItemsEnumerationViewText,

        EmptyViewText,

        FileNotSelectedText,

        NoPreviewAvailableText,

        /// <summary>
        /// Text for a user-defined wildcard.
        /// </summary>
        UserCustomWildcard,
    }
}
