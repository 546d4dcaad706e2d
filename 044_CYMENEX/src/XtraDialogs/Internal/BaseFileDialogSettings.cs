/*
 * Adds file-related options such as FileName, InitialDirectory, DereferenceLinks and
 * DefaultViewMode to the shared dialog settings, with Tiles as the starting view mode.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.Dialogs.Core.View;
using System.ComponentModel;

namespace CYMENEX.XtraDialogs.Internal
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class BaseFileDialogSettings : BaseDialogSettings
    {
        public BaseFileDialogSettings()
        {
            // Tiles is only a starting value; Assign overwrites it when the source is also a
            // BaseFileDialogSettings.
            DefaultViewMode = ViewMode.Tiles;
        }

        public bool ShowHelp
        { get; set; }

        public string FileName
        { get; set; }

        public bool DereferenceLinks
        { get; set; }

        public string InitialDirectory
        { get; set; }

        public ViewMode DefaultViewMode
        { get; set; }

        public override void Assign(BaseDialogSettings settings)
        {
            base.Assign(settings);
            var fileDialogSettings = settings as BaseFileDialogSettings;

            // A source that is only a BaseDialogSettings copies the shared part and leaves these
            // five properties as they were.
            if (fileDialogSettings == null) return;

            ShowHelp = fileDialogSettings.ShowHelp;
            FileName = fileDialogSettings.FileName;
            DereferenceLinks = fileDialogSettings.DereferenceLinks;
            InitialDirectory = fileDialogSettings.InitialDirectory;
            DefaultViewMode = fileDialogSettings.DefaultViewMode;
        }
    }
}
