/*
 * Search flags: CaseSensitive|WholeWord is 0x03, and None is 0x00.
 */
using System;
namespace CYMENEX.IxriVik.Model {
	#region SearchOptions
	[Flags]
	public enum SearchOptions {
		None = 0x00,
		CaseSensitive = 0x01,
		WholeWord = 0x02
	}
	#endregion
}
