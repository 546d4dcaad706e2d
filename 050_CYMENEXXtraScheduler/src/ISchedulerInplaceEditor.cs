/*
 * Declares a disposable in-place text editor that is positioned, parented, styled and filled
 * through settable properties. Focus returns a bool, and SelectAll and SetPositionToTheEndOfText
 * act on its text. CommitChanges, RollbackChanges and LostFocus are its only events.
 */
using CYMENEX.XtraScheduler.Internal.Implementations;

namespace CYMENEX.XtraScheduler {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using CYMENEX.Utils;
    using CYMENEX.XtraScheduler.Drawing;

    public interface ISchedulerInplaceEditor : IDisposable
    {

        Rectangle Bounds { get; set; }
        Control Parent { get; set; }
        Color BackColor { get; set; }
        Color ForeColor { get; set; }
        Font Font { get; set; }
        string Text { get; set; }
        bool Visible { get; set; }
        bool Focus();
        void SelectAll();
        void SetPositionToTheEndOfText();

        event EventHandler CommitChanges;
        event EventHandler RollbackChanges;
        event EventHandler LostFocus;
    }
}
