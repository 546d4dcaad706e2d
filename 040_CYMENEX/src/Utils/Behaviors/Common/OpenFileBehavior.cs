/*
 * Attaches an open-file dialog to a path source through FileDialogBehaviorBase. The class supplies
 * three hooks to that base: one creates the dialog for the chosen DialogStyle, one seeds the
 * dialog from the source path and the filter, and one reads the selected file name back. The
 * constructor passes icon and completion settings to the base and sets the dialog filter and style
 * itself. The static Create overloads pack their arguments into an array for the generic
 * Behavior.Create factory.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Base;

namespace CYMENEX.Utils.Behaviors.Common {
    [DisplayName("Open File Behavior")]
    public sealed class OpenFileBehavior : FileDialogBehaviorBase<IOpenFileBehaviorSource, OpenFileBehaviorProperties> {
        public OpenFileBehavior(System.Type openFileBehaviorSourceType, bool showIcon = true, FileIconSize iconSize = FileIconSize.Small, Image defaultImage = null, Image invalidPathImage = null, CompletionMode mode = CompletionMode.FilesAndDirectories, string filter = null, string dialogFilter = null, CommonDialogs.FileBrowserStyle dialogStyle = CommonDialogs.FileBrowserStyle.Default)
            : base(openFileBehaviorSourceType, showIcon, iconSize, defaultImage, invalidPathImage, mode, filter) {
            // Only the two dialog settings are assigned here; the base constructor receives the
            // other values.
            Properties.BeginUpdate();
            Properties.DialogFilter = dialogFilter;
            Properties.DialogStyle = dialogStyle;
            Properties.CancelUpdate();
        }
        protected sealed override CommonDialog CreateFileDialog() {
            // The creator picks the dialog implementation from DialogStyle, and the as-cast gives
            // null if the result is not a CommonDialog.
            return CommonDialogs.Internal.CommonDialogCreator.CreateOpenFileDialog(Properties.DialogStyle) as CommonDialog;
        }
        /// <summary>
        /// The dialog requires an existing file and a single selection. It opens at the source's
        /// current path and uses DialogFilter as its filter.
        /// </summary>
        protected sealed override void SetupFileDialog(CommonDialog dialog) {
            (dialog as CommonDialogs.IOpenFileDialog).CheckFileExists = true;
            (dialog as CommonDialogs.IOpenFileDialog).Multiselect = false;
            (dialog as CommonDialogs.IOpenFileDialog).FileName = BehaviorSource.Path;
            (dialog as CommonDialogs.IOpenFileDialog).Filter = Properties.DialogFilter;
        }
        /// <summary>
        /// Reads back the file name the user chose, which is also the name the dialog was seeded
        /// with.
        /// </summary>
        protected override string GetFileName(CommonDialog dialog) {
            return (dialog as CommonDialogs.IOpenFileDialog).FileName;
        }
        protected sealed override Behavior Clone() {
            // The clone uses default constructor arguments only; none of this instance's values
            // are copied.
            return new OpenFileBehavior(BehaviorSourceType, true, FileIconSize.Small, null, null, CompletionMode.FilesAndDirectories, null, null, CommonDialogs.FileBrowserStyle.Default);
        }
        protected sealed override BehaviorProperties CreateProperties() {
            return new OpenFileBehaviorProperties();
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public static OpenFileBehavior Create(System.Type openFileBehaviorSourceType, bool showIcon = true, FileIconSize iconSize = FileIconSize.Small, Image defaultImage = null, Image invalidPathImage = null, CompletionMode mode = CompletionMode.FilesAndDirectories, string filter = null) {
            // This overload passes null as the dialog filter and adds no style element, so the
            // array has seven entries.
            return (OpenFileBehavior)Create(typeof(OpenFileBehavior), openFileBehaviorSourceType, new object[] { showIcon, iconSize, defaultImage, invalidPathImage, mode, filter, null });
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public static OpenFileBehavior Create(System.Type openFileBehaviorSourceType, bool showIcon = true, FileIconSize iconSize = FileIconSize.Small, Image defaultImage = null, Image invalidPathImage = null, CompletionMode mode = CompletionMode.FilesAndDirectories, string filter = null, string dialogFilter = null) {
            // The dialog filter is added as the seventh entry; no style entry follows it.
            return (OpenFileBehavior)Create(typeof(OpenFileBehavior), openFileBehaviorSourceType, new object[] { showIcon, iconSize, defaultImage, invalidPathImage, mode, filter, dialogFilter });
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public static OpenFileBehavior Create(System.Type openFileBehaviorSourceType, bool showIcon = true, FileIconSize iconSize = FileIconSize.Small, Image defaultImage = null, Image invalidPathImage = null, CompletionMode mode = CompletionMode.FilesAndDirectories, string filter = null, string dialogFilter = null, CommonDialogs.FileBrowserStyle dialogStyle = CommonDialogs.FileBrowserStyle.Default) {
            // The eight entries follow the constructor order, which is also the order
            // OpenFileBehaviorProperties.GetSerializerParameters returns.
            return (OpenFileBehavior)Create(typeof(OpenFileBehavior), openFileBehaviorSourceType, new object[] { showIcon, iconSize, defaultImage, invalidPathImage, mode, filter, dialogFilter, dialogStyle });
        }
    }
}
