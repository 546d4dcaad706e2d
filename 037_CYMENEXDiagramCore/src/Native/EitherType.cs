/*
 * Three-state tag; Default is zero, the value an uninitialized field holds.
 */
namespace CYMENEX.Diagram.Core.Native {
	internal enum EitherType {
		Default,
		Left,
		Right
	}
}
