/*
 * Flags describing a regex search; StartExtended|EndExtended combine to 0x03.
 */
using System;
namespace CYMENEX.IxriVik.Model {
	#region RegexSearchInfo
	[Flags]
	public enum RegexSearchInfo {
		None = 0x00,
		StartExtended = 0x01,
		EndExtended = 0x02
	}
	#endregion
}
