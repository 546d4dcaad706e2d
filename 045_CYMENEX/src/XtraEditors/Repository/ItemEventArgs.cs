/*
 * Declares ItemEventHandler; its handlers receive the sender and an ItemEventArgs.
 */
namespace CYMENEX.XtraEditors.Repository
{
    public delegate void ItemEventHandler(object sender, ItemEventArgs e);
}
