/*
 * Contract for any object that exposes a read-only data field name.
 */
namespace CYMENEX.IxriVik.Fields {
    public interface IDataFieldNameOwner {
        string DataFieldName { get; }
    }
}
