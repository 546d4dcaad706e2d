/*
 * Removes calculated fields from a pivot cache and records, for each field it keeps, that field's
 * position before and after removal.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model {
	public class PivotClearCalculatedFieldsCommand : PivotCacheTransactionCommand {
		public PivotClearCalculatedFieldsCommand(PivotCache pivotCache, IErrorHandler errorHandler)
			: base(errorHandler, pivotCache) {
		}
		protected override PivotTableOutOfDateState State { get { return PivotTableOutOfDateState.Layout; } }
		protected virtual void CorrectFormula(IPivotCacheField cacheField) {
		}
		protected virtual bool ShouldRemoveField(IPivotCacheField cacheField, int fieldIndex) {
			return cacheField.IsCalculated;
		}
		protected internal override void ExecuteCore() {
			// oldIndex is a field's position in the shrinking collection and newIndex is its
			// original position. For [A, calculated B, C], A is mapped as (0, 0), B is removed,
			// and C is mapped as (1, 2). ShouldRemoveField receives the original position.
			int oldIndex = 0;
			int newIndex = 0;
			while (oldIndex < this.PivotCache.CacheFields.Count) {
				IPivotCacheField cacheField = this.PivotCache.CacheFields[oldIndex];
				CorrectFormula(cacheField);
				if (ShouldRemoveField(cacheField, newIndex))
					this.PivotCache.CacheFields.RemoveAt(oldIndex);
				else {
					RefreshInfo.AddNewToOldFieldIndices(oldIndex, newIndex);
					RefreshInfo.FieldInfos.Add(new PivotTableCacheRefreshFieldInfo() { ItemsIsUpToDate = true });
					oldIndex++;
				}
				newIndex++;
			}
		}
	}
}
