// The update dialog that UpdateFormHost shows, driven by Copy's events.
// It runs Copy.Start on a worker thread once shown and shows what Copy reports; after a failed
// copy it offers the rollback (RestoreArchive while archiving, RestoreApp while assembling).
// Closes with OK when Copy closes it, Abort when Copy aborts, Cancel when the user closes it.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Allabex.ApplicationUpdate.Core;

namespace Allabex.ApplicationUpdate.Reloader.Forms
{
    /// <summary>
    /// The Copy whose events drive this form; Copy.Start and the rollback methods run on worker
    /// threads, so each handler below goes through Ui to reach the UI thread.
    /// </summary>
    public class FormUpdate : Form
    {
        private readonly Copy m_copy;
        private readonly ListBox listProtocol = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
        private readonly Label labelStage = new Label { Dock = DockStyle.Top, Height = 24 };
        /// <summary>
        /// Only EventErrorCopy enables this button, and a click disables it again, so one reported
        /// error allows one rollback.
        /// </summary>
        private readonly Button buttonRollBack = new Button { Text = "Откатить", Enabled = false, Width = 100 };
        /// <summary>
        /// The button stays disabled until Copy reports an error or a back-off; the window's own
        /// close box is not affected.
        /// </summary>
        private readonly Button buttonClose = new Button { Text = "Закрыть", Enabled = false, Width = 100 };

        public FormUpdate(Copy copy)
        {
            m_copy = copy;
            Name = nameof(FormUpdate);
            Text = LocalizableResources.Модуль_обновления_5f;
            ClientSize = new Size(560, 360);
            StartPosition = FormStartPosition.CenterScreen;

            // With right-to-left flow, the Close button (added first) sits at the right edge and
            // Rollback sits to its left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(buttonClose);
            buttons.Controls.Add(buttonRollBack);
            // The Fill list is added first, so it is docked last and takes only the space the
            // label and the button panel leave.
            Controls.Add(listProtocol);
            Controls.Add(labelStage);
            Controls.Add(buttons);

            buttonRollBack.Click += (s, e) =>
            {
                buttonRollBack.Enabled = false;
                // The restore runs on a new background thread, like Start, so the dialog stays
                // responsive; Copydir is read at click time to pick the restore.
                RunWorker(() =>
                {
                    if (m_copy.Copydir == AdminToolsEnum.StartApp.Archive) m_copy.RestoreArchive();
                    else m_copy.RestoreApp();
                });
            };
            // Setting DialogResult ends the modal dialog with Cancel.
            buttonClose.Click += (s, e) => DialogResult = DialogResult.Cancel;

            // The mode argument is not used; only the name is added to the protocol.
            copy.HandleForm += (mode, name) => Ui(() => AddLine(name));
            copy.AbortForm += () => Ui(() => DialogResult = DialogResult.Abort);
            // Hide() would end ShowDialog, so the form is only made invisible while the application runs.
            copy.HideForm += () => Ui(() => Opacity = 0);
            copy.ShowForm += () => Ui(() => Opacity = 1);
            copy.EventCopyFile += name => Ui(() => AddLine(name));
            // The name may be null or empty, and then only the buttons are enabled.
            copy.EventErrorCopy += name => Ui(() =>
            {
                if (!string.IsNullOrEmpty(name)) AddLine(name);
                buttonRollBack.Enabled = true;
                buttonClose.Enabled = true;
            });
            copy.EventClaerList += () => Ui(() => listProtocol.Items.Clear());
            copy.EventBackOff += name => Ui(() =>
            {
                AddLine(name);
                labelStage.Text = name;
                buttonClose.Enabled = true;
            });
            // The size argument is ignored; the window is only restored to its normal state.
            copy.NormForm += sizeform => Ui(() => WindowState = FormWindowState.Normal);
            copy.EventCloseForm += () => Ui(() => DialogResult = DialogResult.OK);
            // The visibleButton flag is ignored; only the stage text changes.
            copy.NgenEvent += (visibleButton, text) => Ui(() => labelStage.Text = text);
            copy.ChangeUpdateStageEvent += args => Ui(() => labelStage.Text = $"{args.Stage} {args.Message}");
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Start waits until the form is shown, so the form has a window handle when Copy's
            // first events call BeginInvoke.
            RunWorker(m_copy.Start);
        }

        private static void RunWorker(ThreadStart work)
        {
            // A background thread does not keep the process alive after the dialog has closed.
            new Thread(work) { IsBackground = true, Name = "Reloader" }.Start();
        }

        private void Ui(Action action)
        {
            // Events that arrive after the form is disposed are dropped rather than marshalled to
            // a dead control.
            if (IsDisposed) return;
            // BeginInvoke queues the action and returns at once, so Copy's worker thread never
            // waits on the UI.
            if (InvokeRequired) BeginInvoke(action);
            else action();
        }

        private void AddLine(string text)
        {
            // Items.Add returns the new item's index, and making it the TopIndex scrolls the
            // newest line into view; a null text is stored as an empty line.
            listProtocol.TopIndex = listProtocol.Items.Add(text ?? string.Empty);
        }
    }
}
