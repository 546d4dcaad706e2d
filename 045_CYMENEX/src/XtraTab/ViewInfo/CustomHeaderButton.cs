/*
 * Declares the handler delegate for custom header button events.
 */
using CYMENEX.XtraTab.Buttons;
using CYMENEX.Utils;
using System.ComponentModel.Design.Serialization;
using CYMENEX.XtraEditors.ButtonPanel;

namespace CYMENEX.XtraTab.ViewInfo {
    public delegate void CustomHeaderButtonEventHandler(object sender, CustomHeaderButtonEventArgs e);
}
