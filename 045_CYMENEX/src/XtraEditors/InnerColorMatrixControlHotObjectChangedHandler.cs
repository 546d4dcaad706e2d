/*
 * Handler for hot object changes in the inner color matrix control.
 */
namespace CYMENEX.XtraEditors
{
    public delegate void InnerColorMatrixControlHotObjectChangedHandler(object sender, InnerColorMatrixControlHotObjectChangedEventArgs e);
}
