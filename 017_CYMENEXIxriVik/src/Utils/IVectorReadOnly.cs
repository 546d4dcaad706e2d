/*
 * Declares a read-only vector with an element count and a getter by integer index.
 */
namespace CYMENEX.IxriVik.Utils
{
	public interface IVectorReadOnly<T>
	{
		int Count { get; }
		T this[int index] { get; }
	}
}
