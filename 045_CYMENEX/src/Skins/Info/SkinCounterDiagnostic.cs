/*
 * Opens the skin counters diagnostic control through DiagnosticFormRunner, building a new control
 * on each call; Show just displays it, while ShowDialog shows it as a dialog and returns its
 * DialogResult.
 */
using CYMENEX.XtraEditors.Internal;
using CYMENEX.Utils.Diagnostics;

namespace CYMENEX.Skins.Info
{
    public static class SkinCounterDiagnostic
    {
        #region shortcut with editors

        public static void Show()
        {
            DiagnosticFormRunner.Show(() => new ucSkinCountersDiagnostic(), "Skin Counters");
        }

        public static System.Windows.Forms.DialogResult ShowDialog()
        {
            return DiagnosticFormRunner.ShowDialog(() => new ucSkinCountersDiagnostic(), "Skin Counters");
        }

        #endregion
    }
}
