/*
 * Shared adorner set that is refreshed from a params array of data items, or cleared.
 */
namespace CYMENEX.Diagram.Core.Native {
	public interface ISharedAdorners<TData> {
		void Update(params TData[] items);
		void Clear();
	}
}
