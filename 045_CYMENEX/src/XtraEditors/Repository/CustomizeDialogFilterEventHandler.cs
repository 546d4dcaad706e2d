/*
 * Declares the dialog filter handler signature: the sender plus CustomizeDialogFilterEvenArgs.
 */
namespace CYMENEX.XtraEditors.Repository
{
    public delegate void CustomizeDialogFilterEventHandler(object sender, CustomizeDialogFilterEvenArgs e);
}
