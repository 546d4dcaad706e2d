/*
 * Attaches a folder-browser dialog to a path source through FileDialogBehaviorBase. The class
 * supplies three hooks to that base: one creates the dialog for the chosen style, one seeds its
 * selected path from the source, and one reads the chosen folder back. The Create overloads pack
 * their arguments for the generic factory.
 */
using System.ComponentModel;
using Image = System.Drawing.Image;
using System.Windows.Forms;
using CYMENEX.Utils.Base;

namespace CYMENEX.Utils.Behaviors.Common {
    [DisplayName("Open Folder Behavior")]
    public sealed class OpenFolderBehavior : FileDialogBehaviorBase<IOpenFolderBehaviorSource, OpenFolderBehaviorProperties> {
        public OpenFolderBehavior(System.Type openFolderBehaviorSourceType, bool showIcon = true, FileIconSize iconSize = FileIconSize.Small, Image defaultImage = null, Image invalidPathImage = null, CompletionMode mode = CompletionMode.FilesAndDirectories, string filter = null, CommonDialogs.FolderBrowserStyle dialogStyle = CommonDialogs.FolderBrowserStyle.Default)
            : base(openFolderBehaviorSourceType, showIcon, iconSize, defaultImage, invalidPathImage, mode, filter) {
            // Only the dialog style is set here; the base constructor takes all other settings.
            Properties.BeginUpdate();
            Properties.DialogStyle = dialogStyle;
            Properties.CancelUpdate();
        }
        protected sealed override CommonDialog CreateFileDialog() {
            // The creator chooses the folder dialog implementation from DialogStyle, and the
            // as-cast gives null if it is not a CommonDialog.
            return CommonDialogs.Internal.CommonDialogCreator.CreateFolderBrowserDialog(Properties.DialogStyle) as CommonDialog;
        }
        /// <summary>
        /// Only the starting folder is seeded, from the source's current path; no filter applies to
        /// this dialog.
        /// </summary>
        protected sealed override void SetupFileDialog(CommonDialog dialog) {
            (dialog as CommonDialogs.IFolderBrowserDialog).SelectedPath = BehaviorSource.Path;
        }
        /// <summary>
        /// The dialog's selected folder path is returned as the file name.
        /// </summary>
        protected sealed override string GetFileName(CommonDialog dialog) {
            return (dialog as CommonDialogs.IFolderBrowserDialog).SelectedPath;
        }
        protected sealed override Behavior Clone() {
            // The clone is built from default arguments, not from this instance's settings.
            return new OpenFolderBehavior(BehaviorSourceType, true, FileIconSize.Small, null, null, CompletionMode.FilesAndDirectories, null, CommonDialogs.FolderBrowserStyle.Default);
        }
        protected sealed override BehaviorProperties CreateProperties() {
            return new OpenFolderBehaviorProperties();
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public static OpenFolderBehavior Create(System.Type openFolderBehaviorSourceType, bool showIcon = true, FileIconSize iconSize = FileIconSize.Small, Image defaultImage = null, Image invalidPathImage = null, CompletionMode mode = CompletionMode.FilesAndDirectories, string filter = null) {
            // This overload puts FolderBrowserStyle.Default in the seventh entry, so the array
            // always has the full constructor shape.
            return (OpenFolderBehavior)Create(typeof(OpenFolderBehavior), openFolderBehaviorSourceType, new object[] { showIcon, iconSize, defaultImage, invalidPathImage, mode, filter, CommonDialogs.FolderBrowserStyle.Default });
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public static OpenFolderBehavior Create(System.Type openFolderBehaviorSourceType, bool showIcon = true, FileIconSize iconSize = FileIconSize.Small, Image defaultImage = null, Image invalidPathImage = null, CompletionMode mode = CompletionMode.FilesAndDirectories, string filter = null, CommonDialogs.FolderBrowserStyle dialogStyle = CommonDialogs.FolderBrowserStyle.Default) {
            // The seven entries match the constructor order and
            // OpenFolderBehaviorProperties.GetSerializerParameters.
            return (OpenFolderBehavior)Create(typeof(OpenFolderBehavior), openFolderBehaviorSourceType, new object[] { showIcon, iconSize, defaultImage, invalidPathImage, mode, filter, dialogStyle });
        }
    }
}
