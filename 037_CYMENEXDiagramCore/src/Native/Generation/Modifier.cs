/*
 * Access modifier choice: private, internal or protected, one at a time, not flags.
 */
namespace CYMENEX.Diagram.Core.Native.Generation {
	public enum Modifier {
		Private,
		Internal,
		Protected
	}
}
