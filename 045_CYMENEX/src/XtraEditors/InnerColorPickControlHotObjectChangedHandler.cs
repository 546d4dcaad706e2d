/*
 * Handler for hot object changes in the inner color pick control.
 */
namespace CYMENEX.XtraEditors
{
    public delegate void InnerColorPickControlHotObjectChangedHandler(object sender, InnerColorPickControlHotObjectChangedEventArgs e);
}
