/*
 * Generic contract that builds a T copy for a given CopyEverythingBase operation.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	#region ISupportsCopyBetweenDifferentModels
	public interface ISupportsCopyBetweenDifferentModels<T> {
		T CreateCopy(CopyEverythingBase copyOperation);
	}
	#endregion
}
