/*
 * Combinable security flags, each on its own bit, so Password together with ReadonlyEnforced is 1
 * | 4 = 5, and None is 0.
 */
namespace CYMENEX.Spreadsheet {
	using System;

	[Flags]
	public enum DocumentSecurity {
		None = 0,
		Password = 1,
		ReadonlyRecommended = 2,
		ReadonlyEnforced = 4,
		Locked = 8
	}
}
