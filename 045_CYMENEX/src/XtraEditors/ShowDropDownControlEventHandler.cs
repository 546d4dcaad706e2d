/*
 * Handler for showing a drop-down control.
 */
namespace CYMENEX.XtraEditors {
    public delegate void ShowDropDownControlEventHandler(object sender, ShowDropDownControlEventArgs e);
}
