/*
 * Handler signature for selected-object changes, taking SelectedObjectChangedEventArgs.
 */
namespace CYMENEX.XtraEditors.Base.Controls.Old
{
    internal delegate void SelectedObjectChangedEventHandler(object sender, SelectedObjectChangedEventArgs e);
}
