/*
 * File chooser with a FileName and a Changed event; ShowPasswordForm must assign its out FileInfo
 * on every normal return, whatever its bool result.
 */
using CYMENEX.DataAccess.Wizard.Presenters;
using System;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseFilePageView
    {
        string FileName { get; set; }
        event EventHandler Changed;
        bool ShowPasswordForm(string caption, string fileName, out FileInfo fileInfo);
    }
}
