/*
 * Declares a parameterless delegate that returns a generic enumerator.
 */
namespace CYMENEX.SyvoRia.Utils {
	using System.Collections.Generic;

	public delegate IEnumerator<T> GetEnumeratorDelegate<T>();
}
