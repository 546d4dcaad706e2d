/*
 * Flags for property access modifiers; each is a power of two, and no member is zero.
 */
using System;

namespace CYMENEX.Diagram.Core.Native.Generation {
	[Flags]
	public enum PropertyModifier {
		Public = 1,
		Private = 2,
		Internal = 4,
		Protected = 8
	}
}
