/*
 * Stack contract with no mutating members: Pop returns a stack, and the interface is enumerable
 * and covariant in T.
 */
using System.Collections.Generic;

namespace CYMENEX.Internal {
	internal interface IImmutableStack<out T> : IEnumerable<T> {
		T Peek();
		IImmutableStack<T> Pop();
		bool IsEmpty { get; }
	}
}
