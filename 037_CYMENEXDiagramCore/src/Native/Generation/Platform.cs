/*
 * Flags for target platforms; All combines Win and WPF, which gives 3.
 */
using System;

namespace CYMENEX.Diagram.Core.Native.Generation {
	[Flags]
	public enum Platform {
		None = 0,
		Win = 1,
		WPF = 2,
		All = Win | WPF
	}
}
