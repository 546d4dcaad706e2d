using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Camera
{
    /// <summary>
    /// Provides the standard Take Picture dialog for Windows Forms applications.
    /// </summary>
    public class TakePictureDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TakePictureDialog" /> class.
        /// </summary>
        public TakePictureDialog()
        {
            Device = null;
            // LastUsed is the default, so ManualResolution is ignored until the mode is changed to
            // Manual.
            ResolutionMode = ResolutionMode.LastUsed;
            ManualResolution = Size.Empty;
        }

        /// <summary>
        /// Occurs just before the take picture dialog is shown.
        /// </summary>
        public event TakePictureDialogShowingEventHandler Showing;

        /// <summary>
        /// Occurs when the take picture dialog has closed.
        /// </summary>
        public event TakePictureDialogClosedEventHandler Closed;

        /// <summary>
        /// Gets or sets the resolution mode that the take picture dialog should use when initially showing.
        /// </summary>
        public ResolutionMode ResolutionMode { get; set; }

        /// <summary>
        /// Gets or sets the resolution size that the take picture dialog should use when initially showing (only used if ResolutionMode is Manual).
        /// </summary>
        public Size ManualResolution { get; set; }

        /// <summary>
        /// Gets or sets the camera device that the take picture dialog should use when initially showing (if null the first attached camera device will be used).
        /// </summary>
        public CameraDevice Device { get; set; }

        /// <summary>
        /// Gets the take picture dialog snapshot image.
        /// </summary>
        public Image Image { get; internal set; }

        /// <summary>
        /// Gets or sets the dialog caption.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Displays the Take Picture dialog using the specified caption.
        /// </summary>
        /// <param name="caption">The text to use for the title bar caption of the dialog box.</param>
        /// <returns></returns>
        public DialogResult ShowDialog(string caption)
        {
            // The caption stays set for later calls to the parameterless ShowDialog.
            Caption = caption;
            return ShowDialog();
        }

        /// <summary>
        /// Displays the Take Picture dialog.
        /// </summary>
        /// <returns></returns>
        public DialogResult ShowDialog()
        {
            // This stays None only when the Showing event is cancelled; otherwise the form's
            // result replaces it.
            DialogResult result = DialogResult.None;
            // The form is disposed only after the Closed handlers have run and Image has been
            // updated.
            using (TakePictureForm form = CreateTakePictureForm())
            {
                TakePictureDialogShowingEventArgs showingArgs = new TakePictureDialogShowingEventArgs(form)
                {
                    ResolutionMode = ResolutionMode,
                    ManualResolution = ManualResolution,
                    Device = Device
                };
                RaiseShowing(showingArgs);
                // A cancelled Showing event skips the form, the Closed event and the Image update,
                // so ShowDialog returns None and Image keeps its previous value.
                if (!showingArgs.Cancel)
                {
                    // The values come from the event args, so Showing handlers can change the
                    // device or resolution for this one call without changing the dialog's own
                    // properties.
                    form.Setup(showingArgs.Device,
                               showingArgs.ResolutionMode,
                               showingArgs.ManualResolution);
                    result = form.ShowDialog();

                    // The snapshot handed to Closed handlers is the dialog's current Image,
                    // whatever the form left there, and it is read only after the modal form has
                    // returned.
                    TakePictureDialogClosedEventArgs closedArgs = new TakePictureDialogClosedEventArgs(Image, result);
                    RaiseClosed(closedArgs);
                    // Whatever a Closed handler leaves in Snapshot replaces Image, even null and
                    // even when the result is Cancel. With no handlers, Image keeps the value
                    // passed in above.
                    Image = closedArgs.Snapshot;
                }
            }
            return result;
        }

        /// <summary>
        /// Creates the take picture form.
        /// </summary>
        /// <returns></returns>
        protected virtual TakePictureForm CreateTakePictureForm()
        {
            // Override to supply a derived form. The form gets this dialog instance, not a copy of
            // its settings.
            return new TakePictureForm(this);
        }

        private void RaiseShowing(TakePictureDialogShowingEventArgs args)
        {
            // Without subscribers Cancel stays false, so the form is always shown.
            Showing?.Invoke(this, args);
        }

        private void RaiseClosed(TakePictureDialogClosedEventArgs args)
        {
            Closed?.Invoke(this, args);
        }
    }

    /// <summary>
    /// Provides data for the <see cref="TakePictureDialog.Showing" /> event handler.
    /// </summary>
    public class TakePictureDialogShowingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Gets the form instance.
        /// </summary>
        public TakePictureForm Form { get; private set; }

        /// <summary>
        /// Gets or sets the resolution mode to use.
        /// </summary>
        public ResolutionMode ResolutionMode { get; set; }

        /// <summary>
        /// Gets or sets the resolution size to use (only used if ResolutionMode is Manual).
        /// </summary>
        public Size ManualResolution { get; set; }

        /// <summary>
        /// Gets or sets the camera device to use (if null the first attached camera device will be used).
        /// </summary>
        public CameraDevice Device { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TakePictureDialogShowingEventArgs" /> class.
        /// </summary>
        public TakePictureDialogShowingEventArgs(TakePictureForm form)
        {
            Form = form;
            // ResolutionMode is not set here and keeps the enum's default value unless the caller
            // sets it, as ShowDialog does.
            Device = null;
            ManualResolution = Size.Empty;
        }
    }

    /// <summary>
    /// Provides data for the <see cref="TakePictureDialog.Closed" /> event handler.
    /// </summary>
    public class TakePictureDialogClosedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Gets or sets the snapshot image.
        /// </summary>
        public Image Snapshot { get; set; }

        /// <summary>
        /// Gets or sets the dialog result.
        /// </summary>
        public DialogResult Result { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TakePictureDialogClosedEventArgs" /> class.
        /// </summary>
        public TakePictureDialogClosedEventArgs(Image snapshot, DialogResult result)
        {
            Snapshot = snapshot;
            Result = result;
        }
    }
}
