/*
 * Table lookup by name, by int id through a try-style out parameter, and adding a table, which
 * returns an int.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model {
    #region ITableCollection
    public interface ITableCollection {
        Table this[string name] { get; }
        int Add(Table table);
        bool TryGetById(int id, out Table table);
    }
    #endregion
}
