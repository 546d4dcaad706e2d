/*
 * Byte-backed turn direction: straight, backwards, left or right.
 */
namespace CYMENEX.Diagram.Core.Native {
	internal enum TurnDirection : byte {
		Straight,
		Backwards,
		Left,
		Right
	}
}
