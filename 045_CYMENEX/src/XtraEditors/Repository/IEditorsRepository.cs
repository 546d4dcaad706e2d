/*
 * Contract for any object that holds a RepositoryItemCollection of editor items.
 */
using System.Windows.Forms;
namespace CYMENEX.XtraEditors.Repository
{
    public interface IEditorsRepository
    {
        RepositoryItemCollection Items { get; }
    }
}
