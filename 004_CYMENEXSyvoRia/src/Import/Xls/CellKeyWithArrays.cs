/*
 * Pairs a cell key with a flag for whether it is an array. As a struct with setters, each copy
 * changes on its own.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
    using CYMENEX.SyvoRia.Model;

    internal struct CellKeyWithArrays {
        public CellKeyWithArrays(CellKey key, bool isArray) {
            Key = key;
            IsArray = isArray;
        }

        #region Internal Properties
        internal CellKey Key { get; set; }
        internal bool IsArray { get; set; }
        #endregion
    }
}
