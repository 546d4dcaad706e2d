/*
 * Extends the file-dialog settings with validation switches, a default extension, a filter string
 * and index, custom places and a FileOk callback. Assign first lets the base classes copy their
 * properties. It then copies these only when the source is itself a FileDialogSettings, so a
 * source of a base type leaves them unchanged.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using System.ComponentModel;

namespace CYMENEX.XtraDialogs.Internal
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class FileDialogSettings : BaseFileDialogSettings
    {
        public bool CheckPathExists
        { get; set; }

        public bool CheckFileExists
        { get; set; }

        public bool AddExtension
        { get; set; }

        public bool ValidateNames
        { get; set; }

        public string DefaultExt
        { get; set; }

        public FileDialogCustomPlacesCollection CustomPlaces
        { get; set; }

        public string Filter
        { get; set; }

        public int FilterIndex
        { get; set; }

        public bool SupportMultiDottedExtensions
        { get; set; }

        public bool AutoUpdateFilterDescription
        { get; set; }

        /// <summary>
        /// Held as a delegate property rather than an event, so Assign can copy it and any holder
        /// can replace the whole invocation list.
        /// </summary>
        public CancelEventHandlerEx FileOk
        { get; set; }

        public override void Assign(BaseDialogSettings settings)
        {
            base.Assign(settings);
            var fileDialogSettings = settings as FileDialogSettings;

            if (fileDialogSettings == null) return;

            FileOk = fileDialogSettings.FileOk;

            CheckPathExists = fileDialogSettings.CheckPathExists;
            CheckFileExists = fileDialogSettings.CheckFileExists;
            AddExtension = fileDialogSettings.AddExtension;
            ValidateNames = fileDialogSettings.ValidateNames;
            DefaultExt = fileDialogSettings.DefaultExt;
            // The collection reference is shared, so adding a place through either settings object
            // changes both.
            CustomPlaces = fileDialogSettings.CustomPlaces;
            Filter = fileDialogSettings.Filter;
            FilterIndex = fileDialogSettings.FilterIndex;
            SupportMultiDottedExtensions = fileDialogSettings.SupportMultiDottedExtensions;
            AutoUpdateFilterDescription = fileDialogSettings.AutoUpdateFilterDescription;
        }
    }
}
