/*
 * Repository item change handler signature: the sender plus RepositoryItemChangedEventArgs.
 */
namespace CYMENEX.XtraEditors.Repository
{
    public delegate void RepositoryItemChangedEventHandler(object sender, RepositoryItemChangedEventArgs e);
}
