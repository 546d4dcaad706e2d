/*
 * A property bag for options common to dialogs: titles, icon use, drag-and-drop, navigation pane,
 * help handler, placement, multiselect and topmost. Assign copies all twelve properties from
 * another instance. It is virtual, so derived settings classes extend the copy chain by calling it
 * first and then copying their own properties.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using System;
using System.ComponentModel;

namespace CYMENEX.XtraDialogs.Internal
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class BaseDialogSettings
    {
        public bool UseParentFormIcon
        { get; set; }

        public string Title
        { get; set; }

        public string DefaultTitle
        { get; set; }

        public bool AllowDragDrop
        { get; set; }

        public bool ShowNavigationPane
        { get; set; }

        public bool ShowDragDropConfirmation
        { get; set; }

        public EventHandler HelpRequest
        { get; set; }

        public FormStartPosition StartPosition
        { get; set; }

        public Point Location
        { get; set; }

        public bool KeepPosition
        { get; set; }

        public bool Multiselect
        { get; set; }

        public bool TopMost
        { get; set; }

        /// <summary>
        /// Copies by plain assignment, so the two objects share the same values afterwards; a null
        /// argument throws NullReferenceException at the first read.
        /// </summary>
        public virtual void Assign(BaseDialogSettings settings)
        {
            UseParentFormIcon = settings.UseParentFormIcon;

            Title = settings.Title;
            DefaultTitle = settings.DefaultTitle;

            AllowDragDrop = settings.AllowDragDrop;
            ShowDragDropConfirmation = settings.ShowDragDropConfirmation;
            ShowNavigationPane = settings.ShowNavigationPane;

            // The delegate itself is copied, so both settings objects invoke the same handlers.
            HelpRequest = settings.HelpRequest;

            StartPosition = settings.StartPosition;
            Location = settings.Location;

            KeepPosition = settings.KeepPosition;
            Multiselect = settings.Multiselect;
            TopMost = settings.TopMost;
        }
    }
}
