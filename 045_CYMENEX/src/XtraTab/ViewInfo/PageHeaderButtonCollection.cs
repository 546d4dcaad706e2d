/*
 * Declares the handler delegate for header button events.
 */
using System.ComponentModel.Design.Serialization;
using CYMENEX.XtraTab.Buttons;
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.Utils;

namespace CYMENEX.XtraTab.ViewInfo {
    public delegate void HeaderButtonEventHandler(object sender, HeaderButtonEventArgs e);
}
