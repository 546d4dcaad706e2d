/*
 * Parameterless delegate producing a T, so callers can defer computing an argument.
 */
namespace CYMENEX.Diagram.Core.Native {
	public delegate T LazyArg<T>();
}
