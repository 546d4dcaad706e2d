/*
 * Event data holding the texts and display flags of a migration confirmation prompt, with no
 * logic.
 */
using System;
using System.ComponentModel;

namespace CYMENEX.XtraEditors.UI
{
    /// <summary>
    /// Hidden from IntelliSense, but still public and usable.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never)]
    public class MigrationConfirmationArgs : EventArgs
    {
        public string Title { get; set; }
        public string Header { get; set; }
        public string Elements { get; set; }
        public string Content { get; set; }
        public string Message { get; set; }
        public string ConfirmButtonText { get; set; }
        public bool ShowScroll { get; set; }
        public bool ShowBorders { get; set; }

    }
}
