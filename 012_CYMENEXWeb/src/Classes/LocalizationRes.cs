using System.Resources;
using System.Globalization;
using System.ComponentModel;
using System.Diagnostics;
using System.CodeDom.Compiler;

namespace CYMENEX.Web.Classes {
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCodeAttribute()]
    internal class LocalizationRes {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal LocalizationRes() {
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    ResourceManager temp = new ResourceManager("CYMENEX.Web.Classes.LocalizationRes", typeof(LocalizationRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ASPxperienceStringId_DataView_PagerPageSize {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.DataView_PagerPageSize", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_DataView_PagerRowPerPage {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.DataView_PagerRowPerPage", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_DataView_PagerSummaryAllPages {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.DataView_PagerSummaryAllPages", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_DataView_PagerSummaryFormat {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.DataView_PagerSummaryFormat", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_DataViewBase_EmptyDataText {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.DataViewBase_EmptyDataText", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_Cancel {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_Cancel", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_DeleteConfirm {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_DeleteConfirm", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_ErrorAccessProhibited {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_ErrorAccessProhibited", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_ErrorAlreadyExists {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_ErrorAlreadyExists", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_ErrorFileNotFound {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_ErrorFileNotFound", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_ErrorFolderNotFound {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_ErrorFolderNotFound", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_ErrorInvalidSymbols {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_ErrorInvalidSymbols", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_ErrorIO {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_ErrorIO", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_ErrorNameCannotBeEmpty {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_ErrorNameCannotBeEmpty", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_ErrorNoAccess {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_ErrorNoAccess", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_ErrorOther {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_ErrorOther", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_ErrorRootFolderNotSpecified {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_ErrorRootFolderNotSpecified", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_ErrorThumbnail {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_ErrorThumbnail", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_ErrorUploadSeveralFiles {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_ErrorUploadSeveralFiles", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_ErrorUsedByAnotherProcess {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_ErrorUsedByAnotherProcess", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_ErrorWrongExtension {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_ErrorWrongExtension", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_Filter {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_Filter", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_Folder {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_Folder", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_FolderBrowserPopupHeader {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_FolderBrowserPopupHeader", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_FolderLocked {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_FolderLocked", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_Ok {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_Ok", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_Path {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_Path", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_TbCreate {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_TbCreate", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_TbDelete {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_TbDelete", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_TbDownload {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_TbDownload", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_TbMove {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_TbMove", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_TbRefresh {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_TbRefresh", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_FileManager_TbRename {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.FileManager_TbRename", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_Loading {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.Loading", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_NewsControl_BackToTop {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.NewsControl_BackToTop", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_NewsControl_Page {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.NewsControl_Page", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_Pager_All {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.Pager_All", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_Pager_First {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.Pager_First", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_Pager_Last {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.Pager_Last", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_Pager_Next {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.Pager_Next", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_Pager_PageSize {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.Pager_PageSize", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_Pager_PageSizeAllItem {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.Pager_PageSizeAllItem", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_Pager_Prev {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.Pager_Prev", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_Pager_SummaryAllPagesFormat {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.Pager_SummaryAllPagesFormat", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_Pager_SummaryFormat {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.Pager_SummaryFormat", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_PopupControl_CloseButton {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.PopupControl_CloseButton", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_PopupControl_CollapseButton {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.PopupControl_CollapseButton", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_PopupControl_MaximizeButton {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.PopupControl_MaximizeButton", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_PopupControl_PinButton {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.PopupControl_PinButton", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_PopupControl_RefreshButton {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.PopupControl_RefreshButton", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_PopupControl_SizeGrip {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.PopupControl_SizeGrip", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_TitleIndex_BackToTop {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.TitleIndex_BackToTop", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_TitleIndex_FilterCaption {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.TitleIndex_FilterCaption", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_TitleIndex_FilterHint {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.TitleIndex_FilterHint", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_TitleIndex_NoData {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.TitleIndex_NoData", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_TreeView_AltCollapse {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.TreeView_AltCollapse", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_TreeView_AltExpand {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.TreeView_AltExpand", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_TreeView_AltLoading {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.TreeView_AltLoading", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_AccessDeniedError {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_AccessDeniedError", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_AddButton {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_AddButton", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_BrowseButton {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_BrowseButton", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_CancelButton {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_CancelButton", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_ClearFileSelectionButtonToolTip {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_ClearFileSelectionButtonToolTip", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_EnctypeError {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_EnctypeError", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_FileDoesNotExistError {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_FileDoesNotExistError", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_GeneralError {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_GeneralError", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_InvalidWindowsPath {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_InvalidWindowsPath", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_MaxSize {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_MaxSize", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_MultiSelection {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_MultiSelection", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_NotAllowedContentTypes {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_NotAllowedContentTypes", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_NotAllowedFileExtension {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_NotAllowedFileExtension", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_PlatformErrorText {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_PlatformErrorText", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_RemoveButton {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_RemoveButton", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_SelectedSeveralFiles {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_SelectedSeveralFiles", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_TooManyFilesError {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_TooManyFilesError", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_UnspecifiedError {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_UnspecifiedError", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_UploadButton {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_UploadButton", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_UploadModeNotSupported {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_UploadModeNotSupported", resourceCulture);
            }
        }

        internal static string ASPxperienceStringId_UploadControl_UploadWasCanceledError {
            get {
                return ResourceManager.GetString("ASPxperienceStringId.UploadControl_UploadWasCanceledError", resourceCulture);
            }
        }
    }
}
