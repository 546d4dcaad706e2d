/*
 * Names two forms a collection edit value can take: CSV or list.
 */
namespace CYMENEX.XtraEditors.Repository
{
    public enum EditValueTypeCollection
    {
        CSV,
        List
    }
}
