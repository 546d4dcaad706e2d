/*
 * Save-dialog settings that add the create and overwrite prompts and a write-permission check; the
 * constructor turns Multiselect off and CheckWritePermission on.
 */
using CYMENEX.XtraEditors;
using System.ComponentModel;

namespace CYMENEX.XtraDialogs.Internal
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SaveFileDialogFormSettings : FileDialogSettings
    {
        public SaveFileDialogFormSettings()
        {
            Multiselect = false;
            CheckWritePermission = true;
        }

        public bool CreatePrompt
        { get; set; }

        public bool OverwritePrompt
        { get; set; }

        public bool CheckWritePermission
        { get; set; }

        public override void Assign(BaseDialogSettings settings)
        {
            // base.Assign copies Multiselect from the source, so the false set in the constructor
            // does not survive a source that allows multiselect.
            base.Assign(settings);
            var saveFileDialogSettings = settings as SaveFileDialogFormSettings;

            // A source that is not a save-dialog settings leaves all three properties as they
            // were; for a fresh instance, CheckWritePermission therefore stays true.
            if (saveFileDialogSettings == null) return;

            CreatePrompt = saveFileDialogSettings.CreatePrompt;
            OverwritePrompt = saveFileDialogSettings.OverwritePrompt;
            CheckWritePermission = saveFileDialogSettings.CheckWritePermission;
        }
    }
}
