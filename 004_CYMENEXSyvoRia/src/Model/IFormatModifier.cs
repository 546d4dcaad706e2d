/*
 * Applies a typed value to a batch-updatable format accessor.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IFormatModifier<TValue> {
		void Modify(IFormatBaseBatchUpdateable accessor, TValue value);
	}
}
