/*
 * Holds a pivot table's data fields and answers questions about them: whether a source field is
 * referenced more than once, whether any field rests on a non-calculated cache field, and whether
 * a name matches case-insensitively. It also copies the collection and deserializes items from
 * history.
 */
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
    #region PivotDataFieldCollection
    public class PivotDataFieldCollection : PivotFieldReferenceCollection<PivotDataField> {
        public PivotDataFieldCollection(DocumentModel documentModel)
            : base(documentModel) {
        }
        /// <summary>
        /// Scans once and remembers the first match's position, returning true as soon as a second
        /// match appears. For field indexes [2,5,2] and fieldIndex 2, the match at 0 is stored and
        /// the match at 2 returns true. An empty collection returns false.
        /// </summary>
        public bool ContainsMoreThanOneFieldReference(int fieldIndex) {
            int index = -1;
            for (int i = 0; i < base.Count; i++) {
                if (base[i].FieldIndex == fieldIndex) {
                    if (index >= 0)
                        return true;
                    else
                        index = i;
                }
            }
            return false;
        }        
        /// <summary>
        /// Clears without recording history and presizes to the source count. It then builds a
        /// fresh PivotDataField bound to newPivot for each source field, so the copies are new
        /// objects owned by the new table.
        /// </summary>
        public void CopyFromNoHistory(PivotTable newPivot, PivotDataFieldCollection source) {
            ClearCore();
            base.Capacity = source.Count;
            foreach (PivotDataField field in source) {
                PivotDataField newPivotField = new PivotDataField(newPivot, field.FieldIndex);
                newPivotField.CopyFromNoHistory(field);
                AddCore(newPivotField);
            }
        }
        /// <summary>
        /// Looks up each field's cache field by FieldIndex and returns true at the first one that
        /// isn't calculated. It returns false for an empty collection or when every field is
        /// calculated.
        /// </summary>
        public bool HasNonCalculatedDataFields(PivotCache pivotCache) {
            for (int i = 0; i < base.Count; i++) {
                PivotDataField field = base[i];
                IPivotCacheField cacheField = pivotCache.CacheFields[field.FieldIndex];
                if (!cacheField.IsCalculated)
                    return true;
            }
            return false;
        }
        internal bool Contains(string name) {
            for (int i = 0; i < Count; i++) {
                // Names are compared ignoring case under the invariant culture, where 0 means
                // equal, so "Sum" matches "SUM".
                if (StringExtensions.CompareInvariantCultureIgnoreCase(name, this[i].Name) == 0)
                    return true;
            }
            return false;
        }
        public override PivotDataField DeserializeItem(CYMENEX.Office.History.IHistoryReader reader) {
            // Reads an object index from the history stream and resolves it through the reader.
            // The as cast yields null if the resolved object isn't a PivotDataField.
            int index = reader.ReadInt32();
            return reader.GetObject(index) as PivotDataField;
        }
    }
    #endregion
}
